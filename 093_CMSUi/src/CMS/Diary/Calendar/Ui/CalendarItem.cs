/*
 * Shows one diary calendar as a coloured row with an optional tick box, backed by a DevExpress
 * popup editor that holds the calendar as its edit value and opens a CalendarItemPopupControl for
 * colour, settings and delete. A click on the editor toggles Checked, which repaints the row
 * through SetColor and raises CalendarCheckedChanged. A colour pick stores the colour on the
 * calendar, saves it through the calendar management session, forces Checked on and raises
 * CalendarColorChanged. Settings and delete are passed on to CalendarUiController. The three popup
 * flags share state between the popup, close and click handlers, so that the click which closes
 * the popup does not also toggle the row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CMS.Ui.Forms;
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Business.Contact;
using CMS.Business.Client;
using CMS.Ui.Util;
using CMS.Ui.Client;
using CMS.Ui.Notification;
using DevExpress.XtraEditors.Controls;
using CMS.Ui.Calendar;
using CMS.Diary.Calendar.Shared;

namespace CMS.Diary.Calendar.Ui
{
	public class CalendarItem: UserControl
	{
		[field: NonSerialized]
		public event EventHandler CalendarCheckedChanged;
		[field: NonSerialized]
		public event EventHandler CalendarColorChanged;
		[field: NonSerialized]
		public event EventHandler CalendarTickChanged;

		#region Data

		/// <summary>
		/// Owned by this item: assigned as the editor's PopupControl and disposed explicitly in
		/// Dispose.
		/// </summary>
		private CalendarItemPopupControl _popupControl = null;
		/// <summary>
		/// Background shown while checked; stays white until set through Color or a colour pick.
		/// </summary>
		private System.Drawing.Color color = Color.White;
		/// <summary>
		/// Text colour while checked; an unchecked row always uses black text.
		/// </summary>
		private System.Drawing.Color font = Color.White;
		/// <summary>
		/// Backing value of Checked, which also drives checkEdit.Checked when it changes.
		/// </summary>
		private bool check = false;
		private bool tickBoxes = false;
		private bool popupShow = false;
		private bool popupJustClosed = false;
		private bool popupColorChanged = false;
		private CalendarUiController _calendarUiController = null;
		private System.ComponentModel.IContainer components = null;

		#endregion

		#region Constructor and Destructor

		public CalendarItem(
			IDiaryUserCalendar calendar)
		{
			// Must run first, because TickBoxes and Calendar below touch the child controls it
			// creates.
			InitializeComponent();
			DoubleBuffered = true;
			
			_calendarUiController = new CalendarUiController();

			TickBoxes = false;

			// The popup gets the calendar's Edit flag.
			_popupControl = new CalendarItemPopupControl(calendar.Edit);
			_popupControl.ColorChanged += new Action<object, Color>(OnColorChanged);
			_popupControl.SettingsClicked += new Action(OnSettingsClicked);
			_popupControl.DeleteClicked += new Action(OnDeleteClicked);

			// Stored as the editor's EditValue, which is also what the Calendar getter reads back.
			Calendar = calendar;

			popupContainerEdit.Properties.PopupControl = _popupControl;
			
			popupContainerEdit.Click += new EventHandler(popupContainerEdit_Click);
			popupContainerEdit.Popup += new EventHandler(popupContainerEdit_Popup);
			popupContainerEdit.Closed += new ClosedEventHandler(popupContainerEdit_Closed);
			checkEdit.CheckedChanged += new EventHandler(checkEdit_CheckedChanged);

			// Set the skin
			calendarPanel.LookAndFeel.SkinName = popupContainerEdit.LookAndFeel.SkinName = checkEdit.LookAndFeel.SkinName =LookAndFeel.SkinName;
			// Child controls copy this control's look-and-feel settings, so they follow whatever
			// skin the item itself uses.
			calendarPanel.LookAndFeel.UseDefaultLookAndFeel = popupContainerEdit.LookAndFeel.UseDefaultLookAndFeel = checkEdit.LookAndFeel.UseDefaultLookAndFeel = LookAndFeel.UseDefaultLookAndFeel;
			calendarPanel.LookAndFeel.UseWindowsXPTheme = popupContainerEdit.LookAndFeel.UseWindowsXPTheme = checkEdit.LookAndFeel.UseWindowsXPTheme = LookAndFeel.UseWindowsXPTheme;
		}

		#endregion
		
		#region Public Properties
		public IDiaryUserCalendar Calendar
		{
			// Returns null when the edit value is not an IDiaryUserCalendar.
			get { return popupContainerEdit.EditValue as IDiaryUserCalendar; }
			set { popupContainerEdit.EditValue = value; }
		}

		/// <summary>
		/// The setter only stores the value; the row is repainted with it the next time Checked
		/// changes.
		/// </summary>
		public Color Color
		{
			get { return color; }
			set { color = value; }
		}

		public bool TickBoxes
		{
			get { return tickBoxes; }
			set
			{
				tickBoxes = value;
				// Shows or hides the check box together with the 20-pixel panel that holds it.
				checkEdit.Visible = checkPanel.Visible = value;
			}
		}

		public bool Ticked
		{
			// Always false while tick boxes are hidden, whatever state checkEdit is in.
			get { return TickBoxes && checkEdit.Checked; }
			set
			{
				// Writes are ignored while tick boxes are hidden.
				if (!TickBoxes)
					return;

				checkEdit.Checked = value;
			}
		}
		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
		}
		public bool Checked
		{
			get { return check; }
			set
			{
				// Setting the current value is a no-op, so CalendarCheckedChanged fires only on a
				// real change.
				if (value == check)
					return;

				check = value;
				// This also raises checkEdit.CheckedChanged, so CalendarTickChanged can fire as
				// well when tick boxes are shown.
				checkEdit.Checked = value;
				FireCheckChanged();
			}
		}

		private void OnSettingsClicked()
		{
			// Opens the calendar dialog modally, with this item as its owner.
			_calendarUiController.UpdateCalendar(Calendar, this);
		}

		private void OnDeleteClicked()
		{
			CalendarUiController calendarUiEngine = new CalendarUiController();

			// The descriptor is built with the calendar's own UserId; the result of the delete is
			// not used here.
			calendarUiEngine.DeleteCalendar(Calendar.ToDescriptor(Calendar.UserId));
		}
        #endregion

        #region Private Methods
		void checkEdit_CheckedChanged(object sender, EventArgs e)
		{
			// Tick changes are reported only while the tick boxes are visible.
			if (TickBoxes && CalendarTickChanged != null)
				CalendarTickChanged(this, EventArgs.Empty);
		}

		void popupContainerEdit_Closed(object sender, ClosedEventArgs e)
		{
			popupShow = false;
			// A color pick while this popup was open sets popupColorChanged, so popupJustClosed
			// stays false and the next click goes on to toggle Checked.
			popupJustClosed = !popupColorChanged;
		}

		void popupContainerEdit_Popup(object sender, EventArgs e)
		{
			popupShow = true;
			// Reset on each opening, so that only a pick made during this popup counts when it
			// closes.
			popupColorChanged = false;
		}

		/// <summary>
		/// Example: the user clicks the editor to dismiss the open popup, and Closed sets
		/// popupJustClosed first; this click then only clears the flag. A later click with no popup
		/// showing toggles Checked.
		/// </summary>
		void popupContainerEdit_Click(object sender, EventArgs e)
		{
			if (popupJustClosed)
				popupJustClosed = false; // Prevents the closing then showing of popup window
			
			else if (!popupShow)
				Checked = !Checked;
		}

		private void FireCheckChanged()
		{
			// Checked uses the stored colours; unchecked always gives a white background with
			// black text.
			Color font = check ? this.font : Color.Black;
			Color color = check ? this.color : Color.White;
			SetColor(color, font);

			if (CalendarCheckedChanged != null)
				CalendarCheckedChanged(this, EventArgs.Empty);
		}

		void OnColorChanged(object sender, Color color)
		{
			// The field is set before Checked = true, so if the row was unchecked,
			// FireCheckChanged already paints the new colour.
			this.color = color;
			this.Calendar.Color = color.ToArgb();
			font = Color.White;
			Checked = true;
			popupJustClosed = false;
			popupColorChanged = true;

			// Repaints explicitly, because Checked does nothing when the row was already checked.
			SetColor(this.color, font);

			IDiaryCalendarMgmtSession calendarMgmtSession = SessionResolver.Resolve<IDiaryCalendarMgmtSession>("DiaryCalendarMgmtSession");
			Calendar.Color = color.ToArgb();
			// The calendar the session returns replaces the edit value, so later reads see the
			// saved object.
			Calendar = calendarMgmtSession.UpdateUserCalendar(Calendar);

			if (CalendarColorChanged != null)
				CalendarColorChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// Layout is suspended while colours change, and the finally block resumes it even if a
		/// setter throws.
		/// </summary>
		private void SetColor(Color color, Color font)
		{
			try
			{
				SuspendLayout();
				popupContainerEdit.SuspendLayout();

				colorFill.BackColor = checkEdit.BackColor = popupContainerEdit.BackColor = color;
				// The surrounding panels and the button glyph stay white whatever colour the
				// calendar has.
				checkPanel.BackColor = calendarPanel.BackColor = Color.White;
				popupContainerEdit.ForeColor = font;
				popupContainerEdit.Properties.Buttons[0].Appearance.ForeColor = Color.White;
			}
			finally
			{
				popupContainerEdit.ResumeLayout();
				ResumeLayout();
			}
		}
		#endregion

        #region IDisposable Members

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Disposed here because the popup control is not held in components; this is skipped
            // once the editor has been disposed.
            if (popupContainerEdit.Properties.PopupControl != null)
                if (!popupContainerEdit.IsDisposed)
                    popupContainerEdit.Properties.PopupControl.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// The check panel docks left at 20 pixels and the calendar panel fills the rest. colorFill
        /// sits behind the borderless editor at the same spot, and ShowDropDown.Never stops the
        /// popup from opening on its own.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            calendarPanel = new DevExpress.XtraEditors.PanelControl();
            popupContainerEdit = new DevExpress.XtraEditors.PopupContainerEdit();
            colorFill = new Panel();
            checkPanel = new Panel();
            checkEdit = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)calendarPanel).BeginInit();
            calendarPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)popupContainerEdit.Properties).BeginInit();
            checkPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)checkEdit.Properties).BeginInit();
            SuspendLayout();
            // 
            // calendarPanel
            // 
            calendarPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            calendarPanel.Controls.Add(popupContainerEdit);
            calendarPanel.Controls.Add(colorFill);
            calendarPanel.Dock = DockStyle.Fill;
            calendarPanel.Location = new Point(20, 0);
            calendarPanel.LookAndFeel.SkinName = LookAndFeel.SkinName;
            calendarPanel.LookAndFeel.UseDefaultLookAndFeel = LookAndFeel.UseDefaultLookAndFeel;
            calendarPanel.LookAndFeel.UseWindowsXPTheme = LookAndFeel.UseWindowsXPTheme;
            calendarPanel.Name = "calendarPanel";
            calendarPanel.Size = new Size(128, 21);
            calendarPanel.TabIndex = 1;
            // 
            // popupContainerEdit
            // 
            popupContainerEdit.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            popupContainerEdit.Location = new Point(0, 1);
            popupContainerEdit.Name = "popupContainerEdit";
            popupContainerEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            serializableAppearanceObject1.BackColor = Color.Transparent;
            serializableAppearanceObject1.BackColor2 = Color.White;
            serializableAppearanceObject1.BorderColor = Color.Transparent;
            serializableAppearanceObject1.ForeColor = Color.DimGray;
            serializableAppearanceObject1.Options.UseBackColor = true;
            serializableAppearanceObject1.Options.UseBorderColor = true;
            serializableAppearanceObject1.Options.UseForeColor = true;
            popupContainerEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, null, new DevExpress.Utils.KeyShortcut(Keys.None), serializableAppearanceObject1, "", null, null, true) });
            popupContainerEdit.Properties.LookAndFeel.SkinName = LookAndFeel.SkinName;
            popupContainerEdit.Properties.LookAndFeel.UseDefaultLookAndFeel = LookAndFeel.UseDefaultLookAndFeel;
            popupContainerEdit.Properties.LookAndFeel.UseWindowsXPTheme = LookAndFeel.UseWindowsXPTheme;
            popupContainerEdit.Properties.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.Never;
            popupContainerEdit.Size = new Size(124, 18);
            popupContainerEdit.TabIndex = 0;
            // 
            // colorFill
            // 
            colorFill.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            colorFill.Location = new Point(0, 1);
            colorFill.Name = "colorFill";
            colorFill.Size = new Size(124, 19);
            colorFill.TabIndex = 1;
            // 
            // checkPanel
            // 
            checkPanel.Controls.Add(checkEdit);
            checkPanel.Dock = DockStyle.Left;
            checkPanel.Location = new Point(0, 0);
            checkPanel.Name = "checkPanel";
            checkPanel.Size = new Size(20, 21);
            checkPanel.TabIndex = 2;
            // 
            // checkEdit
            // 
            checkEdit.Location = new Point(1, 1);
            checkEdit.Name = "checkEdit";
            checkEdit.Properties.Appearance.Font = new Font("Tahoma", 7.25F);
            checkEdit.Properties.Appearance.Options.UseFont = true;
            checkEdit.Properties.Caption = "";
            checkEdit.Size = new Size(19, 19);
            checkEdit.TabIndex = 0;
            // 
            // CalendarItem
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Menu;
            Controls.Add(calendarPanel);
            Controls.Add(checkPanel);
            Name = "CalendarItem";
            Size = new Size(148, 21);
            ((System.ComponentModel.ISupportInitialize)calendarPanel).EndInit();
            calendarPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)popupContainerEdit.Properties).EndInit();
            checkPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)checkEdit.Properties).EndInit();
            ResumeLayout(false);

        }

        private DevExpress.XtraEditors.PanelControl calendarPanel;
		private DevExpress.XtraEditors.PopupContainerEdit popupContainerEdit;
		private Panel checkPanel;
		private DevExpress.XtraEditors.CheckEdit checkEdit;
		private Panel colorFill;

		#endregion
	}
}
