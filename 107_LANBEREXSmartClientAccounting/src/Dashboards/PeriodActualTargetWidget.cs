/*
 * Shows one actual-against-target figure on a circular gauge, with Today, This Week, This Month
 * and This Year buttons that choose the period. The chosen period lives in a config object that
 * SetConfig and GetConfig carry to and from JSON, and each period change reloads data through
 * LoadData.
 */
using Newtonsoft.Json;
using IxmeVex.Infrastructure.Client.Interface.Views;
using System;

namespace LANBEREX.SmartClient.Accounting.Dashboards
{
    public partial class PeriodActualTargetWidget : DashboardWidget
    {
        private PeriodActualTargetWidgetConfig _config;

        public PeriodActualTargetWidget()
        {
            InitializeComponent();

            _config = new PeriodActualTargetWidgetConfig();
        }

        public override void SetData(object data)
        {
            base.SetData(data);

            // Data must be a PeriodActualTargetPair, or the cast throws. The target becomes the
            // gauge maximum and the actual becomes its value.
            var r = (PeriodActualTargetPair)data;

            circularGaugeWidget1.MaxValue = (float)r.TargetValue;
            circularGaugeWidget1.Value = (float)r.ActualValue;
        }

        public override void SetConfig(string config)
        {
            try
            {
                // A null deserialization result keeps the current config, and the empty catch
                // leaves it unchanged when the JSON is malformed.
                this._config = JsonConvert.DeserializeObject<PeriodActualTargetWidgetConfig>(config) ?? this._config;
            }
            catch
            {

            }
        }

        public override string GetConfig()
        {
            return JsonConvert.SerializeObject(this._config);
        }

        private async void periodButton_CheckedChanged(object sender, EventArgs e)
        {
            // The buttons share group index 0, so a switch raises CheckedChanged on both the
            // button losing its check and the one gaining it. Returning on the unchecked one makes
            // data load once.
            if (!((DevExpress.XtraEditors.CheckButton)sender).Checked)
            {
                return;
            }

            if (todayButton.Checked)
            {
                _config.Period = PeriodActualTargetWidgetConfig.PeriodOption.Today;
            }
            else if (weekButton.Checked)
            {
                _config.Period = PeriodActualTargetWidgetConfig.PeriodOption.Week;
            }
            else if (monthButton.Checked)
            {
                _config.Period = PeriodActualTargetWidgetConfig.PeriodOption.Month;
            } else
            {
                _config.Period = PeriodActualTargetWidgetConfig.PeriodOption.Year;
            }

            try
            {
                // The buttons stay disabled while loading, so no second load can start, and the
                // finally block turns them back on even if LoadData throws.
                weekButton.Enabled = todayButton.Enabled = monthButton.Enabled = yearButton.Enabled = false;

                await LoadData();
            }
            finally
            {
                weekButton.Enabled = todayButton.Enabled = monthButton.Enabled = yearButton.Enabled = true;
            }      
        }
    }
}
