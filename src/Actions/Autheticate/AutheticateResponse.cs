/*
 * Carries the profile the authenticate action resolves. Profile is a required data member, so it
 * is always part of the contract, including when the lookup fails and it is null.
 */
using System;
using System.Runtime.Serialization;
using GARRETEC.API.Entity;

namespace GARRETEC.API.Actions.Autheticate
{
    [Serializable, DataContract]
    public class AutheticateResponse : BaseResponse 
    {
        #region constructors

        public AutheticateResponse()
        { 
        }
        #endregion constructors

        #region fields

        private UserProfile _profile;

        #endregion fields

        #region properties
        
        [DataMember(IsRequired = true)]
        public UserProfile Profile
        {
            get { return _profile; }
            set { _profile = value; }
        }
        #endregion properties
    }
}
