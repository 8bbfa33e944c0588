/*
 * Carries the session identifier back to the caller in a serializable response, and the contract
 * marks that identifier as required.
 */
using System;
using System.Runtime.Serialization;

namespace GARRETEC.API.Actions.CreateSession
{
    [Serializable]
    [DataContract]
    public class CreateSessionResponse : BaseResponse
    {
        private string _sessionID;

        [DataMember(IsRequired=true)]
        public string SessionID
        {
            get { return _sessionID; }
            set { _sessionID = value; }
        }
    }
}
