/*
 * Writes uploaded bytes into the session's temporary folder, one chunk per call. The name is
 * joined to the folder and must resolve inside it. The folder is created on demand. Bytes are
 * appended to an existing file or written to a new one, and the file's total length is returned,
 * so repeated calls with the same name build one file.
 */
using System;
using GARRETEC.API.Framework;
using System.IO;

namespace GARRETEC.API.Actions
{
    /// <summary>
    /// Summary description for UploadFileAction
    /// </summary>
    public class UploadFileAction : BaseAction<UploadFileRequest, UploadFileResponse>
    {
        #region constructors

        public UploadFileAction()
        {
        }

        #endregion constructors

        #region properties

        public override ActionType Action
        {
            get { return ActionType.UploadFile; }
        }

        #endregion properties

        #region protected methods

        protected override UploadFileResponse createResponse()
        {
            return new UploadFileResponse();
        }

        protected override void execute(UploadFileRequest request, UploadFileResponse response)
        {
            string path = APIManager.GetSessionTempStorageFolder(request.SessionId);
            string filePath = Path.Combine(path, request.Filename);

            // The trailing separator stops a sibling folder from passing the prefix test; base
            // "C:\s\abc" alone would accept "C:\s\abc2\x".
            string basePath = Path.GetFullPath(path);
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                basePath += Path.DirectorySeparatorChar;
            // Names such as "..\x", or a rooted name (Path.Combine then returns it unchanged),
            // resolve outside the folder and are rejected before anything is created.
            if (!Path.GetFullPath(filePath).StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("Invalid file name.", "Filename");

            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            FileStream file = null;
            // An existing file is appended to, so chunks sent under one name are joined in the
            // order the calls arrive.
            if (File.Exists(filePath))
                file = File.Open(filePath, FileMode.Append);
            else
                file = File.Create(filePath);

            // A null FileData throws here, after the file has already been created or opened; the
            // file is closed all the same.
            try
            {
                file.Write(request.FileData, 0, request.FileData.Length);
            }
            finally
            {
                file.Close();
            }

            FileInfo fileInfo = new FileInfo(filePath);
            // This reports the size on disk, not the chunk's size: a 1000-byte file plus a
            // 500-byte chunk reports 1500.
            response.UploadedSize = fileInfo.Length;
        }

        #endregion protected methods
    }
}
