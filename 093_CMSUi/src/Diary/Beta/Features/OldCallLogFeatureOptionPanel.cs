/*
 * Shows radio buttons for picking a call log view and passes the picked view to ViewChanged
 * subscribers and to the attached OldCallLogFeatureFormPanel. Each button's Tag holds its
 * CallLogViews value, which the shared handler casts back. Setting DefaultInfo to a client or case
 * descriptor locks the panel to that one view; null enables every button again. Preferences under
 * one key are loaded on load and saved when the panel is hidden or disposed.
 */
using System;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Ui.Forms;
using CMS.Business.Domain;

namespace CMS.Ui.Diary.Beta.Features {
	/// <summary>
	/// Summary description for OldCallLogFeatureOptionPanel.
	/// </summary>
	public partial class OldCallLogFeatureOptionPanel : OutlookBarOptionPanel, IDDCallLogOptionsView {

		/// <summary>
		/// Key passed to LoadPreferences and SavePreferences, here and in Dispose in the designer
		/// part.
		/// </summary>
		internal static string P_CALLLOG_OPTION_PANEL = "callLogOptionPanel";

		/// <summary>
		/// Initializes a new instance of the OldCallLogFeatureOptionPanel class.
		/// </summary>
		public OldCallLogFeatureOptionPanel() {
			// Required for Windows Form Designer support
			InitializeComponent();

			toolTip.SetToolTip(notTakenRadioButton, "This will result in all outstanding Call Logs for the selected user to be displayed");
			notTakenRadioButton.Tag = CallLogViews.NotTaken;
			// Checked is set before the handler is attached, so this starting choice raises no
			// ViewChanged.
			notTakenRadioButton.Checked = true;
			notTakenRadioButton.CheckedChanged += OnOptionClicked;

			toolTip.SetToolTip(takenRadioButton, "This will result in all taken Call Logs to be displayed for the current user.");
			takenRadioButton.Tag = CallLogViews.Taken;
			takenRadioButton.CheckedChanged += OnOptionClicked;

			toolTip.SetToolTip(allByDayRadioButton, "This will result in all Call Logs for the current selected date be displayed for the current user.");
			allByDayRadioButton.Tag = CallLogViews.AllByDay;
			allByDayRadioButton.CheckedChanged += OnOptionClicked;

			toolTip.SetToolTip(allByWeekRadioButton, "This will result in all Call Logs for the current selected week be displayed for the current user.");
			allByWeekRadioButton.Tag = CallLogViews.AllByWeek;
			allByWeekRadioButton.CheckedChanged += OnOptionClicked;

			toolTip.SetToolTip(allByMonthRadioButton, "This will result in all Call Logs for the current selected month be displayed for the current user.");
			allByMonthRadioButton.Tag = CallLogViews.AllByMonth;
			allByMonthRadioButton.CheckedChanged += OnOptionClicked;

			toolTip.SetToolTip(allByClientRadioButton, "This will result in all Call Logs for a specified Client to be displayed.");
			allByClientRadioButton.Tag = CallLogViews.AllByClient;
			// Client and Case listen to Click instead of CheckedChanged, so checking them in code
			// (as DefaultInfo does) never runs the handler. Clicking one that is already checked
			// raises the view again.
			allByClientRadioButton.Click += OnOptionClicked;

			toolTip.SetToolTip(allByCaseRadioButton, "This will result in all Call Logs for a specified Case to be displayed.");
			allByCaseRadioButton.Tag = CallLogViews.AllByCase;
			allByCaseRadioButton.Click += OnOptionClicked;

			AutoScroll = true;
		}

		#region IDDOptionsView Members

		/// <summary>
		/// Sets the DefaultInfo which is the descriptor to select using
		/// </summary>
		public override IDDInfoDescriptor DefaultInfo {
			set {
				base.DefaultInfo = value;

				// Starts from the form panel's current view, or NotTaken if there is none; a null
				// descriptor keeps that view unchanged.
				CallLogViews view = CallLogViews.NotTaken;
				if(FormPanel != null) {
					view = ((OldCallLogFeatureFormPanel)FormPanel).CurrentView;
				}

				if(value == null) {
					allByCaseRadioButton.Enabled = allByClientRadioButton.Enabled = true;
					allByMonthRadioButton.Enabled = allByWeekRadioButton.Enabled = allByDayRadioButton.Enabled = takenRadioButton.Enabled = notTakenRadioButton.Enabled = true;
				} else if(value is IClientInfoDescriptor) {
					// Only the client button stays usable. Checking it in code raises no Click,
					// and the button it unchecks is skipped by the handler, so no ViewChanged
					// fires; the form panel is set directly below instead.
					allByCaseRadioButton.Enabled = allByMonthRadioButton.Enabled = allByWeekRadioButton.Enabled = allByDayRadioButton.Enabled = takenRadioButton.Enabled = notTakenRadioButton.Enabled = false;
					allByClientRadioButton.Enabled = true;
					allByClientRadioButton.Checked = true;
					view = CallLogViews.AllByClient;
				} else if(value is ICaseInfoDescriptor) {
					allByClientRadioButton.Enabled = allByMonthRadioButton.Enabled = allByWeekRadioButton.Enabled = allByDayRadioButton.Enabled = takenRadioButton.Enabled = notTakenRadioButton.Enabled = false;
					allByCaseRadioButton.Enabled = true;
					allByCaseRadioButton.Checked = true;
					view = CallLogViews.AllByCase;
				}

				// Sends the chosen view back to the form panel even when it did not change.
				if(FormPanel != null) {
					((OldCallLogFeatureFormPanel)FormPanel).CurrentView = view;
				}
			}
		}

		#endregion

		#region IDDCallLogOptionsView Members
		/// <summary>
		/// Event to notify when the current view has changed
		/// </summary>
		[field: NonSerialized]
		public event Action<CallLogViews> ViewChanged;

		private void OnOptionClicked(object sender, System.EventArgs e) {
			RadioButton rb = sender as RadioButton;
			if(rb == null) {
				return;
			}

			// CheckedChanged fires for both the button losing the check and the one gaining it;
			// only the gaining one goes on, so each switch reports the view once.
			if(!rb.Checked) {
				return;
			}
			if(ViewChanged != null) {
				ViewChanged((CallLogViews)rb.Tag);
			}

			// Subscribers are told first; the form panel is updated only if one is attached.
			OldCallLogFeatureFormPanel calLogFormPanel = FormPanel as OldCallLogFeatureFormPanel;
			if(calLogFormPanel == null) {
				return;
			}

			calLogFormPanel.CurrentView = (CallLogViews)rb.Tag;
		}
		#endregion

		protected override void OnVisibleChanged(EventArgs e) {
			base.OnVisibleChanged(e);
			// Saves only when a window handle exists and the panel has just been hidden.
			if(IsHandleCreated && !Visible) {
				SavePreferences(P_CALLLOG_OPTION_PANEL);
			}
		}
		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);
			// A failure while loading preferences is logged and does not stop the load.
			try {
				// Load
				LoadPreferences(P_CALLLOG_OPTION_PANEL);
			} catch(Exception ex) {
				CMSLogger.Logger.Error(ex);
			}
		}

		public CallLogViews CurrentView {
			get {
				// Returns the first checked button in this order and throws when none is checked.
				if(notTakenRadioButton.Checked) {
					return CallLogViews.NotTaken;
				} else if(takenRadioButton.Checked) {
					return CallLogViews.Taken;
				} else if(allByCaseRadioButton.Checked) {
					return CallLogViews.AllByCase;
				} else if(allByClientRadioButton.Checked) {
					return CallLogViews.AllByClient;
				} else if(allByDayRadioButton.Checked) {
					return CallLogViews.AllByDay;
				} else if(allByMonthRadioButton.Checked) {
					return CallLogViews.AllByMonth;
				} else if(allByWeekRadioButton.Checked) {
					return CallLogViews.AllByWeek;
				} else {
					throw new Exception("No option selected");
				}
			}
		}
	}
}
