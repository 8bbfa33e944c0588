/*
 * Carries the settings a client supplies for one order, read and written as an XML
 * "assignmentinfo" element whose child names come from each property's XmlElement attribute. Only
 * PartnerGuid, QuoteBeforeStart, LanguageSource and LanguageTarget carry DataMember, so
 * data-contract output such as the Json the class summary mentions holds those four and omits the
 * rest, Email and Password included. There is no logic: each property reads and writes its own
 * field.
 */
using System;
using System.Runtime.Serialization;

namespace GARRETEC.API.Framework
{
    /// <summary>
    /// DataContract is for serializing GARRETEC.API services as Json data back
    /// </summary>
    [Serializable]
    [DataContract]
    [System.Xml.Serialization.XmlRootAttribute("assignmentinfo")]
    public class ObsoleteClientSettings
    {
        #region Private Variables
        /// <summary>
        /// The initializers set the defaults: -1 for ids and languages, empty strings, and false.
        /// XmlSerializer builds the object through the constructor, so these defaults stay in place
        /// when an element is missing. DataContractSerializer skips constructors, so members it
        /// does not receive stay null, 0 or false.
        /// </summary>
        private string partnerGuid = string.Empty;
        private bool quotebeforestart = false;
        private int languagesource = -1;
        private int languagetarget = -1;
        private string requireddeliverytime = string.Empty;
        private bool isfullservice = false;
        private string referencenumber = string.Empty;
        private int primaryworkareaId = -1;
        private string description = string.Empty;
        private string accountno = string.Empty;
        private int companyId = -1;
        private string comment = string.Empty;
        private string email = string.Empty;
        private string password = string.Empty;

         #endregion 

        #region Public

        [System.Xml.Serialization.XmlElementAttribute("partnerguid")]
        [System.Runtime.Serialization.DataMember]
        public string PartnerGuid
        {
            get { return partnerGuid; }
            set { partnerGuid = value; }
        }

        /// <summary>
        /// The XML element is hyphenated, while the data contract uses the property name
        /// QuoteBeforeStart, so the two formats spell this member differently.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("quote-before-start")]
        [System.Runtime.Serialization.DataMember]
        public bool QuoteBeforeStart
        {
            get { return quotebeforestart; }
            set { quotebeforestart = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("languagesource")]
        [System.Runtime.Serialization.DataMember]
        public int LanguageSource
        {
            get { return languagesource; }
            set { languagesource = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("languagetarget")]
        [System.Runtime.Serialization.DataMember]
        public int LanguageTarget
        {
            get { return languagetarget; }
            set { languagetarget = value; }
        }

        /// <summary>
        /// Kept as text rather than DateTime, so the XML value passes through without any date
        /// parsing.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("required-delivery-time")]
        public string RequiredDeliveryTime
        {
            get { return requireddeliverytime; }
            set { requireddeliverytime = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("isfullservice")]
        public bool IsFullService
        {
            get { return isfullservice; }
            set { isfullservice = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("reference-number")]
        public string ReferenceNumber
        {
            get { return referencenumber; }
            set { referencenumber = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("primary-work-area")]
        public int PrimaryWorkAreaId
        {
            get { return primaryworkareaId; }
            set { primaryworkareaId = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("description")]
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("accountno")]
        public string AccountNo
        {
            get { return accountno; }
            set { accountno = value; }
        }

        /// <summary>
        /// This element name keeps camel case, unlike the lower-case or hyphenated names of the
        /// other elements.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("companyId")]
        public int CompanyId
        {
            get { return companyId; }
            set { companyId = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("comment")]
        public string Comment
        {
            get { return comment; }
            set { comment = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("email")]
        public string Email
        {
            get { return email; }
            set { email = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute("password")]
        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        #endregion
    }
}
