/*
 * Session-authenticated request that adds a required CompanyID to the data contract.
 */
using GARRETEC.API.Actions;
using System.Runtime.Serialization;

namespace GARRETEC.API.InternalActions
{

    public class GetClientLanguagesRequest : AuthenticationRequest
    {
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public int CompanyID { get; set; }
      
    }
}
