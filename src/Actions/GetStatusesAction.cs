/*
 * Fetches statuses for one API customer within a date range and returns them as a single string.
 * The customer id is passed as text, and execute does no session authentication.
 */
namespace GARRETEC.API.Actions
{
	using System;
	using GARRETEC.API.Framework;
	using GARRETEC.API.Entity;
	using GARRETEC.API.Utility;

	public class GetStatusesAction : BaseAction<GetStatusesRequest, GetStatusesResponse>
	{
		public override ActionType Action
		{
			get{ return ActionType.GetStatuses; }
		}

		protected override GetStatusesResponse createResponse()
		{
			return new GetStatusesResponse();
		}

		protected override void execute( GetStatusesRequest request, GetStatusesResponse response )
		{
				// StartDate and EndDate are forwarded unchanged, so any range checking is left to
				// GetStatuses.
				response.Result = AssignmentManager.GetStatuses(request.APICustomerID.ToString(), request.StartDate, request.EndDate);
		}
	}
}
