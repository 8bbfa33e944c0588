/*
 * Returns a file name to the caller as a data-contract response built on BaseResponse.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace GARRETEC.API.InternalActions
{
    [DataContract]
    [Serializable]
    public class GetFileNameByGuidResponse : BaseResponse
    {
        private string _fileName;
        /// <summary>
        /// This member is optional, so input without it still deserializes and leaves FileName
        /// null.
        /// </summary>
        [DataMember]
        public string FileName
        {
            get => _fileName;
            set => _fileName = value;
        }
    }
}
