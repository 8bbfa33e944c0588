/*
 * Describes a request that carries a file ID, serialized as a data contract. Its Validate adds a
 * required-field error on top of the base class's errors when no ID was supplied.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Runtime.Serialization;
using GARRETEC.API.Framework;

namespace GARRETEC.API.Actions.GetFileName
{
    [Serializable()]
    [DataContract]
    public class GetFileNameRequest : AuthenticationRequest
    {
        /// <summary>
        /// -1 is the "not supplied" marker that Validate checks, so a client that sends -1
        /// explicitly gets the same missing-field error.
        /// </summary>
        int fileID = -1;

        [DataMember(IsRequired = true)]
        public int FileID
        {
            get { return fileID; }
            set { fileID = value; }
        }

        #region Private Methods
        
        public override List<Error> Validate()
        {

            List<Error> errors = base.Validate();
            if (this.FileID == -1)
            {
                Error error = new Error();
                ExceptionHandlingManager.InitError(error, ErrorCodes.RequiredField);
                // The message set by InitError is used as a format string, with the field name as
                // its argument.
                error.Message = string.Format(error.Message, "FileID");
                errors.Add(error);
            }
            return errors;
        }


        #endregion
    }
}
