/*
 * Builds a User from the request's name and password and hands it to SessionManager.StartSession.
 * The resulting session id is returned in the response, and no check is made here before that
 * call.
 */
using System;
using GARRETEC.API.Framework;
using GARRETEC.API.Entity;

namespace GARRETEC.API.Actions
{
	public class StartSessionAction : BaseAction<StartSessionRequest, StartSessionResponse>
	{
		/// <summary>
		/// action type
		/// </summary>
		public override ActionType Action
		{
			get
			{
				return ActionType.StartSession;
			}
		}
		
		/// <summary>
		/// create and initialize response object
		/// </summary>
		protected override StartSessionResponse createResponse()
		{
			return new StartSessionResponse();
		}
		
		protected override void execute(StartSessionRequest request, StartSessionResponse response)
		{
			User user = new User(request.UserName, request.UserPassword);
			response.SessionId = SessionManager.StartSession(user);
		}
	}
}
