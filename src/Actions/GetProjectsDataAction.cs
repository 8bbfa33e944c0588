/*
 * Returns project data for the caller's session. The session id is authenticated through
 * SessionManager, and the user's name and password are passed to Project.GetData, whose result
 * becomes the response.
 */
using System;
using GARRETEC.API.Framework;
using GARRETEC.API.Utility;
using GARRETEC.API.Entity;

namespace GARRETEC.API.Actions
{
    /// <summary>
    /// Summary description for GetProjectsDataAction
    /// </summary>
    public class GetProjectsDataAction : BaseAction<GetProjectsDataRequest, GetProjectsDataResponse>
    {
        #region constructors

        public GetProjectsDataAction()
        {
        }

        #endregion constructors

        #region properties

        public override ActionType Action
        {
            get { return ActionType.GetProjectsData; }
        }

        #endregion properties

        #region protected methods

        protected override GetProjectsDataResponse createResponse()
        {
            return new GetProjectsDataResponse();
        }

        protected override void execute(GetProjectsDataRequest request, GetProjectsDataResponse response)
        {
            // The returned user is used directly; this method does no checking of its own on a
            // rejected session.
            User user = SessionManager.Authenticate(request.SessionId);
            response.Result = Project.GetData(user.Name, user.Password);
        }

        #endregion protected methods
    }
}
