using CMS.Ui.Preference;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CMS.Ui.SummaryPage
{
	/// <summary>
	/// This is the tasks component that is contributed to the option UI
	/// </summary>
	public class OESummaryPageTasksOptions : UserControl, ISummaryPageOptionsComponent, IPreference
	{
		#region Members
		/// <summary>
		/// For Preferences
		/// </summary>
		public static readonly string P_MAX_TASKS = "oe.ui.summarypage.options.tasks.maximum_display_tasks";

		/// <summary>
		/// For Preferences
		/// </summary>
		private const string PREFERENCES_KEY = "oe.ui.summarypage.options.tasks";

		/// <summary>
		/// For padding when calculating position of components
		/// </summary>
		private const int _componentHeightPadding = 10;

		/// <summary>
		/// For padding when calculating position of components
		/// </summary>
		private const int _componentWidthPadding = 10;

		/// <summary>
		/// Preferences
		/// </summary>
		private Dictionary<string, object> _preferences = null;

		/// <summary>
		/// Spin box for the maximum number of tasks
		/// </summary>
		private NumericUpDown _maxTasksSpinBox = null;
		private Label _maxTasksLabel = null;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#endregion

		#region Constructor
		/// <summary>
		/// Default Constructor
		/// </summary>
		public OESummaryPageTasksOptions()
		{
			// Unlike the startup options, InitializeComponent runs first here.
			InitializeComponent();
			LoadPreferences(PREFERENCES_KEY);
			CustomInitialiseComponent();
		}
		#endregion

		#region Misc

		/// <summary>
		/// The label must be created first, because the spin box is positioned from its width.
		/// </summary>
		private void CustomInitialiseComponent()
		{
			CreateMaxTasksLabel();
			CreateMaxTasksSpinBox();

			// The height follows the label only: label top (10) + label height + padding (10).
			this.Height = _maxTasksLabel.Bounds.Y + _maxTasksLabel.Height + _componentHeightPadding;
		}
		private void CreateMaxTasksSpinBox()
		{
			_maxTasksSpinBox = new NumericUpDown();
			// The x offset is the label width plus 10; it uses the height padding, not
			// _componentWidthPadding.
			_maxTasksSpinBox.Location = new Point(_maxTasksLabel.Width + _componentHeightPadding, _componentHeightPadding);
			// Maximum is set before Value, so an in-range stored value is not rejected by the
			// default maximum.
			_maxTasksSpinBox.Maximum = TaskSummaryPageControl.MaximumTasks;

			// This read uses the full P_MAX_TASKS key as the prefix, not PREFERENCES_KEY.
			Dictionary<string, object> preferences = PreferenceController.Instance.ReadPreferences(P_MAX_TASKS);
			// A NumericUpDown throws if the value falls outside Minimum..Maximum, for example a
			// stored value above MaximumTasks.
			_maxTasksSpinBox.Value = PreferenceController.GetIntegerValue(preferences, P_MAX_TASKS, TaskSummaryPageControl.DefaultTasks);
			this.Controls.Add(_maxTasksSpinBox);
		}

		private void CreateMaxTasksLabel()
		{
			_maxTasksLabel = new Label();
			_maxTasksLabel.AutoSize = true;
			_maxTasksLabel.TextAlign = ContentAlignment.BottomLeft;
			_maxTasksLabel.Location = new Point(this.Bounds.X, _componentHeightPadding);
			_maxTasksLabel.Text = "Maximum Tasks to Display";
			this.Controls.Add(_maxTasksLabel);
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
				return "Tasks";
			}
		}
		#endregion

		#region IPreference Members

		public bool SavePreferences(string instance)
		{
			// Stores the spin box's decimal value under P_MAX_TASKS.
			Preferences[P_MAX_TASKS] = this._maxTasksSpinBox.Value;
			PreferenceController.Instance.SavePreferences(Preferences);
			return true;
		}

		public bool LoadPreferences(string instance)
		{
			// The instance argument is used as the key prefix.
			this._preferences = PreferenceController.Instance.ReadPreferences(instance);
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

		#region Misc
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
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
