/*
 * Holds a session ID for a request; the data contract marks SessionID as required when the request
 * is deserialized.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace GARRETEC.API.Actions.Autheticate
{
    [System.Serializable]
    [DataContract]
    public class AutheticateRequest : BaseRequest
    {
        private string _sessionID;
        [DataMember(IsRequired = true)]
        public string SessionID
        {
            get { return _sessionID; }
            set { _sessionID = value; }
        }
    }
}
