/*
 * A user control for choosing how many appointments the summary page shows. It plugs into the
 * summary page options through ISummaryPageOptionsComponent and keeps its value through
 * IPreference. Construction runs the designer setup, loads the preference dictionary stored under
 * this control's own key, then builds a label with a spin box beside it. The spin box takes its
 * starting value from a separate read under P_MAX_APPOINTMENTS. SavePreferences writes the spin
 * box value into the dictionary loaded at construction and hands that dictionary back to
 * PreferenceController.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CMS.Ui.Forms;
using CMS.Ui.Preference;

namespace CMS.Ui.SummaryPage
{
	public partial class OESummaryPageAppointmentsOptions : UserControl, ISummaryPageOptionsComponent, IPreference
	{
		//our preferences keys
		public static readonly string P_MAX_APPOINTMENTS = "oe.ui.summarypage.options.appointments.maximum_display_appointments";
	   
		/// <summary>
		/// LoadPreferences reads the dictionary under this key, and SavePreferences later writes
		/// that same dictionary back.
		/// </summary>
		private const string PREFERENCES_KEY = "oe.ui.summarypage.options.appointments";

		/// <summary>
		/// LoadPreferences sets this in the constructor; SavePreferences indexes into it, so it
		/// must be non-null before a save.
		/// </summary>
		private Dictionary<string, object> _preferences = null;

		private NumericUpDown _maxAppointmentsSpinBox = null;

		private Label _maxAppointmentsLabel = null;

        /// <summary>
        /// Serves as the top offset of both child controls and as the bottom margin when the
        /// control's height is computed.
        /// </summary>
        private int _componentHeightPadding = 10;
        private int _componentWidthPadding = 10;

		public OESummaryPageAppointmentsOptions()
		{
			InitializeComponent();
            // Runs before the child controls are built, but the spin box does its own preference
            // read, so its value does not come from this dictionary.
            LoadPreferences(PREFERENCES_KEY);
			CustomInitialiseComponent();
		}

		#region ISummaryPageOptionsComponent Members

		public string ComponentName
		{
			get { return "Appointments"; }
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
			CreateMaxAppointmentsLabel();

			CreateMaxAppointmentsSpinBox();

            // Height is the label's top, plus its auto-sized height, plus the padding. For a label
            // 13 pixels tall this gives 10 + 13 + 10 = 33.
            Height = _maxAppointmentsLabel.Bounds.Y + _maxAppointmentsLabel.Height + _componentHeightPadding;
		}

        private void CreateMaxAppointmentsSpinBox()
        {
            _maxAppointmentsSpinBox = new NumericUpDown();
            // Sits to the right of the label at the label's width plus 10, so the label must
            // already exist and be auto-sized.
            _maxAppointmentsSpinBox.Location = new Point(_maxAppointmentsLabel.Width + _componentWidthPadding, _componentHeightPadding);
            // Maximum is set before Value because NumericUpDown throws ArgumentOutOfRangeException
            // for a value outside Minimum..Maximum.
            _maxAppointmentsSpinBox.Maximum = CalendarSummaryPageControl.MaximumAppointments;

            Dictionary<string, object> prefs = PreferenceController.Instance.ReadPreferences(P_MAX_APPOINTMENTS);
            // When the key is absent, the spin box falls back to the calendar control's default
            // count.
            _maxAppointmentsSpinBox.Value = PreferenceController.GetIntegerValue(prefs, P_MAX_APPOINTMENTS, CalendarSummaryPageControl.DefaultAppointments);

            Controls.Add(_maxAppointmentsSpinBox);
        }

        private void CreateMaxAppointmentsLabel()
        {
            _maxAppointmentsLabel = new Label();
            _maxAppointmentsLabel.AutoSize = true;
            _maxAppointmentsLabel.TextAlign = ContentAlignment.BottomLeft;
            _maxAppointmentsLabel.Location = new Point(Bounds.X, _componentHeightPadding);
            _maxAppointmentsLabel.Text = "Maximum Appointments to Display";
            Controls.Add(_maxAppointmentsLabel);
        }
        #endregion

        #region IPreference Members

        public bool SavePreferences(string instance)
        {
            // Stores the spin box's decimal value in the dictionary loaded under PREFERENCES_KEY,
            // then saves the whole dictionary; always reports success.
            Preferences[P_MAX_APPOINTMENTS] = _maxAppointmentsSpinBox.Value;
            PreferenceController.Instance.SavePreferences(Preferences);
            return true;
        }

        public bool LoadPreferences(string instance)
        {
            // Replaces the held dictionary with whatever the controller returns for the given key,
            // and always returns true.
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
