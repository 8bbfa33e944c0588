namespace GARRETEC.API.InternalActions
{
    /// <summary>
    /// Names a file already uploaded into the session folder and the job it belongs to.
    /// </summary>
    public class UploadDeliveryRequest : AuthenticationRequest
    {
        private string fileName;
        private int jobId;

        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        public int JobId
        {
            get { return jobId; }
            set { jobId = value; }
        }
    }
}
