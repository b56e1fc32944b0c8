/*
 * Provides JSON conversion for PaymentRequestData through one shared instance. Serialize accepts
 * only that type and returns an empty string otherwise. Deserialize returns a new
 * PaymentRequestData for blank or bad input, and that object carries the parameterless defaults,
 * such as RequiredOn set to today's date.
 */
using System;
using Newtonsoft.Json;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class ActivityRequestPaymentRequestFactory : IActivityRequestDataFactory
    {
        public static ActivityRequestPaymentRequestFactory Instance { get { return instance; } }
        static ActivityRequestPaymentRequestFactory instance = new ActivityRequestPaymentRequestFactory();

        private ActivityRequestPaymentRequestFactory() { }

        public string Serialize(object data)
        {
            var requestData = data as PaymentRequestData;

            if (requestData == null)
            {
                return string.Empty;
            }

            return JsonConvert.SerializeObject(requestData);
        }

        public object Deserialize(string data)
        {
            if (string.IsNullOrWhiteSpace(data))
            {
                return new PaymentRequestData();
            }

            try
            {
                // When the text lacks a member, the default set by the parameterless constructor
                // stays; for example, Paymentmethod keeps its preset object.
                return JsonConvert.DeserializeObject<PaymentRequestData>(data);
            }
            catch
            {
                return new PaymentRequestData();
            }
        }
    }
}
