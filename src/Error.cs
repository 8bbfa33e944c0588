using System;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Security.Cryptography;
using System.Runtime.Serialization;

namespace GARRETEC.API
{
    /// <summary>
    /// The error object describes the encountered error while executing the API call.
    /// When the error code is UNHANDLED_EXCEPTION, then the inner 
    /// error message gives information about the cause of this exception.
    /// </summary>
    [Serializable]
    [DataContract]
    public class Error
    {
        #region Members
        /// <summary>
        /// If Code is never set, it keeps the zero value of ErrorCodes.
        /// </summary>
        private ErrorCodes errorCode;

        [DataMember]
        public ErrorCodes Code
        {
            get { return this.errorCode; }
            set { this.errorCode = value; }
        }

        /// <summary>
        /// Message and UserHint start as empty strings, so an Error that only sets Code still
        /// returns text fields, not null, unless they are later set to null.
        /// </summary>
        private string message = String.Empty;

        [DataMember]
        public string Message
        {
            get { return this.message; }
            set { this.message = value; }
        }

        private string userhint = String.Empty;

        [DataMember]
        public string UserHint
        {
            get { return this.userhint; }
            set { this.userhint = value; }
        }
        #endregion

        public Error()
        {
        }
    }
}
