using System;
using System.Threading;
using GARRETEC.API.Framework;

namespace GARRETEC.API.Actions
{
	public class StopSessionAction : BaseAction<StopSessionRequest, StopSessionResponse>
	{
		public override ActionType Action
		{
			get { return ActionType.StopSession; }
		}

		protected override StopSessionResponse createResponse()
		{
			return new StopSessionResponse();
		}

		/// <summary>
		/// Ends the session, deletes its upload folder and lets a background call clear the
		/// folders of sessions that have expired.
		/// </summary>
		protected override void execute(StopSessionRequest request, StopSessionResponse response)
		{
			SessionManager.EndSession(request.SessionId);
			APIManager.DeleteDirectory(request.SessionId);
			ThreadPool.QueueUserWorkItem(BackGroundCallClearTempDirectories);
		}
	}
}
