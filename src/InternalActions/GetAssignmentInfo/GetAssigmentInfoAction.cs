/*
 * Returns details of one assignment by id: the order's core fields, the jobs under its parent when
 * it has one, and its source files. An unknown id yields a WrongAssignmentId error instead of
 * info.
 */
using System;
using GARRETEC.API.Actions;
using GARRETEC.API.Framework;
using GARRETEC.API.Entity;
using System.Data.SqlClient;
using GARRETEC.DB;

namespace GARRETEC.API.InternalActions.GetAssignmentInfo
{
	public class GetAssigmentInfoAction : BaseAction<GetAssignmentInfoRequest, GetAssignmentInfoResponse>
	{
		#region implemented abstract members of BaseAction

		public override ActionType Action {
			get {
				return ActionType.GetAssignmentInfo;
			}
		}

		protected override GetAssignmentInfoResponse createResponse ()
		{
			return new GetAssignmentInfoResponse();
		}

		protected override void execute (GetAssignmentInfoRequest request, GetAssignmentInfoResponse response)
		{
			Order parentJob = Order.GetOrder(request.AssignmentId);
			if (parentJob != null)
			{
				// The full-service company id is used when it is above zero, otherwise the order's
				// own company. For example, 0 and 17 give 17.
				response.AssignmentInfo = new AssignmentInfo(
					     parentJob.Id, 
					     parentJob.FullServiceCompanyId > 0 ? parentJob.FullServiceCompanyId : parentJob.CompanyId,
						 parentJob.SourceLanguageId,
						 parentJob.TargetLanguageId,
						 parentJob.ParentJobId,
						 parentJob.SubTypeId,
						 parentJob.Status, 
						 parentJob.EnableAgitoTranslate, 
						 parentJob.EnforceAgitoTranslate);

				// Jobs holds the children of the parent job, so it stays unset for orders without
				// a parent.
				if (parentJob.ParentJobId > 0)				
					response.AssignmentInfo.Jobs = Order.GetChildrenJobs(parentJob.ParentJobId);

				// Source files are looked up by the requested id for every order that is found.
				response.AssignmentInfo.Files = Job.GetSourceFiles(request.AssignmentId);
			}
			else
			{
				Error err = new Error();
				err.Code = ErrorCodes.WrongAssignmentId;
				err.Message = "Assignment with specified id doesn't exist";
				response.Errors.Add(err);
			}
		}

		#endregion
	}
}
