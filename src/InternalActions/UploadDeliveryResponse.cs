/*
 * Adds two plain settable values to the base response, an integer FileId and a Guid GuidFileId,
 * neither checked nor derived.
 */
using System;

namespace GARRETEC.API.InternalActions
{
    public class UploadDeliveryResponse : BaseResponse
    {
        private int fileId;
        private Guid guidFileId;

        public int FileId
        {
            get { return fileId; }
            set { fileId = value; }
        }

        public Guid GuidFileId
        {
            get { return guidFileId; }
            set { guidFileId = value; }
        }
    }
}
