/*
 * Carries a file name back to the caller as a serializable response, adding one data member to
 * BaseResponse.
 */
using System;

using GARRETEC.API.Entity;
using System.Runtime.Serialization;

namespace GARRETEC.API.Actions.GetFileName
{
    [Serializable, DataContract]
    public class GetFileNameResponse : BaseResponse
    {
        private string fileName;

        [DataMember]
        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }
    }
}
