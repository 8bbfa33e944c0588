/*
 * Loads a user profile by name, trying the API user lookup first. If that returns no rows, it
 * falls back to the BMS user lookup with the same UserName value. Profile is null when neither
 * lookup returns a row.
 */
using System;
using GARRETEC.API.Framework;
using GARRETEC.DB;
using GARRETEC.API.Utility;
using System.Data;
using System.Data.SqlClient;
using GARRETEC.API.Entity;

namespace GARRETEC.API.Actions.GetProfile
{
	public class GetProfileAction : BaseAction<GetProfileRequest, GetProfileResponse>
	{
		/// <summary>
		/// create and initialize response object
		/// </summary>
		protected override GetProfileResponse createResponse()
		{
			return new GetProfileResponse();
		}
		
		protected override void execute(GetProfileRequest request, GetProfileResponse response)
		{
			DBProvider provider = new DBProvider();
			SqlParameter param = new SqlParameter("@UserName",request.UserName);
			DataTable table = provider.ExecuteSelect("bms_API_spGetUserByName",
				CommandType.StoredProcedure,param);
			if (table.Rows.Count == 0)
			{
				// The fallback binds the same UserName value to @id, so a request that carries an
				// id in UserName is matched here.
				param = new SqlParameter("@id",request.UserName);

				table = provider.ExecuteSelect("bms_spGetBMSUserByID",
					CommandType.StoredProcedure,param);
				if (table.Rows.Count == 0)
					response.Profile = null;
				else
					response.Profile = DataAdapter.GetProfileBMS(table);
			
			}
			else
				response.Profile = DataAdapter.GetProfile(table);
		}

		/// <summary>
		/// action type
		/// </summary>
		public override ActionType Action
		{
			get
			{
				return ActionType.GetUserProfile;
			}
		}
	}
}
