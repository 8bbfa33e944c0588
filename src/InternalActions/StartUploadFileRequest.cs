/*
 * Extends AuthenticationRequest with a single file name, stored in Filename.
 */
namespace GARRETEC.API.InternalActions
{
    public class StartUploadFileRequest : AuthenticationRequest
    {
        private string filename;

        public string Filename
        {
            get { return filename; }
            set { filename = value; }
        }
    }
}
