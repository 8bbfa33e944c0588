/*
 * Response that returns the IDs of the terms deleted by UpdateTermFamilyAction.
 */
using System.Collections.Generic;
using GARRETEC.API.Framework;

namespace GARRETEC.API.InternalActions.TermFamily
{
    public class UpdateTermFamilyResponse : BaseResponse
    {
        List<int> deletedIDs;

        public List<int> DeletedIDs
        {
            get { return deletedIDs; }
            set { deletedIDs = value; }
        }

        /// <summary>
        /// The list is created here so the action can add IDs without checking for null.
        /// </summary>
        public UpdateTermFamilyResponse()
        {
            DeletedIDs = new List<int>();
        }
    }
}
