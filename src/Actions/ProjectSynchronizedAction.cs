/*
 * Marks a project as done for the session's user. The session is authenticated first, and its user
 * id is passed with ProjectID to Project.SetProjectDone. Nothing is written to the response.
 */
using System;
using GARRETEC.API.Framework;
using GARRETEC.API.Entity;

namespace GARRETEC.API.Actions
{
	public class ProjectSynchronizedAction : BaseAction<ProjectSynchronizedRequest, ProjectSynchronizedResponse>
	{
		/// <summary>
		/// action type
		/// </summary>
		public override ActionType Action
		{
			get
			{
				return ActionType.ProjectSynchronized;
			}
		}

		/// <summary>
		/// create and initialize response object
		/// </summary>
		protected override ProjectSynchronizedResponse createResponse()
		{
			return new ProjectSynchronizedResponse();
		}

		protected override void execute(ProjectSynchronizedRequest request, ProjectSynchronizedResponse response)
		{
			// Authentication must come first so the user id is available for the update.
			User user = SessionManager.Authenticate(request.SessionId);
			Project.SetProjectDone(request.ProjectID, user.Id);
		}
	}
}
