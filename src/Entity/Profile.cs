/*
 * Serializable user profile holding id, name, email and company. GetProfileResponse carries it as
 * its payload.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace GARRETEC.API.Entity
{
    /// <summary>
    /// A user's profile. XmlInclude lets a Profile-typed member carry a UserProfile.
    /// </summary>
    [Serializable]
    [DataContract]
    [XmlInclude(typeof(UserProfile))]
    public class Profile
    {
        /// <summary>
        /// These fields have no initial values: userName and email stay null and both ids stay 0
        /// until set. Empty-string defaults are used only by the request classes.
        /// </summary>
        private int userId;
        private string userName;
        private string email;
        private int companyId;

        [DataMember]
        public int UserId
        {
            get { return userId; }
            set { userId = value; }
        }

        [DataMember]
        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }

        [DataMember]
        public string Email
        {
            get { return email; }
            set { email = value; }
        }

        [DataMember]
        public int CompanyId
        {
            get { return companyId; }
            set { companyId = value; }
        }
    }
}
