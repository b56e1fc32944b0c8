/*
 * Hosts default-interest editors bound to a ConveyancingAdjustmentItem, plus a summary of three
 * figures set by callers through properties; each setter redraws the summary from all three stored
 * values.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace CMS.Settlement.Client.Views
{
    public partial class InterestPanel : UserControl
    {
        /// <summary>
        /// The backing fields start at zero, so figures not yet assigned show as zero once any
        /// setter runs.
        /// </summary>
        private decimal amountDueAtSettlement;
        private decimal effectiveDailyRate;
        private int numberOfDays;

        public decimal AmountDueAtSettlement
        {
            get => amountDueAtSettlement;
            set
            {
                amountDueAtSettlement = value;
                UpdateSummaryLabel();
            }
        }

        public decimal EffectiveDailyRate
        {
            get => effectiveDailyRate;
            set
            {
                effectiveDailyRate = value;
                UpdateSummaryLabel();
            }
        }

        public int NumberOfDays
        {
            get => numberOfDays;
            set
            {
                numberOfDays = value;
                UpdateSummaryLabel();
            }
        }

        public InterestPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The c2 format shows currency with two decimals; p2 multiplies by 100, so 0.0005 displays
        /// as 0.05 percent.
        /// </summary>
        private void UpdateSummaryLabel()
        {
            this.summaryLabel.Text = 
                $"Amount Due at Settlement: {amountDueAtSettlement:c2}\r\n\r\n" +
                $"Number of Days: {numberOfDays}\r\n\r\n" +
                $"Effective Daily Rate: {effectiveDailyRate:p2}\r\n";
        }
    }
}
