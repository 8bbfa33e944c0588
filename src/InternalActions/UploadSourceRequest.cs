namespace GARRETEC.API.InternalActions
{
    /// <summary>
    /// Summary description for UploadSourceRequest
    /// </summary>
    public class UploadSourceRequest : UploadDeliveryRequest
   {
       #region constructors

       /// <summary>
       /// Same shape as UploadDeliveryRequest; a separate type routes the file to the source
       /// action.
       /// </summary>
       public UploadSourceRequest()
        {
        }

        #endregion constructors
    }
}
