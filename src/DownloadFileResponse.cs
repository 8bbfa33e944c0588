/*
 * Returns file content to the caller: Data holds bytes, while FileSize and Downloaded are long
 * counts. All three are marked IsRequired, so data contract deserialization fails when any of them
 * is missing from the message.
 */
using System;
using System.Runtime.Serialization;

namespace GARRETEC.API
{
    [Serializable]
    [DataContract]
    public class DownloadFileResponse
    {
        private long downloaded;
        private long fileSize;
        private byte[] data;
        [DataMember(IsRequired = true)]
        public long Downloaded
        {
            get { return downloaded; }
            set { downloaded = value; }
        }
        [DataMember(IsRequired = true)]
        public long FileSize
        {
            get { return fileSize; }
            set { fileSize = value; }
        }
        [DataMember(IsRequired = true)]
        public byte[] Data
        {
            get { return data; }
            set { data = value; }
        }
    }
}
