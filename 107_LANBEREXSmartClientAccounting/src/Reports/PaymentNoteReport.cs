/*
 * Renders one PaymentNoteReportData. SetData points the binding source, shared by the report and
 * all its detail reports, at the data and builds the document. The letterhead subreport can be
 * swapped through a property.
 */
using DevExpress.XtraReports.UI;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Accounting.BusinessEntities.Reports;

namespace LANBEREX.SmartClient.Accounting.Reports
{
    public partial class PaymentNoteReport : XtraReport
    {
        public PaymentNoteReport()
        {
            InitializeComponent();
        }

        [ReportDependency("report://LANBEREX.SmartClient.BusinessCore/Letterhead")]
        public XtraReport LetterheadReport
        {
            get { return xrLetterhead.ReportSource; }
            set { xrLetterhead.ReportSource = value; }
        }

        public void SetData(PaymentNoteReportData data)
        {
            paymentNoteBindingSource.DataSource = data;
            // Keeps the existing email recipient when there is no other entity or its email is
            // blank.
            if (data.Transaction.OtherEntity != null && !string.IsNullOrWhiteSpace(data.Transaction.OtherEntity.PrimaryEmail))
            {
                ExportOptions.Email.RecipientAddress = data.Transaction.OtherEntity.PrimaryEmail;
            }
            CreateDocument();
        }

        protected override void OnSaveComponents(SaveComponentsEventArgs e)
        {
            base.OnSaveComponents(e);
            // Resets the binding source to the type before saving, so the saved layout holds the
            // schema and not loaded data.
            paymentNoteBindingSource.DataSource = typeof(PaymentNoteReportData);
            e.Components.Add(paymentNoteBindingSource);
        }
    }
}
