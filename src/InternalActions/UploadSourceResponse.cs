/*
 * Base response extended with one settable integer, FileId, with no checks.
 */
namespace GARRETEC.API.InternalActions
{
    public class UploadSourceResponse : BaseResponse
    {
        private int fileId;

        public int FileId
        {
            get { return fileId; }
            set { fileId = value; }
        }
    }
}
