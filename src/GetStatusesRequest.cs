/*
 * Describes a status query for one API customer over a date range, serialized as a data contract.
 * Validate starts from the base class's errors and adds one required-field error for each of
 * StartDate, EndDate and APICustomerID left at its default value. Because the checks are
 * independent, a single call can report several errors at once. The customer's existence is
 * checked through APIManager only when an ID was supplied, which gives a separate wrong-customer
 * error instead of a required-field one.
 */
using System;
using System.Collections.Generic;
using GARRETEC.API.Framework;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace GARRETEC.API
{
    [Serializable()]
    [DataContract]
    public class GetStatusesRequest : AuthenticationRequest
    {
        private Guid _APICustomerID;
        /// <summary>
        /// DateTime.MinValue is the default for an unsent date, and Validate treats it as missing.
        /// </summary>
        private DateTime startDate;
        private DateTime endDate;

        [DataMember(IsRequired = true)]
        public Guid APICustomerID
        {
            get { return _APICustomerID; }
            set { _APICustomerID = value; }
        }

        [DataMember(IsRequired = true)]
        public DateTime StartDate
        {
            get { return startDate; }
            set { startDate = value; }
        }

        [DataMember(IsRequired = true)]
        public DateTime EndDate
        {
            get { return endDate; }
            set { endDate = value; }
        }

        public override List<Error> Validate()
        {
            List<Error> errors = base.Validate();
            Error error = null;
            //сдесь идут валидонные ошибки
            
            if (StartDate == DateTime.MinValue)
            {
                error = new Error();
                ExceptionHandlingManager.InitError(error, ErrorCodes.RequiredField);
                error.Message = string.Format(error.Message, "StartDate");
                errors.Add(error);
            }
            if (EndDate == DateTime.MinValue)
            {
                error = new Error();
                ExceptionHandlingManager.InitError(error, ErrorCodes.RequiredField);
                error.Message = string.Format(error.Message, "EndDate");
                errors.Add(error);
            }
            // An empty Guid counts as missing, so the existence lookup is skipped and no
            // wrong-customer error is added for it.
            if (APICustomerID == Guid.Empty)
            {
                error = new Error();
                ExceptionHandlingManager.InitError(error, ErrorCodes.RequiredField);
                error.Message = string.Format(error.Message, "APICustomerID");
                errors.Add(error);
            }
            else
            {
                //check wheter APICustomer exsits
                if (!APIManager.IsCustomerAPIExists(APICustomerID))
                {
                    error = new Error();
                    ExceptionHandlingManager.InitError(error, ErrorCodes.WrongAPICustomerID);
                    errors.Add(error);
                }
            }
            return errors;
        }
    }
}
