/*
 * Lists calendars as rows, each made of a name label, an Edit button and a Delete button, placed
 * in columns under three header labels. Setting Calendars throws away every child control and
 * builds the rows again in a fixed order. DrawControls then positions the rows, using the header
 * labels as column anchors. Each row control carries its calendar in Tag, which the click handlers
 * read. A successful delete through CalendarUiController removes the calendar and reassigns the
 * list so that the rows are rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using CMS.Diary.Calendar.Shared;
using CMS.Diary.Calendar.Ui;
using CMS.Ui.Util;
using CMS.Business.Domain;
using CMS.Ui.Calendar;
using CMS.Business.Util;

namespace CMS.Diary.Calendar.Ui
{
	public class CalendarListControl : System.Windows.Forms.UserControl
	{
        #region Data

		/// <summary>
		/// Empty subclasses let DrawControls pick a column with a type test.
		/// </summary>
		private class EditButton : Button
		{
			public EditButton()
				: base()
			{
			}
		}	

		private class DeleteButton : Button
		{
			public DeleteButton()
				: base()
			{
			}
		}	

		/// <summary>
		/// Row controls in creation order, one label, one Edit and one Delete per calendar;
		/// DrawControls depends on this order.
		/// </summary>
		private List<Control> controls = new List<Control>();

		private Label _lblCalendar;
		private Label _lblEdit;
		private Label _lblDelete;

		/// <summary>
		/// Write-only: failures are logged and not rethrown, and the finally block always restores
		/// the cursor.
		/// </summary>
		public List<IDiaryUserCalendar> Calendars 
		{
			set {
				try {
					Cursor.Current = Cursors.WaitCursor;

					// The list reference is kept rather than copied, so OnDeleteClick's Remove
					// changes the caller's list too.
					calendars = value;
					controls = new List<Control>();

					Controls.Clear();

					foreach (IDiaryUserCalendar calendar in calendars) {
						CreateTextControl(calendar);

						CreateEditButton(calendar);

						CreateDeleteButton(calendar);
					}

					DrawControls();
				} 
				catch (Exception errException) {
					CMSLogger.Logger.Error(errException);
				}
				finally {	
					Cursor.Current = Cursors.Default;
				}
			}
		}

		private List<IDiaryUserCalendar> calendars = new List<IDiaryUserCalendar>();
		private System.ComponentModel.IContainer components = null;

		#endregion
	
		#region Constructor and Destructor

		public CalendarListControl()
			: base()
		{	
			InitializeComponent();

			// Lets the user scroll to rows that fall below the control's height.
			AutoScroll = true;
		}

        #endregion

		#region Private Methods

		private Label CreateTextControl(IDiaryUserCalendar calendar)
		{
			Label label = new Label();
			// Tag is how both click handlers find the row's calendar.
			label.Tag = calendar;
			label.Text = calendar.Name;
			label.TextAlign = ContentAlignment.MiddleLeft;

			Controls.Add(label);
			controls.Add(label);

			return label;
		}

		private Button CreateEditButton(IDiaryUserCalendar calendar)
		{
			Button button = new EditButton();
			button.Tag = calendar;
			button.Text = "Edit";
			button.Click += new EventHandler(OnEditButtonClick);

			Controls.Add(button);
			controls.Add(button);

			return button;
		}

		private Button CreateDeleteButton(IDiaryUserCalendar calendar)
		{
			Button button = new DeleteButton();
			button.Tag = calendar;
			button.Text = "Delete";
			button.Click += new EventHandler(OnDeleteClick);
			// Delete is enabled only for calendars the user may edit.
			button.Enabled = calendar.Edit;

			Controls.Add(button);
			controls.Add(button);

			return button;
		}

		void OnDeleteClick(object sender, EventArgs e)
		{
			// Unlike CalendarItem, the delete below uses the logged-on user's ID for the
			// descriptor.
			IDiaryUserCalendar calendar = (sender as Control).Tag as IDiaryUserCalendar;

			if (calendar == null)
				return;

			CalendarUiController calendarUiEngine = new CalendarUiController();

			// The row goes only when the calendar was deleted, not when the user answers No or
			// the default-calendar guard blocks the delete.
			if (!calendarUiEngine.DeleteCalendar(
				calendar.ToDescriptor(
					Authentication.Instance.LoggedOnUser.ID)))
				return;

			calendars.Remove(calendar);
			// Reassigning runs the setter, which rebuilds and lays out all the rows.
			Calendars = calendars;

		}

		void OnEditButtonClick(object sender, EventArgs e)
		{
			Control control = sender as Control;

			if (control == null)
				return;

			IDiaryUserCalendar diaryUserCalendar = control.Tag as IDiaryUserCalendar;

			if (diaryUserCalendar == null)
				return;

			{				
				CalendarUiController calendarUiEngine = new CalendarUiController();

				// The list is not rebuilt afterwards, so changes show only when Calendars is set
				// again.
				calendarUiEngine.UpdateCalendar(diaryUserCalendar, this);
			}		
		}

		/// <summary>
		/// Example: the header y is 0, its height 13 and offY 2, so the first row sits at y 15.
		/// With the default 23-pixel button, the second row sits at 15 + 23 + 2 = 40. Each label
		/// takes yEdit before its Edit button moves it on, which keeps the label level with its
		/// buttons.
		/// </summary>
		private void DrawControls()
		{
			ToolTip toolTip = new ToolTip();

			int offY = 2;
			
			int x = _lblCalendar.Location.X; 
			int yCalendar = _lblCalendar.Location.Y; 
			int xEdit = _lblEdit.Location.X; 
			int yEdit = _lblEdit.Location.Y + _lblEdit.Height + offY; 
			int xDelete = _lblDelete.Location.X; 
			int yDelete = _lblDelete.Location.Y + _lblDelete.Height + offY; 

			foreach (Control control in controls) {
				IDiaryUserCalendar calendar = control.Tag as IDiaryUserCalendar;

				if (control is Label) {
					control.Location = new Point(x, yEdit);

					yCalendar += control.Height + offY;	
				}
				else if (control is EditButton) {
					control.Location = new Point(xEdit, yEdit);

					yEdit += control.Height + offY;

					toolTip.SetToolTip(control, "Edit calendar " + calendar.Name);
				}
				else if (control is DeleteButton) {
					control.Location = new Point(xDelete, yDelete);

					yDelete += control.Height + offY;

					toolTip.SetToolTip(control, "Delete calendar " + calendar.Name);
				}

				
			}
		}

        #endregion

        #region IDisposable Members

        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// The headers fix the column x positions at 3, 141 and 219, which DrawControls reuses for
        /// every row.
        /// </summary>
        private void InitializeComponent()
        {
			this._lblCalendar = new System.Windows.Forms.Label();
			this._lblEdit = new System.Windows.Forms.Label();
			this._lblDelete = new System.Windows.Forms.Label();
			this.SuspendLayout();

			this._lblCalendar.AutoSize = true;
			this._lblCalendar.Location = new System.Drawing.Point(3, 0);
			this._lblCalendar.Name = "_lblCalendar";
			this._lblCalendar.Size = new System.Drawing.Size(49, 13);
			this._lblCalendar.TabIndex = 0;
			this._lblCalendar.Text = "Calendar";
			this._lblEdit.AutoSize = false;
			this._lblEdit.Location = new System.Drawing.Point(141, 0);
			this._lblEdit.Name = "_lblEdit";
			this._lblEdit.Size = new System.Drawing.Size(75, 13);
			this._lblEdit.TabIndex = 1;
			this._lblEdit.Text = "Edit";
			this._lblDelete.AutoSize = false;
			this._lblDelete.Location = new System.Drawing.Point(219, 0);
			this._lblDelete.Name = "_lblDelete";
			this._lblDelete.Size = new System.Drawing.Size(75, 13);
			this._lblDelete.TabIndex = 2;
			this._lblDelete.Text = "Delete";
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._lblDelete);
			this.Controls.Add(this._lblEdit);
			this.Controls.Add(this._lblCalendar);
			this.Name = "CalendarListControl";
			this.Size = new System.Drawing.Size(344, 16);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

	}
}
