/*
 * Request that identifies a file by GUID, serialized as a data contract. Validate adds a
 * required-field error to the base class's errors when the GUID is empty.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Runtime.Serialization;
using GARRETEC.API.Framework;

namespace GARRETEC.API.InternalActions
{
    [Serializable()]
    [DataContract]
    public class GetFileNameByGuidRequest : AuthenticationRequest
    {
        /// <summary>
        /// Guid.Empty is the "not supplied" marker that Validate checks.
        /// </summary>
        Guid fileGUID = Guid.Empty;

        [DataMember(IsRequired = true)]
        public Guid FileGUID
        {
            get { return fileGUID; }
            set { fileGUID = value; }
        }

        #region Private Methods
        
        public override List<Error> Validate()
        {

            List<Error> errors = base.Validate();
            if (this.FileGUID == Guid.Empty)
            {
                Error error = new Error();
                ExceptionHandlingManager.InitError(error, ErrorCodes.RequiredField);
                // The message set by InitError is used as a format string, with the field name as
                // its argument.
                error.Message = string.Format(error.Message, "FileGUID");
                errors.Add(error);
            }
            return errors;
        }


        #endregion
    }
}
