/*
 * Holds the data for creating an assignment and checks it before use. Deserialization first resets
 * the three text fields through Initialize, then fills the properties from the message under
 * XmlSerializer or data contract rules. Validate builds on the base class's error list and adds
 * one Error for each missing or unknown value, looking up languages and the customer through
 * APIManager. It then truncates long text fields in place, so calling it changes the object.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using GARRETEC.API.Framework;

namespace GARRETEC.API
{
    /// <summary>
    /// CreateAssignmentRequest, request for API call
    /// </summary>
    [Serializable]
    [DataContract]
    public class CreateAssignmentRequest : AuthenticationRequest
    {
        /// <summary>
        /// Field initializers set the unset values: -1 for ids and languages, Guid.Empty, false and
        /// empty strings.
        /// </summary>
        private Guid _APICustomerID = Guid.Empty;
        private bool quotebeforestart = false;
        private int languagesource = -1;
        private int languagetarget = -1;
        /// <summary>
        /// Holds DateTime.MinValue, the type default, until set; Validate reports that value as a
        /// missing delivery time.
        /// </summary>
        private DateTime requireddeliverytime;
        private bool isfullservice = false;
        private string referencenumber = string.Empty;
        private int primaryworkareaId = -1;
        private string description = string.Empty;
        private int accountno = -1;
        private int companyId = -1;
        private string comment = string.Empty;

        #region Constructors
        /// <summary>
        /// Data contract deserialization builds the object without running constructors or field
        /// initializers, so this hook sets the three strings to empty before members are read. Any
        /// of them absent from the message stays empty rather than null, while the other fields get
        /// type defaults such as 0 and false. A missing language therefore arrives as 0, which the
        /// non-positive check in Validate still catches.
        /// </summary>
        [OnDeserializing]
        public void OnDeserializing(StreamingContext ctx)
        {
            //Call initialize function.
            Initialize();
        }

        /// <summary>
        /// Initialize function
        /// </summary>
        private void Initialize()
        {
            ReferenceNumber = string.Empty;
            Comment = string.Empty;
            Description = string.Empty;
        }
        #endregion

        #region Properties

        /// <summary>
        /// XmlElement names the element for XmlSerializer, such as quote-before-start. DataMember
        /// without a Name uses the property name for data contract serialization.
        /// </summary>
        [XmlElement("APICustomerID")]
        [DataMember]
        public Guid APICustomerID
        {
            get { return _APICustomerID; }
            set { _APICustomerID = value; }
        }

        [XmlElement("quote-before-start")]
        [DataMember]
        public bool QuoteBeforeStart
        {
            get { return quotebeforestart; }
            set { quotebeforestart = value; }
        }

        [XmlElement("languagesource")]
        [DataMember]
        public int LanguageSource
        {
            get { return languagesource; }
            set { languagesource = value; }
        }

        [XmlElement("languagetarget")]
        [DataMember]
        public int LanguageTarget
        {
            get { return languagetarget; }
            set { languagetarget = value; }
        }

        [XmlElement("required-delivery-time")]
        [DataMember]
        public DateTime RequiredDeliveryTime
        {
            get { return requireddeliverytime; }
            set { requireddeliverytime = value; }
        }

        [XmlElement("isfullservice")]
        [DataMember]
        public bool IsFullService
        {
            get { return isfullservice; }
            set { isfullservice = value; }
        }

        /// <summary>
        /// This member, Description and Comment are marked not required, so a data contract message
        /// may omit them, but Validate still reports each one as missing when it is null or empty.
        /// </summary>
        [XmlElement("reference-number")]
        [DataMember(IsRequired = false, EmitDefaultValue = true )]
        public string ReferenceNumber
        {
            get { return referencenumber; }
            set { referencenumber = value; }
        }

        [XmlElement("primary-work-area")]
        [DataMember]
        public int PrimaryWorkAreaId
        {
            get { return primaryworkareaId; }
            set { primaryworkareaId = value; }
        }

        [DataMember(IsRequired = false, EmitDefaultValue = true)]
        [XmlElement("description")]
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        [XmlElement("accountno")]
        [DataMember]
        public int AccountNo
        {
            get { return accountno; }
            set { accountno = value; }
        }

        [DataMember]
        [XmlElement("companyId")]
        public int CompanyId
        {
            get { return companyId; }
            set { companyId = value; }
        }

        [DataMember(IsRequired = false, EmitDefaultValue = true)]
        [XmlElement("comment")]
        public string Comment
        {
            get { return comment; }
            set { comment = value; }
        }
        #endregion


        /// <summary>
        /// this function check validation of the fields of this class
        /// </summary>
        /// <returns></returns>
        public override List<Error> Validate()
        {
            // Appends to the list returned by the base class, so every failed check is reported
            // together instead of stopping at the first.
            List<Error> error = base.Validate();
            Error e = null;
            // A non-positive id counts as missing and skips the lookup; only a positive id goes to
            // APIManager.IsLanguageExists. For example, 0 yields RequiredField naming
            // LanguageTarget, while an unknown 7 yields WrongLanguageId naming Language Target.
            // The message set by InitError serves as a format string, with the field name as its
            // argument.
            if (LanguageTarget <= 0)
            {
                e = new Error();
                GARRETEC.API.Framework.ExceptionHandlingManager.InitError(e, ErrorCodes.RequiredField);
                e.Message = string.Format(e.Message, "LanguageTarget");
                error.Add(e);
            }
            else if (!APIManager.IsLanguageExists(LanguageTarget))
            {
                e = new Error();
                GARRETEC.API.Framework.ExceptionHandlingManager.InitError(e, ErrorCodes.WrongLanguageId);
                e.Message = string.Format(e.Message, "Language Target");
                error.Add(e);
            }

            // Runs the same two-step check as the target language, applied to the source language.
            if (LanguageSource <= 0)
            {
                e = new Error();
                GARRETEC.API.Framework.ExceptionHandlingManager.InitError(e, ErrorCodes.RequiredField);
                e.Message = string.Format(e.Message, "LanguageSource");
                error.Add(e);
            }
            else if (!APIManager.IsLanguageExists(LanguageSource))
            {
                e = new Error();
                GARRETEC.API.Framework.ExceptionHandlingManager.InitError(e, ErrorCodes.WrongLanguageId);
                e.Message = string.Format(e.Message, "Language Source");
                error.Add(e);
            }

            // DateTime.MinValue is the field's default, so it stands for a delivery time that was
            // never supplied.
            if (RequiredDeliveryTime == DateTime.MinValue)
            {
                e = new Error();
                GARRETEC.API.Framework.ExceptionHandlingManager.InitError(e, ErrorCodes.RequiredField);
                e.Message = string.Format(e.Message, "RequiredDeliveryTime");
                error.Add(e);
            }
            if (string.IsNullOrEmpty(Description))
            {
                e = new Error();
                GARRETEC.API.Framework.ExceptionHandlingManager.InitError(e, ErrorCodes.RequiredField);
                e.Message = string.Format(e.Message, "Description");
                error.Add(e);
            }
            if (string.IsNullOrEmpty(Comment))
            {
                e = new Error();
                GARRETEC.API.Framework.ExceptionHandlingManager.InitError(e, ErrorCodes.RequiredField);
                e.Message = string.Format(e.Message, "Comment");
                error.Add(e);
            }
            // An empty Guid is reported as missing and no lookup runs; a non-empty one must be
            // known to APIManager.IsCustomerAPIExists.
            if (APICustomerID == Guid.Empty)
            {
                e = new Error();
                GARRETEC.API.Framework.ExceptionHandlingManager.InitError(e, ErrorCodes.RequiredField);
                e.Message = string.Format(e.Message, "APICustomerID");
                error.Add(e);
            }
            else
            {
                // This error keeps InitError's message as it is, with no field name formatted in.
                if (!APIManager.IsCustomerAPIExists(APICustomerID))
                {
                    e = new Error();
                    GARRETEC.API.Framework.ExceptionHandlingManager.InitError(e, ErrorCodes.WrongAPICustomerID);
                    error.Add(e);
                }
            }
            if (string.IsNullOrEmpty(ReferenceNumber))
            {
                e = new Error();
                GARRETEC.API.Framework.ExceptionHandlingManager.InitError(e, ErrorCodes.RequiredField);
                e.Message = string.Format(e.Message, "ReferenceNumber");
                error.Add(e);
            }


            //Trim values
            if (ReferenceNumber != null && ReferenceNumber.Length > 50)
                ReferenceNumber = ReferenceNumber.Substring(0, 50);
            // Truncation runs after the required-field checks, so over-long text passes validation
            // and is shortened in place. ReferenceNumber is cut to 50 characters just above,
            // Description to 350 here and Comment to 4000 below. For example, a 400-character
            // description keeps its first 350.
            if (Description != null && Description.Length > 350)
                Description = Description.Substring(0, 350);
            if (Comment != null && Comment.Length > 4000)
                Comment = Comment.Substring(0, 4000);

            // An empty list means neither the base checks nor these found a problem; the truncated
            // values stay on the object either way.
            return error;
        }
    }
}
