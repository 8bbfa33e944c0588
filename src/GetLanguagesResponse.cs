/*
 * Reply with the supported languages. Languages is required in the contract but stays null until
 * the action fills it.
 */
using System;
using System.Runtime.Serialization;
using GARRETEC.API.Entity;

namespace GARRETEC.API
{
    [Serializable]
    [DataContract]
    public class GetLanguagesResponse : BaseResponse
    {
        private Language[] languages;

        [DataMember(IsRequired = true)]
        public Language[] Languages
        {
            get { return languages; }
            set { languages = value; }
        }
    }
}
