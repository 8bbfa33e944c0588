using System.Data;
using GARRETEC.API.Entity;

namespace GARRETEC.API.Utility
{
	/// <summary>
	/// Turns the user rows of the website and of the back office into profiles.
	/// </summary>
	public class DataAdapter
	{
		/// <summary>
		/// A website user's profile, or null when the table has no row.
		/// </summary>
		public static UserProfile GetProfile(DataTable table)
		{
			if (table.Rows.Count == 0)
				return null;
			DataRow row = table.Rows[0];
			UserProfile profile = new UserProfile();
			profile.UserId = (int)row["UserID"];
			profile.UserName = (string)row["UserName"];
			profile.Email = row["Email"] as string;
			profile.CompanyId = (int)row["CompanyID"];
			profile.IsHasAccessToTranslationAgent = (bool)row["TranslationAgentAccess"];
			profile.IsHasAccessToAgitoTranslate = (bool)row["AgitoTranslateAccess"];
			return profile;
		}

		/// <summary>
		/// A back-office user's profile, or null when the table has no row. Back-office users
		/// belong to no company and may use both tools.
		/// </summary>
		public static UserProfile GetProfileBMS(DataTable table)
		{
			if (table.Rows.Count == 0)
				return null;
			DataRow row = table.Rows[0];
			UserProfile profile = new UserProfile();
			profile.UserId = (int)row["ID"];
			profile.UserName = (string)row["Login"];
			profile.Email = row["Email"] as string;
			profile.IsHasAccessToTranslationAgent = true;
			profile.IsHasAccessToAgitoTranslate = true;
			return profile;
		}
	}
}
