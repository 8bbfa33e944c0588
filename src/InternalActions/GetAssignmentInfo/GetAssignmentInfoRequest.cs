/*
 * Request that carries a single assignment ID. It has no validation of its own beyond what the
 * base class provides.
 */
using System.Web;
using GARRETEC.API.Actions;
using GARRETEC.API.Entity;
using System.Data.SqlClient;
using GARRETEC.DB;
using GARRETEC.API.Framework;

namespace GARRETEC.API.InternalActions.GetAssignmentInfo
{
    public class GetAssignmentInfoRequest : AuthenticationRequest
    {
        private int  _AssignmentId;

        public int AssignmentId
        {
            get { return _AssignmentId; }
            set { _AssignmentId = value; }
        }
       
    }
}
