/*
 * Carries an assignment's status text back to the caller, adding one string to what BaseResponse
 * already holds.
 */
using System.ServiceModel;
using System.Web.Services;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace GARRETEC.API.InternalActions.GetAssignmentStatus 
{
    public class GetAssignmentStatusResponse : BaseResponse
    {
        private string _status;
        /// <summary>
        /// The property stores any value as given, null or empty included.
        /// </summary>
        [DataMember(IsRequired =true)]
        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }
    }
}
