/*
 * Serializable data contract that pairs a language ID with its display name.
 */
using System;
using System.ServiceModel;
using System.Runtime.Serialization;

namespace GARRETEC.API.Entity
{
    [Serializable()]
    [DataContract]
    public class Language
    {
        /// <summary>
        /// Starts at -1 so that an instance built with the parameterless constructor has no valid
        /// ID.
        /// </summary>
        int languageId = -1;
        [DataMember(IsRequired = true)]
        public int LanguageId
        {
            get { return languageId; }
            set { languageId = value; }
        }

        string languageName = string.Empty;
        [DataMember(IsRequired = true)]
        public string LanguageName
        {
            get { return languageName; }
            set { languageName = value; }
        }


        public Language()
        {
        }

        /// <summary>
        /// Assigns through the properties, so both fields are replaced together.
        /// </summary>
        public Language(int id, string languageName)
        {
            this.LanguageId= id;
            this.LanguageName = languageName;
        }
    }
}
