using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GARRETEC.API
{
    /// <summary>
    /// Base of every reply: the errors found while validating or executing the request.
    /// </summary>
    [Serializable]
    [DataContract]
    public class BaseResponse : BaseObject
    {
        private List<Error> errors = new List<Error>();

        [DataMember]
        public List<Error> Errors
        {
            get { return errors; }
            set { errors = value ?? new List<Error>(); }
        }
    }
}
