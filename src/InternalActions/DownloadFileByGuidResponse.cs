/*
 * Returns file content as a serializable data contract: Data carries the bytes, next to FileSize
 * and Downloaded as 64-bit counts. All three members are marked required in the contract.
 */
namespace GARRETEC.API.InternalActions
{
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    [DataContract]
    public class DownloadFileByGuidResponse
    {
        private long downloaded;
        [DataMember(IsRequired = true)]
        public long Downloaded
        {
            get { return this.downloaded; }
            set { this.downloaded = value; }
        }

        private long fileSize;
        [DataMember(IsRequired = true)]
        public long FileSize
        {
            get { return this.fileSize; }
            set { this.fileSize = value; }
        }

        private byte[] data;
        [DataMember(IsRequired = true)]
        public byte[] Data
        {
            get { return this.data; }
            set { this.data = value; }
        }
    }
}
