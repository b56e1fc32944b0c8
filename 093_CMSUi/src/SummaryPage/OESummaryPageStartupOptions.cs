using CMS.Business.Util;
using CMS.Ui.Preference;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CMS.Ui.SummaryPage
{
	/// <summary>
	/// This is a component that is contributed to the OE summary page option screen
	/// </summary>
	public class OESummaryPageStartupOptions : UserControl, ISummaryPageOptionsComponent, IPreference
	{
		#region Members

		/// <summary>
		/// Full preference key for the startup flag; it shares the P_PREFERENCE_KEY prefix that
		/// LoadPreferences reads.
		/// </summary>
		public static readonly string P_LAUNCH_ON_STARTUP = "oe.ui.summarypage.options.startup.checkbox.launch_on_startup";
		/// <summary>
		/// Text for checkbox to allow launching summary on startup
		/// </summary>
		private const string LAUNCH_ON_STARTUP_TEXT = "Launch Evolve Summary on startup";

		/// <summary>
		/// Needed for preferences
		/// </summary>
		private const string P_PREFERENCE_KEY = "oe.ui.summarypage.options.startup";

		/// <summary>
		/// For padding when calculating position of components
		/// </summary>
		private int _componentHeightPadding = 10;

		/// <summary>
		/// preferences 
		/// </summary>
		private Dictionary<string, object> _preferences = null;

		/// <summary>
		/// Checkbox for Launch on Startup
		/// </summary>
		private CheckBox _chkLaunchOnStartUp = null;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#endregion

		#region Constructor

		/// <summary>
		/// Default Costructor
		/// </summary>
		public OESummaryPageStartupOptions()
		{
			// The preferences are loaded before the checkbox is created, because
			// CreateLaunchOnStartupCheckbox reads them.
			LoadPreferences(P_PREFERENCE_KEY);
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Builds the checkbox and sets this control's height.
			CustomInitiializeComponent();
		}

		#endregion

		#region Overrides

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region ISummaryPageOptionsComponent Members

		public System.Windows.Forms.Control ComponentContainer
		{
			get
			{
				return this;
			}
		}

		public string ComponentName
		{
			get
			{
				return "Startup";
			}
		}

		#endregion

		#region Misc

		/// <summary>
		/// Custom component initializing
		/// </summary>
		private void CustomInitiializeComponent()
		{
			CreateLaunchOnStartupCheckbox();
		}

		/// <summary>
		/// Used to create the launch on startup
		/// </summary>
		private void CreateLaunchOnStartupCheckbox()
		{
			_chkLaunchOnStartUp = new CheckBox();
			// The flag defaults to false when it has not been stored.
			_chkLaunchOnStartUp.Checked = PreferenceController.GetBooleanValue(Preferences, P_LAUNCH_ON_STARTUP, false);
			_chkLaunchOnStartUp.Text = LAUNCH_ON_STARTUP_TEXT;
			// Bounds.X is read before the control is placed, so at this point it is 0.
			_chkLaunchOnStartUp.Location = new Point(this.Bounds.X, this._componentHeightPadding);
			_chkLaunchOnStartUp.AutoSize = true;
			this.Controls.Add(_chkLaunchOnStartUp);
			// Height = checkbox top (10) + checkbox height + bottom padding (10).
			this.Height = _chkLaunchOnStartUp.Bounds.Y + _chkLaunchOnStartUp.Height + _componentHeightPadding;
		}

		#endregion

		#region IPreference Members

		/// <summary>
		/// The instance argument is ignored; the value is written into the loaded dictionary and
		/// the whole dictionary is saved.
		/// </summary>
		public bool SavePreferences(string instance)
		{
			Preferences[P_LAUNCH_ON_STARTUP] = this._chkLaunchOnStartUp.Checked;
			PreferenceController.Instance.SavePreferences(Preferences);
			return true;
		}

		public bool LoadPreferences(string instance)
		{
			// The instance argument is ignored; the prefix is always P_PREFERENCE_KEY.
			this._preferences = PreferenceController.Instance.ReadPreferences(P_PREFERENCE_KEY);
			return true;
		}

		public Dictionary<string, object> Preferences
		{
			get
			{
				return this._preferences;
			}
			set
			{
				this._preferences = value;
			}
		}

		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();

			this.AutoScaleMode = AutoScaleMode.Font;
		}
		#endregion
	}
}
