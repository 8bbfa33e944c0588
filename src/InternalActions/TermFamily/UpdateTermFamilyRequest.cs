/*
 * Request that carries the list of terms that UpdateTermFamilyAction saves or deletes.
 */
using System.Collections.Generic;
using GARRETEC.API.Entity;
using GARRETEC.API.Framework;

namespace GARRETEC.API.InternalActions.TermFamily
{
    public class UpdateTermFamilyRequest : AuthenticationRequest
    {
        List<Term> termsFamilysList;

        public List<Term> TermFamilysList
        {
            get { return termsFamilysList; }
            set { termsFamilysList = value; }
        }
    }
}
