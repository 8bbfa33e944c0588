/*
 * A serializable data-contract type adding no members to AuthenticationRequest.
 */
using System;
using System.Runtime.Serialization;

namespace GARRETEC.API
{
    [Serializable]
    [DataContract]
    public class StopSessionRequest : AuthenticationRequest
    {
    }
}
