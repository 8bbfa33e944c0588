/*
 * Describes a request to create a project, holding a name, a description and an integer array of
 * jobs, and adds required-field checks on top of the inherited validation. Validate starts from
 * the error list the base class returns and appends one RequiredField error for each missing
 * value.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using GARRETEC.API.Framework;

namespace GARRETEC.API
{
    [Serializable]
    [System.Runtime.Serialization.DataContractAttribute]
    public class CreateProjectRequest : AuthenticationRequest
    {
        /// <summary>
        /// Starts as empty rather than null, so Validate reports it missing until a value is set.
        /// </summary>
        private String name = String.Empty;
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public String Name
        {
            get { return name; }
            set { name = value; }
        }

        private String description = String.Empty;
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public String Description
        {
            get { return description; }
            set { description = value; }
        }

        /// <summary>
        /// Stays null until set, which Validate treats the same as an empty array.
        /// </summary>
        private Int32[] jobs;
        [XmlElement("jobs")]
        [System.Runtime.Serialization.DataMemberAttribute]        
        public Int32[] Jobs
        {
            get
            {
                return jobs;
            }
            set
            {
                jobs = value;
            }
        }

        public override List<Error> Validate()
        {
            // The base errors come first and the checks below only append, so a caller sees every
            // problem at once.
            List<Error> errors = base.Validate();
            Error error;

            if (Name == null || Name.Equals(String.Empty))
            {
                error = new Error();
                ExceptionHandlingManager.InitError(error, ErrorCodes.RequiredField);
                // The RequiredField message is used as a format string that receives the field
                // name.
                error.Message = string.Format(error.Message, "Name");
                errors.Add(error);
            }

            if (Description == null || Description.Equals(String.Empty))
            {
                error = new Error();
                ExceptionHandlingManager.InitError(error, ErrorCodes.RequiredField);
                error.Message = string.Format(error.Message, "Description");
                errors.Add(error);
            }

            // A null array and a zero-length array both count as missing.
            if (Jobs == null || Jobs.Length == 0)
            {
                error = new Error();
                ExceptionHandlingManager.InitError(error, ErrorCodes.RequiredField);
                error.Message = string.Format(error.Message, "Jobs");
                errors.Add(error);
            }

            return errors;
        }
    }
}
