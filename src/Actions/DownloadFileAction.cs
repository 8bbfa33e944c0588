using System;
using GARRETEC.API.Framework;
using GARRETEC.API.InternalActions;

namespace GARRETEC.API.Actions
{
	/// <summary>
	/// Chunked download of a stored file by its id: the file's Guid is looked up and the download
	/// by Guid does the work.
	/// </summary>
	public class DownloadFileAction : BaseAction<DownloadFileRequest, DownloadFileResponse>
	{
		public override ActionType Action
		{
			get { return ActionType.FileDownload; }
		}

		protected override DownloadFileResponse createResponse()
		{
			return new DownloadFileResponse();
		}

		protected override void execute(DownloadFileRequest request, DownloadFileResponse response)
		{
			DownloadFileByGuidRequest byGuid = new DownloadFileByGuidRequest();
			byGuid.SessionId = request.SessionId;
			byGuid.FileGUID = APIManager.GetFileGuidByFileId(request.FileID);
			byGuid.Downloaded = request.Downloaded;

			DownloadFileByGuidResponse chunk = new DownloadFileByGuidAction().Execute(byGuid);
			response.Downloaded = chunk.Downloaded;
			response.FileSize = chunk.FileSize;
			response.Data = chunk.Data;
		}
	}
}
