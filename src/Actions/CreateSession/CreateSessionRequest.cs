using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using GARRETEC.API.Framework;

namespace GARRETEC.API.Actions.CreateSession
{
    [Serializable]
    [DataContract]
    public class CreateSessionRequest : BaseRequest
    {
        private string userName = string.Empty;
        private string userPassword = string.Empty;

        [DataMember(IsRequired = true)]
        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }

        [DataMember(IsRequired = true)]
        public string UserPassword
        {
            get { return userPassword; }
            set { userPassword = value; }
        }

        public override List<Error> Validate()
        {
            List<Error> errors = base.Validate();
            if (string.IsNullOrEmpty(UserName))
            {
                Error error = new Error();
                ExceptionHandlingManager.InitError(error, ErrorCodes.RequiredField);
                error.Message = string.Format(error.Message, "UserName");
                errors.Add(error);
            }
            if (string.IsNullOrEmpty(UserPassword))
            {
                Error error = new Error();
                ExceptionHandlingManager.InitError(error, ErrorCodes.RequiredField);
                error.Message = string.Format(error.Message, "UserPassword");
                errors.Add(error);
            }
            return errors;
        }
    }
}
