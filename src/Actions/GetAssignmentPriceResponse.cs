/*
 * Reply carrying an assignment's price and its currency. Currency starts as an empty string and
 * Price as 0 until the action sets them.
 */
using System;
using System.Runtime.Serialization;

namespace GARRETEC.API.Actions
{
    [Serializable]
    [DataContract]
    public class GetAssignmentPriceResponse : BaseResponse
    {
        private string currency = string.Empty;
        private double price;

        [DataMember]
        public string Currency
        {
            get { return currency; }
            set { currency = value; }
        }

        [DataMember]
        public double Price
        {
            get { return price; }
            set { price = value; }
        }
    }
}
