/*
 * Session-bound request for the glossary terms found in a text, for one pair of source and target
 * language ids. Validate adds only one check to the base checks: that Term is filled.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using GARRETEC.API.Framework;

namespace GARRETEC.API.Actions
{
    /// <summary>
    /// Looks up the glossary terms of the user's company that occur in Term.
    /// </summary>
    [Serializable]
    [DataContract]
    public class GetTermsRequest : AuthenticationRequest
    {
        private string term = string.Empty;
        /// <summary>
        /// Neither language id is checked here. An omitted id stays 0 and still passes Validate.
        /// </summary>
        private int sourceLanguageId;
        private int targetLanguageId;

        [DataMember(IsRequired = true)]
        public string Term
        {
            get { return term; }
            set { term = value; }
        }

        [DataMember(IsRequired = true)]
        public int SourceLanguageId
        {
            get { return sourceLanguageId; }
            set { sourceLanguageId = value; }
        }

        [DataMember(IsRequired = true)]
        public int TargetLanguageId
        {
            get { return targetLanguageId; }
            set { targetLanguageId = value; }
        }

        public override List<Error> Validate()
        {
            // AuthenticationRequest's own checks run first, and their errors stay in the returned
            // list ahead of the Term error.
            List<Error> errors = base.Validate();
            if (string.IsNullOrEmpty(Term))
            {
                Error error = new Error();
                ExceptionHandlingManager.InitError(error, ErrorCodes.RequiredField);
                error.Message = string.Format(error.Message, "Term");
                errors.Add(error);
            }
            return errors;
        }
    }
}
