/*
 * Request for a user's profile by name. Validate adds a RequiredField error when UserName is null
 * or empty.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using GARRETEC.API.Framework;

namespace GARRETEC.API.Actions.GetProfile
{
    [Serializable]
    [DataContract]
    public class GetProfileRequest : BaseRequest
    {
        private string userName = string.Empty;

        [DataMember(IsRequired = true)]
        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }

        public override List<Error> Validate()
        {
            // The base errors come first, and the check below appends to the same list, so every
            // problem is reported at once.
            List<Error> errors = base.Validate();
            if (string.IsNullOrEmpty(UserName))
            {
                Error error = new Error();
                ExceptionHandlingManager.InitError(error, ErrorCodes.RequiredField);
                // The template "Field {0} is required." becomes "Field UserName is required."
                error.Message = string.Format(error.Message, "UserName");
                errors.Add(error);
            }
            return errors;
        }
    }
}
