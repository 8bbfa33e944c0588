/*
 * Reply whose Result is a single string of project data. It starts empty rather than null.
 */
using System;
using System.Runtime.Serialization;

namespace GARRETEC.API
{
    [Serializable]
    [DataContract]
    public class GetProjectsDataResponse : BaseResponse
    {
        private string result = string.Empty;

        [DataMember(IsRequired = true)]
        public string Result
        {
            get { return result; }
            set { result = value; }
        }
    }
}
