/*
 * Request for one chunk of a file named by its numeric id, tied to a session through
 * AuthenticationRequest.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using GARRETEC.API.Framework;

namespace GARRETEC.API
{
    /// <summary>
    /// Asks for the next chunk of a stored file by its id; Downloaded is what the client has so far.
    /// </summary>
    [Serializable]
    [DataContract]
    public class DownloadFileRequest : AuthenticationRequest
    {
        /// <summary>
        /// -1 marks an id that was never sent. Validate treats only this value as missing, so 0 and
        /// other negative ids pass.
        /// </summary>
        private int fileID = -1;
        /// <summary>
        /// Defaults to 0, meaning nothing has been received yet. DownloadFileAction passes it
        /// unchanged to the by-Guid download.
        /// </summary>
        private long downloaded = 0;

        [DataMember(IsRequired = true)]
        public int FileID
        {
            get { return fileID; }
            set { fileID = value; }
        }

        [DataMember(IsRequired = true)]
        public long Downloaded
        {
            get { return downloaded; }
            set { downloaded = value; }
        }

        public override List<Error> Validate()
        {
            List<Error> errors = base.Validate();
            if (FileID == -1)
            {
                Error error = new Error();
                ExceptionHandlingManager.InitError(error, ErrorCodes.RequiredField);
                error.Message = string.Format(error.Message, "FileID");
                errors.Add(error);
            }
            return errors;
        }
    }
}
