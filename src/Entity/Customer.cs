using System.Data;
using System.Data.SqlClient;
using GARRETEC.DB;

namespace GARRETEC.API.Entity
{
	/// <summary>
	/// The website user as a customer of a company.
	/// </summary>
	public class Customer
	{
		private int companyId;

		public int CompanyId
		{
			get { return companyId; }
			set { companyId = value; }
		}

		public Customer(int userId)
		{
			DBProvider db = new DBProvider();
			DataTable dt = db.ExecuteSelect("bms_API_smGetUserByID", CommandType.StoredProcedure, new SqlParameter("@UserID", userId));
			CompanyId = (int)dt.Rows[0]["CompanyID"];
		}
	}
}
