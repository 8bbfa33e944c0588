/*
 * Reply with the matched glossary entries as source/target term pairs. The list stays null until
 * the action assigns one.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using GARRETEC.API.Entity;

namespace GARRETEC.API.Actions
{
    [Serializable]
    [DataContract]
    public class GetTermsResponse : BaseResponse
    {
        private List<TermTranslation> termTranslations;

        [DataMember]
        public List<TermTranslation> TermTranslations
        {
            get { return termTranslations; }
            set { termTranslations = value; }
        }
    }
}
