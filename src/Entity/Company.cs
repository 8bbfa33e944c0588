/*
 * Holds a company record as plain properties and moves it to and from the database through stored
 * procedures, using a new DBProvider for each call. The id constructor fills a subset of
 * properties from the first row of its lookup. Save sends a different subset and writes back the
 * id that the procedure outputs. The two paths do not share all fields, so a company loaded by id
 * and then saved passes defaults for country, branch, currency, status, office, source and the
 * address fields.
 */
using System.Data;
using System.Data.SqlClient;
using GARRETEC.DB;
using GARRETEC.API.Framework;

namespace GARRETEC.API.Entity
{
	public class Company
	{
		private int id;
		private int primaryCustomerId;
		private int countryID;
		private int branchId;
		private int currencyId;
		private int fullServiceStandardId;
		private int statusId;
		private int sourceId;
		private int officeId;
		private string postalcode;
		private string city;
		private string name;
		private string phone;
		private string address;
		private string am;
		private string pm;
		private int tradosTM;
		private int tradosMultiterm;
		private int enableAT;
		private int enforceAT;

		public int Id 
		{
			get { return id; }
			set { id = value; }
		}

		public int PrimaryCustomerId  
		{
			get{return primaryCustomerId;}
			set {primaryCustomerId = value;}
		}

		public int CountryId
		{
			get { return countryID; }
			set { countryID = value; }
		}

		public int BranchId
		{
			get { return branchId; }
			set { branchId = value; }
		}

		public int CurrencyId
		{
			get { return currencyId; }
			set { currencyId = value; }
		}

		public int FullServiceStandardId
		{
			get { return fullServiceStandardId; }
			set { fullServiceStandardId = value; }
		}

		public int StatusId
		{
			get { return statusId; }
			set { statusId = value; }
		}

		public int SourceId
		{
			get { return sourceId; }
			set { sourceId = value; }
		}

		public string PostalCode
		{
			get { return postalcode; }
			set { postalcode = value; }
		}

		public string  City
		{
			get { return city; }
			set { city = value; }
		}

		public string  Name
		{
			get { return name; }
			set { name = value; }
		}

		public string  Phone
		{
			get { return phone; }
			set { phone = value; }
		}

		public string Address
		{
			get { return address; }
			set { address = value; }
		}

		public int OfficeId
		{
			get { return officeId; }
			set { officeId = value; }
		}

		public string AM
		{
			get { return am; }
			set { am = value; }
		}

		public string PM
		{
			get { return pm; }
			set { pm = value; }
		}

		public int TradosTM
		{
			get { return tradosTM; }
			set { tradosTM = value; }
		}

		public int TradosMultiterm
		{
			get { return tradosMultiterm; }
			set { tradosMultiterm = value; }
		}

		public int EnableAT
		{
			get { return enableAT; }
			set { enableAT = value; }
		}

		public int EnforceAT
		{
			get { return enforceAT; }
			set { enforceAT = value; }
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="companyId">Company Id</param>
		public Company(int companyId)  
		{
			DBProvider db = new DBProvider();
			SqlParameter [] parms = {new SqlParameter("@companyId", companyId)}; 
			DataTable dt =  db.ExecuteSelect("bms_API_spGetCompanyByID", CommandType.StoredProcedure, parms);
			// Only the first row is read. An empty result makes Rows[0] throw, and a DBNull in any
			// of these columns makes its cast throw InvalidCastException.
			Id = (int) dt.Rows[0]["CompanyID"];
			Name = (string) dt.Rows[0]["CompanyName"];
			FullServiceStandardId = (int) dt.Rows[0]["FullServiceStandardID"];
			TradosMultiterm = (int) dt.Rows[0]["Trados_Multiterm"];
			TradosTM = (int) dt.Rows[0]["Trados_TM"];
			EnableAT = (int) dt.Rows[0]["EnableAT"];
			EnforceAT = (int) dt.Rows[0]["EnforceAT"];
			PrimaryCustomerId = (int) dt.Rows[0]["PrimaryCustomerId"];
		}

		/// <summary>
		/// empty constructor
		/// </summary>
		public Company()
		{
		}

		public void Save()
		{
			DBProvider db = new DBProvider();
			// The output parameter starts with the current Id but is read back after the call, so
			// Id ends up with whatever the procedure assigns to @newId.
			SqlParameter parmID = new SqlParameter("@newId", Id);
			parmID.Direction = ParameterDirection.Output;

			// The Trados and AT values that the id constructor loads are not among these
			// parameters.
			SqlParameter [] parms = {parmID,
										new SqlParameter("@countryID", CountryId),
										new SqlParameter("@primaryCustomerID", PrimaryCustomerId),
										new SqlParameter("@branchid", BranchId),
										new SqlParameter("@currencyid", CurrencyId),
										new SqlParameter("@FullServiceStandardID", FullServiceStandardId),
										new SqlParameter("@StatusID", StatusId),
										new SqlParameter("@officeid", OfficeId),
										new SqlParameter("@SourceID", SourceId),
										new SqlParameter("@postalcode", PostalCode),
										new SqlParameter("@city", City),
										new SqlParameter("@name", Name),
										new SqlParameter("@phone", Phone),
										new SqlParameter("@address", Address),
										new SqlParameter("@am", AM),
										new SqlParameter("@pm", PM)};

			db.ExecuteNonQuery("bms_API_spSaveCompany", CommandType.StoredProcedure, parms);
			// Value holds the procedure's output only after ExecuteNonQuery returns. If @newId
			// comes back NULL, this cast throws.
			Id = (int) parmID.Value;
		}
	}
	
}
