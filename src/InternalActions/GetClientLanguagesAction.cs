/*
 * Returns the source and target language ids set for a company. It runs two stored procedures with
 * the same company id and reads the first column of each row as an int. Each list becomes an empty
 * array when its procedure returns no rows.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using GARRETEC.API.Framework;
using GARRETEC.DB;

namespace GARRETEC.API.InternalActions
{
	public class GetClientLanguagesAction : GARRETEC.API.Actions.BaseAction<GetClientLanguagesRequest, GetClientLanguagesResponse>
	{
		/// <summary>
		/// create and initialize response object
		/// </summary>
		protected override GetClientLanguagesResponse createResponse()
		{
			return new GetClientLanguagesResponse();
		}

		protected override void execute(GetClientLanguagesRequest request, GetClientLanguagesResponse response)
		{
			DBProvider provider = new DBProvider();
			SqlParameter[] paramArray ={new SqlParameter("@companyId", request.CompanyID)};
			ArrayList sourceLangs = new ArrayList();
			ArrayList targetLangs = new ArrayList();
			// Each reader is disposed before the next query runs, so only one is open at a time.
			using (SqlDataReader reader = provider.ExecuteReader("bms_API_GetSourceLanguages", CommandType.StoredProcedure, paramArray))
			{
				while (reader.Read())
				{
					sourceLangs.Add(reader.GetInt32(0));
				}
			}
			// A fresh parameter is built because a SqlParameter can belong to only one command's
			// parameter collection at a time.
			paramArray = new SqlParameter[]{new SqlParameter("@companyId", request.CompanyID)};
			using (SqlDataReader reader = provider.ExecuteReader("bms_API_GetTargetLanguages", CommandType.StoredProcedure, paramArray))
			{
				while (reader.Read())
				{
					targetLangs.Add(reader.GetInt32(0));
				}
			}
			// ToArray(typeof(int)) creates a typed int array, which is why the cast to int[]
			// succeeds.
			response.SourceLanguages = (int[])sourceLangs.ToArray(typeof(int));
			response.TargetLanguages = (int[])targetLangs.ToArray(typeof(int));
		}

		/// <summary>
		/// action type
		/// </summary>
		public override ActionType Action
		{
			get
			{
				return ActionType.GetClientLanguagesAction;
			}
		}
	}
}
