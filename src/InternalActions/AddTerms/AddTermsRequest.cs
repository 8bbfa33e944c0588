/*
 * Request that carries a list of terms and a company ID. It adds no validation beyond the base
 * class and no data contract attributes.
 */
using System.Collections.Generic;
using GARRETEC.API.Framework;

namespace GARRETEC.API.InternalActions.AddTerms
{    
    public class AddTermsRequest : AuthenticationRequest
    {
        List<GARRETEC.API.Entity.Term> termsList;
        int companyID;

        public List<GARRETEC.API.Entity.Term> TermsList
        {
            get { return termsList; }
            set { termsList = value; }
        }

        public int CompanyID
        {
            get { return companyID; }
            set { companyID = value; }
        }
    }
}
