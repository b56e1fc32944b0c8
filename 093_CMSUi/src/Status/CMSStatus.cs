/*
 * Holds one WinForms status bar with a text panel, and adds an icon panel while time tracking is
 * on. The Text and TimeTracking properties change the bar, then raise StatusTextChanged or
 * TrackingChanged. Callers reach it through Instance, which is created on first use, and place
 * StatusBar on a form themselves. Text changes are ignored until the bar's window handle exists.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CMS.Ui.Images;
using CMS.Ui.Util;
using CMS.Business.Util;

using CMS.Config;

namespace CMS.Ui.Status
{
	public class CMSStatus
	{
		public const string READY = "Ready.";

		private StatusBar statusBar = null;
        private StatusBarPanel textPanel = null;

        private Icon trackingIcon = null;
		private bool tracking = false;

        #region Static Properties
        private static bool enabled = true;
        public static bool Enabled
        {
            get { return CMSStatus.enabled; }
            set { CMSStatus.enabled = value; }
        }
		#endregion

		#region Singleton design pattern to maintain a single instance
		private static CMSStatus instance = null;
		public static CMSStatus Instance
		{
			get
			{
				// The instance is created on first access and kept for every later call.
				if (instance == null)
				{
					instance = new CMSStatus();
				}
				return instance;
			}
		}

		/// <summary>
		/// Default constructor.
		/// </summary>
        public CMSStatus()
        {

            //Create status bar.
            statusBar = new StatusBar();
            statusBar.Dock = DockStyle.Bottom;
            statusBar.ShowPanels = true;

            // Status bar panel control for displaying the text on the status bar.
            textPanel = new StatusBarPanel();
            textPanel.BorderStyle = StatusBarPanelBorderStyle.Sunken;
            // Spring lets the text panel take all the width left over, so the tracking panel keeps
            // the width of its contents.
            textPanel.AutoSize = StatusBarPanelAutoSize.Spring;
            textPanel.Text = READY;
            statusBar.Panels.Add(textPanel);

            //Create tracking icons.
            trackingIcon = CMSImageList.Instance.GetIcon("Timesheet");
        }
		#endregion

		#region events for status changes
		[field: NonSerialized]
		public event EventHandler StatusTextChanged;
		[field: NonSerialized]
		public event EventHandler TrackingChanged;
		#endregion

		#region Public properties
        public StatusBar StatusBar
        {
            get { return statusBar; }
        }

        public string Text
        {
            get { return textPanel.Text; }
            set
            {
                try
                {
                    // The panel's Parent is the status bar. Until that bar has a handle, the
                    // update is dropped and no event is raised.
                    if (!textPanel.Parent.IsHandleCreated)
                        return;

                    string text = value;
                    // Null or empty text shows "Ready." instead.
                    if (string.IsNullOrEmpty(text))
                        text = READY;

                    // Invoke runs the assignment on the thread that owns the bar and waits for it,
                    // so the setter can be called from worker threads.
                    textPanel.Parent.Invoke(new MethodInvoker(() =>
                    {
                        textPanel.Text = text;
                    }));

                    // Subscribers are called on the caller's thread, after the panel already shows
                    // the new text.
                    if (StatusTextChanged != null)
                    {
                        StatusTextChanged(this, EventArgs.Empty);

                    }
                }
                catch (Exception ex)
                {
                    // Every failure is logged and swallowed, including a null Parent, so setting
                    // Text never throws.
                    CMSLogger.Logger.Error(ex);
                }
            }
        }

		public bool TimeTracking
		{
			get
			{
				return tracking;
			}
			set
			{
				// Setting the current value again changes no panel and raises no event.
				if (tracking == value)
					return;

				if (tracking && value == false)
				{
                    //Loop thru and remove icon from status bar.

                    foreach (StatusBarPanel p in statusBar.Panels)
					{
						// The icon is compared by reference with the cached trackingIcon, so this
						// finds only the panel created below. The loop stops at the first match.
						if (p.Icon == trackingIcon)
						{
							p.Dispose();
							break;
						}
					}
				}
				else if (tracking == false && value == true)
				{

                    //Create new panel
					StatusBarPanel sbp = new StatusBarPanel();

                    //Set icon
                    sbp.Icon = trackingIcon;
					sbp.AutoSize = StatusBarPanelAutoSize.Contents;
					
                    // Add to status bar.
                    statusBar.Panels.Add(sbp);
				}

				// The flag and the event are updated only after the panel has been added or
				// removed.
				tracking = value ;
				if (TrackingChanged != null)
				{
					TrackingChanged(this, EventArgs.Empty);
				}
			}
		}
		#endregion
    }
}
