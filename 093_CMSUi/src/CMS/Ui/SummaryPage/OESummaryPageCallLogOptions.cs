/*
 * A user control for choosing how many call logs the summary page shows, registered as a summary
 * page options component with its own preference storage. The constructor loads the preference
 * dictionary kept under this control's key and then builds a label with a spin box to its right.
 * The spin box's starting value is read separately under P_MAX_CALLLOGS, falling back to
 * CallLogsSummaryPageControl.DefaultCallLogs and capped at
 * CallLogsSummaryPageControl.MaximumCallLogs. A save puts the spin box value into the loaded
 * dictionary and passes it back to PreferenceController.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CMS.Ui.Forms;
using CMS.Ui.Preference;

namespace CMS.Ui.SummaryPage
{
	public class OESummaryPageCallLogOptions : UserControl, ISummaryPageOptionsComponent, IPreference
	{
		//our preferences keys
		public static readonly string P_MAX_CALLLOGS = "oe.ui.summarypage.options.calllogs.maximum_display_calllogs";

		/// <summary>
		/// LoadPreferences reads the dictionary under this key, and SavePreferences writes that
		/// same dictionary back.
		/// </summary>
		private const string PREFERENCES_KEY = "oe.ui.summarypage.options.calllogs";

		/// <summary>
		/// Filled in the constructor by LoadPreferences; SavePreferences writes into it, so it must
		/// be set first.
		/// </summary>
		private Dictionary<string, object> _preferences = null;

		private NumericUpDown _maxCallLogsSpinBox = null;

		private Label _maxCallLogsLabel = null;

        /// <summary>
        /// Top offset of the label and spin box, and the bottom margin added when Height is
        /// computed.
        /// </summary>
        private int _componentHeightPadding = 10;
        private int _componentWidthPAdding = 10;

		public OESummaryPageCallLogOptions()
		{
		
			// The dictionary must be loaded before any save; the spin box does not read its value
			// from it.
			LoadPreferences(PREFERENCES_KEY);
			CustomInitialiseComponent();
		}

		#region ISummaryPageOptionsComponent Members

		public string ComponentName
		{
			get { return "Call Logs"; }
		}

		public Control ComponentContainer
		{
			get { return this; }
		}

		#endregion

		#region Private Methods
		private void CustomInitialiseComponent()
		{
         
			//create the label first, so we know where to palce the others
            CreateMaxCallLogsLabel();

			CreateMaxCallLogsSpinBox();


            // Height is the label's top plus its height plus 10. A 13-pixel label gives 10 + 13 +
            // 10 = 33.
            Height = _maxCallLogsLabel.Bounds.Y + _maxCallLogsLabel.Height + _componentHeightPadding;
		}

        private void CreateMaxCallLogsSpinBox()
        {
            _maxCallLogsSpinBox = new NumericUpDown();
            // X is the label's auto-sized width plus 10, so the label has to be created first.
            _maxCallLogsSpinBox.Location = new Point(_maxCallLogsLabel.Width + _componentWidthPAdding, _componentHeightPadding);
            // Maximum must precede Value, since NumericUpDown rejects values above Maximum with an
            // ArgumentOutOfRangeException.
            _maxCallLogsSpinBox.Maximum = CallLogsSummaryPageControl.MaximumCallLogs;

            Dictionary<string, object> prefs = PreferenceController.Instance.ReadPreferences(P_MAX_CALLLOGS);
            // A missing key yields the call log control's default count.
            _maxCallLogsSpinBox.Value = PreferenceController.GetIntegerValue(prefs, P_MAX_CALLLOGS, CallLogsSummaryPageControl.DefaultCallLogs);

            Controls.Add(_maxCallLogsSpinBox);
        }

        private void CreateMaxCallLogsLabel()
        {
            _maxCallLogsLabel = new Label();
            _maxCallLogsLabel.AutoSize = true;
            _maxCallLogsLabel.TextAlign = ContentAlignment.BottomLeft;
            // Shares the spin box's top offset so both controls sit on one row.
            _maxCallLogsLabel.Location = new Point(Bounds.X, _componentHeightPadding);
            _maxCallLogsLabel.Text = "Maximum Call Logs to Display";
            Controls.Add(_maxCallLogsLabel);
        }
		#endregion

        #region IPreference Members

        public bool SavePreferences(string instance)
        {
            // Puts the spin box's decimal value into the dictionary loaded under PREFERENCES_KEY
            // and saves it whole; always returns true.
            Preferences[P_MAX_CALLLOGS] = _maxCallLogsSpinBox.Value;
            PreferenceController.Instance.SavePreferences(Preferences);
            return true;
        }

        public bool LoadPreferences(string instance)
        {
            // Overwrites the held dictionary with the controller's result for the given key, and
            // always returns true.
            _preferences = PreferenceController.Instance.ReadPreferences(instance);
            return true;
        }

        public Dictionary<string, object> Preferences
        {
            get
            {
                return _preferences;
            }
            set
            {
                _preferences = value;
            }
        }
        #endregion
    }
}
