/*
 * Uploads one file from the session's temp folder to file storage and records it as a Source file
 * of the requested job, returning the new file id. The file name is resolved against the session
 * folder and refused if the result lies outside it.
 */
using System;
using System.IO;
using GARRETEC.API.Framework;
using GARRETEC.FSEIntegration;
using GARRETEC.API.Entity;
using GARRETEC.API.Actions;

namespace GARRETEC.API.InternalActions
{
	public class UploadSourceAction : BaseAction<UploadSourceRequest, UploadSourceResponse>
	{
		/// <summary>
		/// create and initialize response object
		/// </summary>
		protected override UploadSourceResponse createResponse()
		{
			return new UploadSourceResponse();
		}
		
		protected override void execute(UploadSourceRequest request, UploadSourceResponse response)
		{
			User user = SessionManager.Authenticate(request.SessionId);
			string sessionFolder = Path.GetFullPath(Configuration.TempStorageFolder + request.SessionId);
			string filePath = Path.GetFullPath(Path.Combine(sessionFolder, request.FileName));
			// The trailing separator keeps a sibling folder that shares the prefix from passing
			// the check. For example, a path under folder 123 does not match session folder 12.
			string sessionFolderPrefix = sessionFolder.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
			if (!filePath.StartsWith(sessionFolderPrefix, StringComparison.OrdinalIgnoreCase))
			{
				Error err = new Error();
				err.Message = "The specified file name is not valid.";
				response.Errors.Add(err);
				return;
			}
			
			FSEAdapter fse = new FSEAdapter();
			// The upload must precede SaveFiles so its id can be linked to the job.
			int fileid = fse.UploadFile(filePath,request.FileName, null, user.Id);
			APIManager.SaveFiles(new int[] {fileid}, request.JobId, eFileType.Source);
			
			response.FileId = fileid;
		}

		/// <summary>
		/// action type
		/// </summary>
		public override ActionType Action
		{
			get
			{
				return ActionType.UploadSource;
			}
		}
		
	}
}
