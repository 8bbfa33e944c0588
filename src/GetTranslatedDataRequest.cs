/*
 * Session-bound request for the translated data of one order. Validate reports a RequiredField
 * error for a missing OrderId.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using GARRETEC.API.Framework;

namespace GARRETEC.API
{
    [Serializable]
    [DataContract]
    public class GetTranslatedDataRequest : AuthenticationRequest
    {
        /// <summary>
        /// -1 marks an order id that was not sent. Only this value fails Validate, so 0 passes.
        /// </summary>
        private int orderId = -1;

        [DataMember(IsRequired = true)]
        public int OrderId
        {
            get { return orderId; }
            set { orderId = value; }
        }

        public override List<Error> Validate()
        {
            List<Error> errors = base.Validate();
            if (OrderId == -1)
            {
                Error error = new Error();
                ExceptionHandlingManager.InitError(error, ErrorCodes.RequiredField);
                error.Message = string.Format(error.Message, "OrderId");
                errors.Add(error);
            }
            return errors;
        }
    }
}
