using System;
using System.Runtime.Serialization;
using GARRETEC.API.Entity;

namespace GARRETEC.API.Actions.GetProfile
{
    [Serializable]
    [DataContract]
    public class GetProfileResponse : BaseResponse
    {
        private Profile profile;

        /// <summary>
        /// Null when no website or back-office user has the name.
        /// </summary>
        [DataMember]
        public Profile Profile
        {
            get { return profile; }
            set { profile = value; }
        }
    }
}
