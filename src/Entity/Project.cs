using System;
using GARRETEC.DB;
using System.Data;
using System.Data.SqlClient;
using GARRETEC.API.Framework;
using System.Text;
namespace GARRETEC.API.Entity
{
	public class Project
	{
		private int id;
		private string name;

		public int Id 
		{
			get{return id;}
			set{id = value;}
		}
		public string Name
		{
			get{return name;}
			set {name = value;}
		}

		public Project()
		{
		}

		//create a project
		public static int Create(string name, string description, string jobs, int userId )
		{		
			DBProvider db = new DBProvider();
		SqlParameter [] parms = {new SqlParameter("@CustomerID", userId),
									new SqlParameter("@AdminContactID", Constants.PM),
									new SqlParameter("@AdminComment", description),
									new SqlParameter("@SendFiles", false),
									new SqlParameter("@Description", name),
									new SqlParameter("@JobIDs", jobs)};

			int projectID = (int) db.ExecuteScalar("bms_API_spSaveProject", CommandType.StoredProcedure, parms);
			return projectID;
		}

		/// <summary>
		/// Checks jobs in array order, one query each, and returns the project of the first job
		/// that has one. Returns -1 when no job has a project or the array is empty.
		/// </summary>
		public static int IsProjectSpecifiedForJobs (int [] jobs)
		{
			DBProvider db = new DBProvider();
			string sql = "select ProjectId from CustomerJobs where JobId = @JobId"; 

			foreach (int job in jobs)
			{
				SqlParameter [] parms = {new SqlParameter("@JobId", job)};
				object projectId = db.ExecuteScalar(sql, CommandType.Text, parms);
				if (projectId != null && projectId != DBNull.Value)
					return (int) projectId;
			}
			return -1;
		}

		//get an XML that contains information of all finished projects by a customer with email and
		//password and that has not yet been downloaded
		public static string GetData(string email, string password)
		{
			User user = new User (email, password);
			// An unknown user (Id 0) yields an empty string without querying projects.
			if (user.Id != 0 )
			{
				return GetData(user.Id);
			}
			return string.Empty;
		}

		//get an XML that contains information of all finished projects by a customer with userID and that
		//has not yet been downloaded
		public static string GetData(int UserId)
		{
			StringBuilder xml = new StringBuilder();
			DBProvider db = new DBProvider();
			SqlParameter [] parms = {new SqlParameter("@UserID", UserId)};
			SqlDataReader dr = db.ExecuteReader("bms_API_spGetFinishedProjectsByUSerID", CommandType.StoredProcedure, parms);
			try
			{
				while (dr.Read()) 	
				{
					xml.Append(dr[0]);
				}
			}
			finally
			{
				// Disposes the reader even when reading throws.
				if (dr != null) dr.Dispose();
			}
			return xml.ToString();
		
		}


		//update project status to downloaded
		public static void SetProjectDone(int projectID, int userId)
		{
			DBProvider db = new DBProvider();
			SqlParameter [] parms = {
										new SqlParameter("@ProjectID", projectID),
										new SqlParameter("@UserId", userId)
										};

			db.ExecuteNonQuery("bms_API_spUpdateProjectStatus ", CommandType.StoredProcedure, parms);

		}
	}
}
