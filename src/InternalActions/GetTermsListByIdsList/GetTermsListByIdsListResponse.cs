/*
 * Reply carrying a list of glossary terms. Terms stays null until the action assigns it.
 */
using System.Collections.Generic;
using GARRETEC.API.Entity;

namespace GARRETEC.API.InternalActions.GetTermsListByIdsList
{
    public class GetTermsListByIdsListResponse : BaseResponse
    {
        private List<Term> terms;

        public List<Term> Terms
        {
            get { return terms; }
            set { terms = value; }
        }
    }
}
