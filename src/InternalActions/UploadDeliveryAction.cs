/*
 * Stores an uploaded delivery file for a job. execute finds the session's user, uploads the file
 * from the session temp folder through FSEAdapter, removes the job's earlier delivery files with
 * that name, links the new file as a Delivery, and returns its numeric and GUID ids.
 */
using System;
using GARRETEC.API.Framework;
using GARRETEC.API.Entity;
using GARRETEC.FSEIntegration;
using System.IO;

namespace GARRETEC.API.InternalActions
{
    public class UploadDeliveryAction : GARRETEC.API.Actions.BaseAction<UploadDeliveryRequest, UploadDeliveryResponse>
    {
        #region Abstract members implementtion

        protected override UploadDeliveryResponse createResponse()
        {
            return new UploadDeliveryResponse();
        }

        protected override void execute(UploadDeliveryRequest request, UploadDeliveryResponse response)
        {
            // The uploaded file is recorded under this user's Id.
            User user = SessionManager.Authenticate(request.SessionId);

            string fileAtTempPlace = GetTempFilePath(request.SessionId, request.FileName);

            FSEAdapter adapter = new FSEAdapter();
            int fileId = adapter.UploadFile(fileAtTempPlace, request.FileName, null, user.Id);

            // Runs before the new file is linked; the job id also serves as the orderId argument
            // of SaveFiles.
            GARRETEC.API.Entity.Job.DeleteDeliveryFiles(request.JobId, request.FileName);

            APIManager.SaveFiles(new int[] { fileId }, request.JobId, eFileType.Delivery);

            response.FileId = fileId;
            // A second query reads the Guid stored for the upload; Guid.Empty if no Files row has
            // that id.
            response.GuidFileId = APIManager.GetFileGuidByFileId(fileId);
        }

        public override ActionType Action
        {
            get { return ActionType.UploadDelivery; }
        }

        private static string GetTempFilePath(string sessionId, string fileName)
        {
            // Same path check as in SynchronizeTMXAction: the file must resolve inside the
            // session's own temp folder.
            if (string.IsNullOrEmpty(sessionId) || sessionId == "." || sessionId == ".." || sessionId.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                throw new ArgumentException("Invalid session identifier.", "sessionId");
            string sessionFolder = Path.GetFullPath(Configuration.TempStorageFolder + sessionId);
            string filePath = Path.GetFullPath(Path.Combine(sessionFolder, fileName));
            string root = sessionFolder.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            if (!filePath.StartsWith(root, StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("The file name must refer to a file in the session folder.", "fileName");
            return filePath;
        }

        #endregion
    }
}
