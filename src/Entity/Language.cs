using System;
using System.ServiceModel;
using System.Runtime.Serialization;

namespace GARRETEC.API.Entity
{
    [Serializable()]
    [DataContract]
    public class Language
    {
        int lagnuageId = -1;
        [DataMember(IsRequired = true)]
        public int LanguageId
        {
            get { return lagnuageId; }
            set { lagnuageId = value; }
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

        public Language(int id, string languageName)
        {
            this.LanguageId= id;
            this.LanguageName = languageName;
        }
    }
}
