using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using GARRETEC.DB;
using GARRETEC.API.Framework;

namespace GARRETEC.API.Entity
{
	/// <summary>
	/// A job (CustomerJobs row): its status and files, and the follow-up jobs of a full-service
	/// order.
	/// </summary>
	public class Job
	{
		private int orderId;
		private int subTypeId;
		private int sourceLanguageId;
		private int targetLanguageId;

		public int OrderId
		{
			get { return orderId; }
			set { orderId = value; }
		}

		public int SubTypeId
		{
			get { return subTypeId; }
			set { subTypeId = value; }
		}

		public int SourceLanguageId
		{
			get { return sourceLanguageId; }
			set { sourceLanguageId = value; }
		}

		public int TargetLanguageId
		{
			get { return targetLanguageId; }
			set { targetLanguageId = value; }
		}

		/// <summary>
		/// Saves this follow-up job under its order (FSJobID = OrderId).
		/// </summary>
		public void Save()
		{
			DBProvider db = new DBProvider();
			db.ExecuteNonQuery("bms_API_spSaveJob", CommandType.StoredProcedure,
				new SqlParameter("@OrderId", OrderId),
				new SqlParameter("@SubTypeId", SubTypeId),
				new SqlParameter("@SourceLanguageId", SourceLanguageId),
				new SqlParameter("@TargetLanguageId", TargetLanguageId));
		}

		/// <summary>
		/// The status name of the job, or null for an unknown job.
		/// </summary>
		public static string GetStatus(int jobId)
		{
			DBProvider db = new DBProvider();
			object status = db.ExecuteScalar("bms_API_spGetJobStatus", CommandType.StoredProcedure, new SqlParameter("@JobID", jobId));
			return status == null || status == DBNull.Value ? null : (string)status;
		}

		/// <summary>
		/// XML with the status of every job of the API customer created in the period.
		/// </summary>
		public static string GetStatuses(string apiCustomerGuid, DateTime startDate, DateTime endDate)
		{
			StringBuilder xml = new StringBuilder("<statuses>");
			DBProvider db = new DBProvider();
			using (SqlDataReader dr = db.ExecuteReader("bms_API_spGetStatuses", CommandType.StoredProcedure,
				new SqlParameter("@APICustomerGUID", new Guid(apiCustomerGuid)),
				new SqlParameter("@StartDate", startDate),
				new SqlParameter("@EndDate", endDate)))
			{
				while (dr.Read())
					xml.Append(dr[0]);
			}
			return xml.Append("</statuses>").ToString();
		}

		/// <summary>
		/// The delivered files of the user's job: file id -> file name.
		/// </summary>
		public static Hashtable GetTargetFiles(int jobId, int userId)
		{
			Hashtable files = new Hashtable();
			foreach (DataRow row in GetFiles(jobId, eFileType.Delivery, userId).Rows)
				files[row["Id"]] = row["FileName"];
			return files;
		}

		public static File[] GetSourceFiles(int jobId)
		{
			List<File> files = new List<File>();
			foreach (DataRow row in GetFiles(jobId, eFileType.Source, DBNull.Value).Rows)
			{
				File file = new File();
				file.FileId = (int)row["Id"];
				file.FileGuid = (Guid)row["Guid"];
				file.FileName = (string)row["FileName"];
				files.Add(file);
			}
			return files.ToArray();
		}

		/// <summary>
		/// Detaches the job's delivered files of that name, so a new delivery replaces them.
		/// </summary>
		public static void DeleteDeliveryFiles(int jobId, string fileName)
		{
			DBProvider db = new DBProvider();
			db.ExecuteNonQuery("bms_API_spDeleteDeliveryFiles", CommandType.StoredProcedure,
				new SqlParameter("@JobID", jobId), new SqlParameter("@FileName", fileName));
		}

		private static DataTable GetFiles(int jobId, eFileType type, object userId)
		{
			DBProvider db = new DBProvider();
			return db.ExecuteSelect("bms_API_spGetJobFiles", CommandType.StoredProcedure,
				new SqlParameter("@JobID", jobId), new SqlParameter("@Type", (int)type), new SqlParameter("@UserID", userId));
		}
	}
}
