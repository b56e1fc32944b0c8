using System;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraBars.Alerter;
using CMS.Business.Util;
using CMS.Config;

namespace CMS.Ui.Diary
{
	/// <summary>
	/// Provides common features around the Windows System Tray notifications
	/// </summary>
	public class TaskbarNotifyController
	{
		/// <summary>
		/// Created on first access. Everything except UseTaskbarPopups is static.
		/// </summary>
		public static TaskbarNotifyController Instance
		{
			get 
			{
				if (_instance == null)
				{
					_instance = new TaskbarNotifyController();
				}
				return _instance;
			}
		}

		/// <summary>
		/// How long the tool tip shows for
		/// </summary>
		public static string NOTIFY_WAIT_KEY = "cms.notify.taskbar.stay";
		/// <summary>
		/// Default delay
		/// </summary>
		public static int DEFAULT_NOTIFY_WAIT_TIME_MS = 1800000;


		/// <summary>
		/// Show or hide pop up notifications
		/// </summary>
		private bool _useTaskbarPopups = false;

		private bool _haveCachedTaskbarPopupsConfig = false;

		private TaskbarNotifyController() { }

		/// <summary>
		/// The setting is read once and defaults to true when absent. Later changes are not seen
		/// while the process runs.
		/// </summary>
		public bool UseTaskbarPopups
		{
			get
			{
				if (!_haveCachedTaskbarPopupsConfig)
				{
					_useTaskbarPopups = CMSConfigurationSettings.GetConfigBoolean("cms.notifiy.taskbar", true);
					_haveCachedTaskbarPopupsConfig = true;
				}
				return _useTaskbarPopups;
			}
		}

		/// <summary>
		/// Used to format the message text for the System Tray notication
		/// </summary>
		/// <param name="titleHeading1">The first bold line</param>
		/// <param name="titleHeading2">The second bold line</param>
		/// <param name="titleText">The title text</param>
		/// <returns>The formatted string used in the SystemTray</returns>
		public static string FormatTitleMessage(string titleHeading1, string titleHeading2, string titleText)
		{
			StringBuilder formattedTitleMessage = new StringBuilder();
			formattedTitleMessage.Append(titleHeading1);
			formattedTitleMessage.Append(Environment.NewLine);
			formattedTitleMessage.Append(titleHeading2);
			formattedTitleMessage.Append(Environment.NewLine);
			formattedTitleMessage.Append(Environment.NewLine);
			// Text over 60 characters is cut to 56 characters plus "...", 59 in all. A
			// 75-character subject shows only its first 56 characters, and one of exactly 60 is
			// kept whole. A null titleText throws.
			if(titleText.Length > 60)
			{
				titleText = titleText.Substring(0, 56);
				formattedTitleMessage.Append(titleText);
				formattedTitleMessage.Append("...");
			}
			else
			{
				formattedTitleMessage.Append(titleText);
			}
			return formattedTitleMessage.ToString();
		}

		/// <summary>
		/// Displays a popup in the system tray for the configured delay
		/// </summary>
		/// <param name="title">the popup box title</param>
		/// <param name="message">the descriptor in the middle of the pop up box</param>
		/// <param name="tag">the object to pass into your callback object when the popup is clicked</param>
		/// <param name="handler">the call back funtion to invoke when the popup is clicked</param>
		public static void DisplayMessage(string title, string message, object tag, Action<object[]> handler)
		{
			// The delay is read from configuration on every call. The default of 1800000 ms is 30
			// minutes.
			DisplayMessage(title, message, tag, handler, CMSConfigurationSettings.GetConfigInt(NOTIFY_WAIT_KEY, DEFAULT_NOTIFY_WAIT_TIME_MS));
		}
		/// <summary>
		/// Displays a popup in the system tray
		/// </summary>
		/// <param name="title">the popup box title</param>
		/// <param name="message">the descriptor in the middle of the pop up box</param>
		/// <param name="tag">the object to pass into your callback object when the popup is clicked</param>
		/// <param name="handler">the call back funtion to invoke when the popup is clicked</param>
		public static void DisplayMessage(string title, string message, object tag, Action<object[]> handler, int delay)
		{
			// The alert is built and shown on the MDI parent's UI thread, and Invoke blocks the
			// caller until this has run. Failures, including those from Invoke, are logged and not
			// rethrown.
			try
			{
				System.Action displayAction = ()=>
				{
					const AlertFormLocation formLocation = AlertFormLocation.BottomRight;
					AlertControl alert = new AlertControl();
					alert.FormLocation = formLocation;

					AlertControl MessagesAlert = new AlertControl();
					MessagesAlert.LookAndFeel.SkinName = CMS.Ui.Forms.LookAndFeel.SkinName;
					MessagesAlert.LookAndFeel.UseDefaultLookAndFeel = CMS.Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
					MessagesAlert.LookAndFeel.UseWindowsXPTheme = CMS.Ui.Forms.LookAndFeel.UseWindowsXPTheme;
					
					// TaskAlertInfo goes in the tag so OnAlertClick can recover the caller's tag
					// and handler.
					AlertInfo alertInfo = new AlertInfo(title, message, message, Images.CMSImageList.Instance.Icons.Images[Images.CMSImageList.Instance.InternalEmail], new TaskAlertInfo(tag, handler));

					// Each call makes its own AlertControl with its own click subscription and
					// delay.
					MessagesAlert.AlertClick += OnAlertClick;
					MessagesAlert.AutoFormDelay = delay;
					MessagesAlert.Show(Desktop.DesktopMdiParent.Instance.MdiParent, alertInfo);
				};
				Desktop.DesktopMdiParent.Instance.MdiParent.Invoke(displayAction);
			} catch (Exception e)
			{
				CMSLogger.Logger.Error(e);
			}
		}

		private static void OnAlertClick(object sender, AlertClickEventArgs e)
		{
			TaskAlertInfo taskAlertInfo = e.Info.Tag as TaskAlertInfo;

			// Alerts not created by DisplayMessage are ignored and stay open.
			if (taskAlertInfo == null)
				return;

			// Invoke spreads its array over the delegate's parameters. The outer array is
			// therefore the argument list, and the handler gets one object[] holding only the tag.
			Desktop.DesktopMdiParent.Instance.MdiParent.Invoke(taskAlertInfo.handler, new object[] { new object[] { taskAlertInfo.tag } });
			// The alert closes only after the handler has returned on the UI thread.
			e.AlertForm.Close();
		}

		private static void ThreadSafeShowMesage(string title, string message, object tag, Action<object[]> contentClickHandler)
		{
			try
			{
				CMS.Ui.TaskbarNotifier taskbarNotifier = new CMS.Ui.TaskbarNotifier();
				taskbarNotifier.TagObject = tag;
				taskbarNotifier.SetBackgroundBitmap(CMS.Ui.Forms.Properties.Resources.NotifierSkin, System.Drawing.Color.FromArgb(255, 0, 255));
				taskbarNotifier.SetCloseBitmap(CMS.Ui.Forms.Properties.Resources.NotifierClose, System.Drawing.Color.FromArgb(255, 0, 255), new System.Drawing.Point(170, 8));
				System.Drawing.Rectangle TitleRectangle = new System.Drawing.Rectangle(5, 15, taskbarNotifier.Width - 10, taskbarNotifier.Height - 35);
				taskbarNotifier.TitleRectangle = TitleRectangle;
				taskbarNotifier.ContentRectangle = new System.Drawing.Rectangle(5, taskbarNotifier.TitleRectangle.Height + 2, taskbarNotifier.BackgroundBitmap.Width - 15, 10);
				taskbarNotifier.ContentClick += contentClickHandler;

				int delay = CMSConfigurationSettings.GetConfigInt(NOTIFY_WAIT_KEY, DEFAULT_NOTIFY_WAIT_TIME_MS);

				taskbarNotifier.Show(title, message, 100, delay, 100);
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e);
			}
		}
		private delegate void ThreadSafeShow(string title, string message, object tag, Action<object[]> handler);

		private static TaskbarNotifyController _instance = null;

		/// <summary>
		/// Carries the caller's tag and click handler through AlertInfo's tag.
		/// </summary>
		private class TaskAlertInfo
		{
			public Action<object[]> handler = null;
			public object tag = null;

			public TaskAlertInfo(object tag, Action<object[]> handler)
			{
				this.handler = handler;
				this.tag = tag;
			}
		}
	}
}
