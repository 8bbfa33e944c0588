/*
 * Response of the internal assignment-info call. It holds one AssignmentInfo set by the action,
 * and otherwise only what BaseResponse defines. Unlike the public responses shown, it carries no
 * DataContract attributes.
 */
namespace GARRETEC.API.InternalActions.GetAssignmentInfo
{
    /// <summary>
    /// Summary description for GetAssignmentInfoResponse
    /// </summary>
    public class GetAssignmentInfoResponse : BaseResponse
    {
        #region constructors

        public GetAssignmentInfoResponse()
        {
        }

        #endregion constructors

        #region fields

        private AssignmentInfo _assignmentInfo;

        #endregion fields

        #region public properties

        public AssignmentInfo AssignmentInfo
        {
            get { return _assignmentInfo; }
            set { _assignmentInfo = value; }
        }

        #endregion public properties
    }
}
