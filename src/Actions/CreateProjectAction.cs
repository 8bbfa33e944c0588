/*
 * Creates a project for the caller's jobs unless one already exists. The session is authenticated
 * first, and the user's name and password are passed on to APIManager.CreateProject. The response
 * carries either the existing project id or the new one.
 */
namespace GARRETEC.API.Actions
{
	using System;
	using GARRETEC.API.Framework;
	using GARRETEC.API.Entity;

	/// <summary>
	/// Summary description for new_project.
	/// </summary>
	public class CreateProjectAction : BaseAction<CreateProjectRequest, CreateProjectResponse>
	{
		public override ActionType Action
		{
			get{ return ActionType.CreateProject; }
		}

		protected override  CreateProjectResponse createResponse()
		{
			return new CreateProjectResponse();
		}

		protected override void execute( CreateProjectRequest request, CreateProjectResponse response )
		{
			User user = SessionManager.Authenticate(request.SessionId);

			response.ProjectID = GARRETEC.API.Entity.Project.IsProjectSpecifiedForJobs(request.Jobs);
			
			// A positive id means the jobs already belong to a project. Returning here reuses that
			// id and skips creating a second project.
			if (response.ProjectID > 0) 
				return;
						
			response.ProjectID = APIManager.CreateProject(request.Name, request.Description, request.Jobs, user.Name, user.Password);
		}
	}
}
