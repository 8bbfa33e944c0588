/*
 * Opens a session from a user name and password. execute wraps the request's credentials in a User
 * and puts the id returned by SessionManager.StartSession into the response.
 */
using GARRETEC.API.Entity;
using GARRETEC.API.Framework;

namespace GARRETEC.API.Actions.CreateSession
{
    /// <summary>
    /// The older form of StartSession, kept on the internal endpoint.
    /// </summary>
    public class CreateSessionAction : BaseAction<CreateSessionRequest, CreateSessionResponse>
    {
        public override ActionType Action
        {
            get { return ActionType.CreateSession; }
        }

        protected override CreateSessionResponse createResponse()
        {
            return new CreateSessionResponse();
        }

        protected override void execute(CreateSessionRequest request, CreateSessionResponse response)
        {
            User user = new User(request.UserName, request.UserPassword);
            // SessionManager.StartSession only stores the User under a new Guid string and does no
            // credential check of its own.
            response.SessionID = SessionManager.StartSession(user);
        }
    }
}
