/*
 * Pairs a file name with a block of bytes on top of the authentication fields; Validate adds a
 * required-field error only for a null or empty Filename.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using GARRETEC.API.Framework;

namespace GARRETEC.API
{
    /// <summary>
    /// One chunk of a file to translate; chunks with the same Filename are appended.
    /// </summary>
    [Serializable]
    [DataContract]
    public class UploadFileRequest : AuthenticationRequest
    {
        /// <summary>
        /// Filename starts empty, so an unset name fails Validate.
        /// </summary>
        private string filename = string.Empty;
        private byte[] fileData;

        [DataMember(IsRequired = true)]
        public string Filename
        {
            get { return filename; }
            set { filename = value; }
        }

        [DataMember(IsRequired = true)]
        public byte[] FileData
        {
            get { return fileData; }
            set { fileData = value; }
        }

        public override List<Error> Validate()
        {
            List<Error> errors = base.Validate();
            // FileData is not checked: a null or empty array passes Validate, although the data
            // contract marks it required.
            if (string.IsNullOrEmpty(Filename))
            {
                Error error = new Error();
                ExceptionHandlingManager.InitError(error, ErrorCodes.RequiredField);
                error.Message = string.Format(error.Message, "Filename");
                errors.Add(error);
            }
            return errors;
        }
    }
}
