using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    /// <summary>
    /// The 'Variation' refers to a standard report and its variation for different jurisdiction
    /// </summary>
    [Serializable]
    public class ReportContext
    {
        /// <summary>
        /// Created in every constructor so State is never null on a constructed instance.
        /// </summary>
        private IDictionary<string, object> state;

        #region constructor
        public ReportContext()
        {
            Initialize();
        }

        /// <summary>
        /// A null variation is accepted and stored as is.
        /// </summary>
        public ReportContext(string variation)
        {
            Initialize();

            Variation = variation;
        }
        #endregion

        #region properties
        public string Variation { get; set; }

        /// <summary>The State keys the reports read: the division (its letterhead), the invoice and the payment slip's data.</summary>
        public const string DivisionID = "DivisionID";
        public const string InvoiceID = "InvoiceID";
        public const string PaymentSignatureReportData = "PaymentSignatureReportData";

        /// <summary>
        /// No setter: callers add to and remove from the existing dictionary instead of replacing
        /// it. Values must be serializable for the whole context to serialize.
        /// </summary>
        public IDictionary<string, object> State
        {
            get { return state; }
        }

        #endregion

        #region private methods
        [OnDeserializing]
        void OnDeserializing(StreamingContext sc)
        {
        }

        /// <summary>
        /// Initializes the data configuration.
        /// </summary>
        private void Initialize()
        {
        
            state = new Dictionary<string, object>();
        }
        #endregion
    }
}
