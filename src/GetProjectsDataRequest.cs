/*
 * Request for project data; it adds no members and carries only inherited ones, among them the
 * SessionId the action reads.
 */
using System;
using System.Runtime.Serialization;

namespace GARRETEC.API
{
    [Serializable, DataContract]
    public class GetProjectsDataRequest : AuthenticationRequest
    {
        #region constructors

        public GetProjectsDataRequest()
        {
        }

        #endregion constructors
    }
}
