/*
 * Base for requests made within a session: Validate keeps the base checks, then requires a
 * non-empty SessionId and one that SessionManager.Authenticate maps to a user.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using GARRETEC.API.Entity;
using GARRETEC.API.Framework;


namespace GARRETEC.API
{
    /// <summary>
    /// Summary description for AuthenticationRequest.
    /// </summary>
    [Serializable]
    [DataContract]
    public class AuthenticationRequest : BaseRequest
    {
        private string sessionId = string.Empty;

        public AuthenticationRequest()
        {
        }

        /// <summary>
        /// IsRequired makes the data contract serializer reject a message that lacks this element.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string SessionId
        {
            get
            {
                return sessionId;
            }
            set
            {
                sessionId = value;
            }
        }

        public override List<Error> Validate()
        {
            List<Error> _result = base.Validate();
            Error _error;
            if (SessionId == null || SessionId.Equals(String.Empty))
            {
                _error = new Error();
                ExceptionHandlingManager.InitError(_error, ErrorCodes.RequiredField);
                // The Message set by InitError serves as a format template; its placeholder
                // receives the field name here and the rejected id below.
                _error.Message = String.Format(_error.Message, "SessionId");
                _result.Add(_error);
            }
            // This check runs even when the required-field check above failed.
            User _user = SessionManager.Authenticate(SessionId);
            if (_user == null)
            {
                _error = new Error();
                ExceptionHandlingManager.InitError(_error, ErrorCodes.WrongSessionIdentifier);
                _error.Message = String.Format(_error.Message, this.SessionId);
                _result.Add(_error);
            }
            return _result;
        }
    }
}
