/*
 * Gets the upload folder for the request's session from APIManager and resolves the target file
 * path inside it. It creates the folder if needed and deletes any file already at that path.
 * GetPathInFolder throws before any disk change when the file name resolves outside the folder.
 * Nothing is written to the response beyond its defaults.
 */
using System;
using GARRETEC.API.Actions;
using GARRETEC.API.Framework;
using GARRETEC.DB;
using System.Data.SqlClient;
using System.IO;



namespace GARRETEC.API.InternalActions
{
    /// <summary>
    /// Prepares the session's temporary folder for a new file upload
    /// </summary>
    public class StartUploadFileAction : BaseAction<StartUploadFileRequest, StartUploadFileResponse>
    {
        public override ActionType Action
        {
            get { return ActionType.UploadFile; }
        }

        protected override StartUploadFileResponse createResponse()
        {
            return new StartUploadFileResponse();
        }

        protected override void execute(StartUploadFileRequest request, StartUploadFileResponse response)
        {

            string temporaryStorageFolder = APIManager.GetSessionTempStorageFolder(request.SessionId);

            // The path is resolved before any disk change, so a rejected name leaves the folder
            // and any existing file untouched.
            string filePath = GetPathInFolder(temporaryStorageFolder, request.Filename);

            if (!Directory.Exists(temporaryStorageFolder))
            {
                Directory.CreateDirectory(temporaryStorageFolder);
            }

            // Removing an earlier file with the same name means the upload starts from an empty
            // file.
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }
        }

        /// <summary>
        /// An empty or null folder resolves to the current directory. A trailing separator is added
        /// so the prefix check matches whole folder names only: base "C:\tmp\s1\" does not match
        /// "C:\tmp\s10\a.txt", and "..\x.txt" resolves outside the base and throws. The comparison
        /// ignores case.
        /// </summary>
        private static string GetPathInFolder(string folder, string fileName)
        {
            string basePath = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                basePath += Path.DirectorySeparatorChar;
            }
            string fullPath = Path.GetFullPath(Path.Combine(basePath, fileName));
            if (!fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("Invalid file name.", "fileName");
            }
            return fullPath;
        }
    }
}
