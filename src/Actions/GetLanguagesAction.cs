/*
 * Returns the language list from APIManager.GetLanguages in a new response. Unlike the actions
 * that call SessionManager.Authenticate, execute here checks no session before answering.
 */
namespace GARRETEC.API.Actions
{
	using System;
	using GARRETEC.API.Framework;
	using GARRETEC.API.Entity;

	/// <summary>
	/// Summary description for GetLanguagesAction.
	/// </summary>
	public class GetLanguagesAction : BaseAction<GetLanguagesRequest, GetLanguagesResponse>
	{
		protected override GetLanguagesResponse createResponse()
		{
			return new GetLanguagesResponse();
		}

		protected override void execute( GetLanguagesRequest request, GetLanguagesResponse response )
		{
			response.Languages = APIManager.GetLanguages();
		}

		public override ActionType Action
		{
			get { return ActionType.GetLanguages; }
		}
	}
}
