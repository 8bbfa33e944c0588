using System;
using System.Runtime.Serialization;

namespace GARRETEC.API.Actions.CreateSession
{
    /// <summary>
    /// The older form of StartSessionRequest, kept on the internal endpoint.
    /// </summary>
    [Serializable]
    [DataContract]
    public class CreateSessionRequest : StartSessionRequest
    {
    }
}
