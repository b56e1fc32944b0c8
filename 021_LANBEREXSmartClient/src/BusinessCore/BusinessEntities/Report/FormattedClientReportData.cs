/*
 * Shapes client-list report data for display. Each row wraps a FormattedClient and exposes its
 * name, addresses and primary contact as strings, and it carries that client's matter rows next to
 * them. The report object is just the array of these rows.
 */
using LANBEREX.WebService.ServiceContracts.DataTypes.Reports;

namespace LANBEREX.SmartClient.BusinessCore.BusinessEntities.Report
{
    public class FormattedClientReportData
    {
        public FormattedClientListReportRow[] Clients { get; set; }
    }

    public class FormattedClientListReportRow
    {
        /// <summary>
        /// The client wrapper and the matter rows are stored as passed in. Every display property
        /// reads from the wrapper each time it is accessed.
        /// </summary>
        public FormattedClientListReportRow(FormattedClient client, MatterListReportRow[] matters)
        {
            this.client = client;
            Matters = matters;
        }

        protected FormattedClient client { get; set; }

        public string ClientName
        {
            get { return client.FullName; }
        }

        public string Address
        {
            // Gives an empty string rather than null when the client has no primary address, so
            // bound report fields show blank text.
            get { return client.PrimaryAddress != null ? client.PrimaryAddress.ToString() : string.Empty; }
        }

        public string BillingAddress
        {
            get { return client.BillingAddress; }
        }

        public string PrimaryContact
        {
            get { return client.PrimaryAssociateContact; }
        }

        public MatterListReportRow[] Matters { get; set; }
    }
}
