/*
 * Returns the status of a job, looked up through AssignmentManager.GetStatus using the request's
 * JobID. Before the lookup, the job ID is written to the debug log. createResponse supplies the
 * response object that execute fills in. The action reports itself as ActionType.GetStatus.
 */
using System;
using GARRETEC.API.Framework;
using System.ServiceModel;
using log4net;
namespace GARRETEC.API.InternalActions.GetAssignmentStatus
{
    public class GetAssignmentStatusAction : GARRETEC.API.Actions.BaseAction<GetAssignmentStatusRequest, GetAssignmentStatusResponse>
    {
        #region Protected Methods


        /// Create an appropriate response on error
        protected override GetAssignmentStatusResponse createResponse()
        {
            return new GetAssignmentStatusResponse();
        }

        /// Look up the status of the requested job
        protected override void execute(GetAssignmentStatusRequest request, GetAssignmentStatusResponse response)
        {

            Log.Debug(string.Format("job Id is  - {0}", request.JobID));
            
            // Whatever GetStatus returns is stored unchanged, and this method does no checking of
            // the job ID.
            response.Status = AssignmentManager.GetStatus(request.JobID); 
            
        }

        #endregion

        #region Public Properties

        public override ActionType Action
        {
            get { return ActionType.GetStatus; }
        }

        #endregion
    }
}
