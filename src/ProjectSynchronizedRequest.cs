/*
 * Names one project by ProjectID for an authenticated request; Validate keeps the base errors and
 * adds a required-field error while the id is unset.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using GARRETEC.API.Framework;

namespace GARRETEC.API
{
    [Serializable]
    [DataContract]
    public class ProjectSynchronizedRequest : AuthenticationRequest
    {
        /// <summary>
        /// -1 is the unset marker that Validate tests; any other value, 0 or negative included,
        /// passes.
        /// </summary>
        private int projectID = -1;

        [DataMember(IsRequired = true)]
        public int ProjectID
        {
            get { return projectID; }
            set { projectID = value; }
        }

        public override List<Error> Validate()
        {
            List<Error> errors = base.Validate();
            if (ProjectID == -1)
            {
                Error error = new Error();
                ExceptionHandlingManager.InitError(error, ErrorCodes.RequiredField);
                error.Message = string.Format(error.Message, "ProjectID");
                errors.Add(error);
            }
            return errors;
        }
    }
}
