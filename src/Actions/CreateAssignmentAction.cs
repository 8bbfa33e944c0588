/*
 * Handles a create-assignment request. It authenticates the session, uploads each file in that
 * session's temp folder to file storage, and then asks AssignmentManager to create the assignment.
 * Uploaded ids are stored in response.FileIds before creation, so they are present even when
 * creation fails. Creation failures are reported through response.Errors.
 */
using System;
using System.IO;
using System.Text;
using GARRETEC.API.Actions;
using GARRETEC.API.Framework;
using GARRETEC.FSEIntegration;
using GARRETEC.API.Entity;

namespace GARRETEC.API.Actions
{
	public class CreateAssignmentAction : BaseAction<CreateAssignmentRequest, CreateAssignmentResponse>
	{
		public override ActionType Action
		{
			get
			{
				return ActionType.CreateAssignment;
			}
		}
		
		/// <summary>
		/// create and initialize response object
		/// </summary>
		protected override CreateAssignmentResponse createResponse()
		{
			return new CreateAssignmentResponse();
		}
		
		protected override void execute(CreateAssignmentRequest request, CreateAssignmentResponse response)
		{
			User user = SessionManager.Authenticate(request.SessionId);
			
			// The path is built by plain concatenation, so TempStorageFolder must end with a
			// separator for the session folder to be found.
			string sessionTempDirectoryPath = Configuration.TempStorageFolder+request.SessionId; 
			
			// With no session folder there is nothing to upload: FileIds stays unset and creation
			// still goes ahead.
			if (Directory.Exists(sessionTempDirectoryPath))
			{
				DirectoryInfo sessionTempDirectory = new DirectoryInfo(sessionTempDirectoryPath); 
				FileInfo[] filesToUpload = sessionTempDirectory.GetFiles();

				int[] uploadedFileIds = AddFilesToFileStorage(filesToUpload, user.Id);
				response.FileIds = uploadedFileIds;
				
				StringBuilder uploadInfo = new StringBuilder();
				uploadInfo.Append("Uploaded files");
				foreach (int fileId in uploadedFileIds)
				{
					uploadInfo.AppendFormat("{0} ", fileId);
				}

				Log.Debug(uploadInfo.ToString());
			}
			
			try
			{
				// An exception here becomes an UnhandledException error, with its message as the
				// hint and its stack trace as the message.
				response.AssignmentId = AssignmentManager.CreateAssignment(user, request, response);
			}
			catch (Exception ex)
			{
				Error err = new Error();
				ExceptionHandlingManager.InitError(err, ErrorCodes.UnhandledException);
				err.UserHint = ex.Message;
				err.Message = ex.StackTrace;
				response.Errors.Add(err);
			}

			// An id of zero counts as failure. This also fires after a caught exception if the id
			// was left at zero, so one failure can add two errors.
			if (response.AssignmentId == 0)
			{
				Error err = new Error();
				err.Message = "Job Creation was failed. Please recreate a new one.";
				err.UserHint = "Assignment Id = 0 for some reason.";
				response.Errors.Add(err);
			}
		}
		
		/// <summary>
		/// Uploads each file under the given user and returns the ids in the same order as the
		/// files; an empty array gives an empty result. Because the call sits outside the try, an
		/// upload exception escapes execute.
		/// </summary>
		private int[] AddFilesToFileStorage(FileInfo[] files, int userId)
		{
			FSEAdapter fse = new FSEAdapter();
			int[] ids = new int[files.Length];
			
			for (int count = 0; count < files.Length; count++)
			{
				FileInfo file = files[count];
				ids[count] = fse.UploadFile(file.FullName, file.Name, null, userId);
			}

			return ids;
		}
	}
}
