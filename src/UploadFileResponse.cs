/*
 * Response giving one long, UploadedSize, which the data contract requires and which starts at 0.
 */
using System;
using System.Runtime.Serialization;

namespace GARRETEC.API
{
    [Serializable]
    [DataContract]
    public class UploadFileResponse : BaseResponse
    {
        private long uploadedSize;

        [DataMember(IsRequired = true)]
        public long UploadedSize
        {
            get { return uploadedSize; }
            set { uploadedSize = value; }
        }
    }
}
