/*
 * Request naming the terms to fetch by id. The list can be given to the constructor or set through
 * the property. Either way the reference is stored as given, not copied, so later changes by the
 * caller show through.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.Xml.Serialization;

namespace GARRETEC.API.InternalActions.GetTermsListByIdsList
{
    /// <summary>
    /// Summary description for GetTermsListByIdsListRequest
    /// </summary>
    public class GetTermsListByIdsListRequest : BaseRequest
    {
        #region constructors

        public GetTermsListByIdsListRequest()
        {
        }

        public GetTermsListByIdsListRequest(List<int> termIdsList)
        {
            TermIdsList = termIdsList;
        }

        #endregion constructors

        #region public properties


        List<int> _termIdsList;
        public List<int> TermIdsList
        {
            get { return _termIdsList; }
            set { _termIdsList = value; }
        }

        #endregion public properties
    }
}
