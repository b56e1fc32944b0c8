/*
 * Shows a resizable window that splits calendars into two sections: those owned by the logged-on
 * user and all others. InitializeComponent builds the panels and group boxes.
 * CustomInitializeComponent then docks a CalendarListControl into each panel. The Calendars setter
 * sorts the supplied list by owner and hands each part to its control, so it needs both steps of
 * construction to have run. Preferences are loaded under the form's Name when it loads and saved
 * when it is disposed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CMS.Ui.Preference;
using CMS.Diary.Calendar.Shared;
using DevExpress.XtraEditors;

namespace CMS.Diary.Calendar.Ui
{
	/// <summary>
	/// Diary calendars form.
	/// </summary>
	public class AllCalendarsForm : CMSPreferenceForm
	{
		private Panel pnlMyCalendars;
		private Panel pnlOtherCalendars;
		private PreferenceGroupControl gbMyCalendars;
		private PreferenceGroupControl gbOtherCalendars;
		private Panel paddingPanel;
		private Panel bottomPanel;
		private Button closeButton;
		private Panel fillPanel;
		private CalendarListControl myCalendarsList = null;
		private CalendarListControl otherCalendarsList = null;
		private System.ComponentModel.IContainer components = null;
	
		/// <summary>
		/// Creates the form.
		/// </summary>
		public AllCalendarsForm()
			: base()
		{
			// call designer...
			InitializeComponent();
			// This must follow InitializeComponent, because it adds the list controls into panels
			// that the designer code creates.
			CustomInitializeComponent();
		}
		
		private void CustomInitializeComponent()
		{
			myCalendarsList = new CalendarListControl();
			myCalendarsList.Dock = DockStyle.Fill; 
			pnlMyCalendars.Controls.Add(myCalendarsList);
			pnlMyCalendars.AutoScroll = true;
			
			otherCalendarsList = new CalendarListControl();
			otherCalendarsList.Dock = DockStyle.Fill; 
			pnlOtherCalendars.Controls.Add(otherCalendarsList);
			pnlOtherCalendars.AutoScroll = true;
		}

		/// <summary>
		/// Load the preferences
		/// </summary>
		/// <param name="e">Arguments passed.</param>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
			
			// The title is prefixed with the current domain.
			Text = string.Format("{0} - Edit Calendars", CMS.Business.Domain.DomainManager.Instance.Domain);
			
			// to the preferences...
			this.LoadPreferences(this.Name);
		}
		
		/// <summary>
		/// Close event.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnCloseClick(object sender, EventArgs e)
		{
			// Calling Close here also closes the form when it is shown modeless, where the
			// button's Cancel DialogResult alone would not close it.
			this.Close();
		}

		
		/// <summary>
		/// Calendars
		/// </summary>
		public List<IDiaryUserCalendar> Calendars
		{
			set
			{
				List<IDiaryUserCalendar> mine = new List<IDiaryUserCalendar>();
				List<IDiaryUserCalendar> others = new List<IDiaryUserCalendar>();
				foreach(IDiaryUserCalendar cal in value)
				{
					// A calendar is "mine" only when its OwnerId equals the logged-on user's ID.
					// Passing a null list throws in the foreach.
					if(cal.OwnerId == CMS.Ui.Util.Authentication.Instance.LoggedOnUser.ID)
					{
						mine.Add(cal);
					}
					else
					{
						others.Add(cal);
					}
				}
				
				myCalendarsList.Calendars = mine;
				otherCalendarsList.Calendars = others;
			}
		}
		
		/// <summary>
		/// Dispose the form and store its preferences.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			// Preferences are saved after base disposal, whatever the value of disposing.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			
			// call the base...
			base.Dispose (disposing);
			
			// let the base store the preferences...
			SavePreferences(this.Name);
		}

		/// <summary>
		/// Docking follows the reverse of the add order. bottomPanel takes the bottom before
		/// fillPanel fills the rest. Likewise gbMyCalendars docks at the top above paddingPanel.
		/// </summary>
		private void InitializeComponent()
		{
			this.pnlMyCalendars = new Panel();
			this.pnlOtherCalendars = new Panel();
			this.gbMyCalendars = new PreferenceGroupControl();
			this.gbOtherCalendars = new PreferenceGroupControl();
			this.bottomPanel = new Panel();
			this.closeButton = new Button();
			this.paddingPanel = new Panel();
			this.fillPanel = new Panel();
			this.gbMyCalendars.SuspendLayout();
			this.gbOtherCalendars.SuspendLayout();
			this.bottomPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlMyCalendars
			// 
			this.pnlMyCalendars.Dock = DockStyle.Fill;
			this.pnlMyCalendars.Location = new Point(3, 16);
			this.pnlMyCalendars.Name = "pnlMyCalendars";
			this.pnlMyCalendars.Size = new Size(481, 149);
			this.pnlMyCalendars.TabIndex = 1;
			// 
			// pnlOtherCalendars
			// 
			this.pnlOtherCalendars.Dock = DockStyle.Fill;
			this.pnlOtherCalendars.Location = new Point(3, 16);
			this.pnlOtherCalendars.Name = "pnlOtherCalendars";
			this.pnlOtherCalendars.Size = new Size(481, 121);
			this.pnlOtherCalendars.TabIndex = 3;
			// 
			// gbMyCalendars
			// 
			this.gbMyCalendars.Controls.Add(this.pnlMyCalendars);
			this.gbMyCalendars.Dock = DockStyle.Top;
			this.gbMyCalendars.Location = new Point(0, 0);
			this.gbMyCalendars.Name = "gbMyCalendars";
			this.gbMyCalendars.Size = new Size(487, 168);
			this.gbMyCalendars.TabIndex = 4;
			this.gbMyCalendars.TabStop = false;
			this.gbMyCalendars.Text = "My Calendars";
			// 
			// gbOtherCalendars
			// 
			this.gbOtherCalendars.Controls.Add(this.pnlOtherCalendars);
			this.gbOtherCalendars.Dock = DockStyle.Fill;
			this.gbOtherCalendars.Location = new Point(0, 168);
			this.gbOtherCalendars.Name = "gbOtherCalendars";
			this.gbOtherCalendars.Size = new Size(487, 140);
			this.gbOtherCalendars.TabIndex = 5;
			this.gbOtherCalendars.TabStop = false;
			this.gbOtherCalendars.Text = "Other Calendars";
			// 
			// bottomPanel
			// 
			this.bottomPanel.Controls.Add(this.closeButton);
			this.bottomPanel.Dock = DockStyle.Bottom;
			this.bottomPanel.Location = new Point(0, 398);
			this.bottomPanel.Name = "bottomPanel";
			this.bottomPanel.Size = new Size(487, 37);
			this.bottomPanel.TabIndex = 0;
			// 
			// closeButton
			// 
			this.closeButton.DialogResult = DialogResult.Cancel;
			this.closeButton.Location = new Point(400, 2);
			this.closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new Size(75, 23);
			this.closeButton.TabIndex = 0;
			this.closeButton.Text = "Close";
			this.closeButton.UseVisualStyleBackColor = true;
			this.closeButton.Click += new EventHandler(this.OnCloseClick);
			// 
			// paddingPanel
			// 
			this.paddingPanel.Dock = DockStyle.Top;
			this.paddingPanel.Size = new Size(487, 3);
			// 
			// fillPanel
			// 
			this.fillPanel.Dock = DockStyle.Fill;
			this.fillPanel.Padding = new Padding(3);
			this.fillPanel.Controls.Add(this.gbOtherCalendars);
			this.fillPanel.Controls.Add(this.paddingPanel);
			this.fillPanel.Controls.Add(this.gbMyCalendars);
			this.fillPanel.Location = new Point(0, 0);
			this.fillPanel.Name = "fillPanel";
			this.fillPanel.Size = new Size(487, 398);
			this.fillPanel.TabIndex = 1;
			// 
			// AllCalendarsForm
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.closeButton;
			this.ClientSize = new Size(487, 435);
			this.Controls.Add(this.fillPanel);
			this.Controls.Add(this.bottomPanel);
			this.FormBorderStyle = FormBorderStyle.Sizable;
			this.Name = "AllCalendarsForm";
			this.Text = "AllCalendarsForm";
			this.gbMyCalendars.ResumeLayout(false);
			this.gbOtherCalendars.ResumeLayout(false);
			this.bottomPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
