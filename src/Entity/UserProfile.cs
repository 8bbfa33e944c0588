/*
 * Profile subtype that adds the user's locale and access flags for the two translation tools.
 * Profile's XmlInclude lets it travel wherever a Profile is declared.
 */
using System;
using System.Runtime.Serialization;

namespace GARRETEC.API.Entity
{
    /// <summary>
    /// A profile with the user's locale and access to the two translation tools.
    /// </summary>
    [Serializable]
    [DataContract]
    public class UserProfile : Profile
    {
        /// <summary>
        /// 1033 is the LCID of English (United States), which is the locale reported when none is
        /// set. Both access flags default to false.
        /// </summary>
        private int userLCID = 1033;
        private bool isHasAccessToTranslationAgent;
        private bool isHasAccessToAgitoTranslate;

        [DataMember]
        public int UserLCID
        {
            get { return userLCID; }
            set { userLCID = value; }
        }

        [DataMember]
        public bool IsHasAccessToTranslationAgent
        {
            get { return isHasAccessToTranslationAgent; }
            set { isHasAccessToTranslationAgent = value; }
        }

        [DataMember]
        public bool IsHasAccessToAgitoTranslate
        {
            get { return isHasAccessToAgitoTranslate; }
            set { isHasAccessToAgitoTranslate = value; }
        }
    }
}
