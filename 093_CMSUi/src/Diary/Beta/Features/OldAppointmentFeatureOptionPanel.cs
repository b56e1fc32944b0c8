/*
 * Offers two groups of radio buttons, one for the view period and one for choosing all users or
 * the current user. Each newly checked choice is pushed into the form panel's CurrentView or
 * CurrentUser, which reloads the appointments. The checked state of every button is saved through
 * the preference controller when the panel is hidden or disposed, and read back when it loads.
 * Restoring a button fires the same CheckedChanged handler, so the saved choices reach the form
 * panel. Each button's Tag carries the enum value it stands for.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using CMS.Business.User;
using CMS.Business.Util;
using CMS.Diary.Ui;
using CMS.Ui.Forms;
using CMS.Ui.Preference;

namespace CMS.Ui.Diary.Beta.Features
{
    public class OldAppointmentFeatureOptionPanel : OutlookBarOptionPanel, IDiaryOptionsView
    {
        #region Designer generated code
        /// <summary>
        /// The instance name built into every preference key that this panel saves and reads.
        /// </summary>
        internal static string P_APPOINTMENT_OPTION_PANEL = "appointmentOptionPanel";

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ToolTip toolTip;
        /// <summary>
        /// A fill-docked container for both groups; datesPanel docks to the top and usersPanel
        /// fills the rest.
        /// </summary>
        private System.Windows.Forms.Panel suppressGrouColorPanel;
        /// <summary>
        /// The two groups sit in separate parent panels, which makes them independent sets of
        /// choices, because WinForms radio buttons exclude only siblings in the same container.
        /// </summary>
        private System.Windows.Forms.Panel usersPanel;
        private System.Windows.Forms.RadioButton currentUserRadioButton;
        private System.Windows.Forms.RadioButton allUserRadioButton;
        private System.Windows.Forms.Panel datesPanel;
        private System.Windows.Forms.RadioButton monthRadioButton;
        private System.Windows.Forms.RadioButton fullWeekRadioButton;
        private System.Windows.Forms.RadioButton workWeekRadioButton;
        private System.Windows.Forms.RadioButton dayRadioButton;

        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Preferences are saved before disposal, while the child radio buttons can still be
            // read.
            SavePreferences(P_APPOINTMENT_OPTION_PANEL);
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip = new System.Windows.Forms.ToolTip( this.components );
            this.suppressGrouColorPanel = new System.Windows.Forms.Panel();
            this.usersPanel = new System.Windows.Forms.Panel();
            this.currentUserRadioButton = new System.Windows.Forms.RadioButton();
            this.allUserRadioButton = new System.Windows.Forms.RadioButton();
            this.datesPanel = new System.Windows.Forms.Panel();
            this.monthRadioButton = new System.Windows.Forms.RadioButton();
            this.fullWeekRadioButton = new System.Windows.Forms.RadioButton();
            this.workWeekRadioButton = new System.Windows.Forms.RadioButton();
            this.dayRadioButton = new System.Windows.Forms.RadioButton();
            this.suppressGrouColorPanel.SuspendLayout();
            this.usersPanel.SuspendLayout();
            this.datesPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolTip
            // 
            this.toolTip.AutomaticDelay = 1000;
            // 
            // suppressGrouColorPanel
            // 
            this.suppressGrouColorPanel.Controls.Add(this.usersPanel);
            this.suppressGrouColorPanel.Controls.Add(this.datesPanel);
            this.suppressGrouColorPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.suppressGrouColorPanel.Location = new System.Drawing.Point(0, 0);
            this.suppressGrouColorPanel.Name = "suppressGrouColorPanel";
            this.suppressGrouColorPanel.Size = new System.Drawing.Size(120, 177);
            this.suppressGrouColorPanel.TabIndex = 0;
            // 
            // usersPanel
            // 
            this.usersPanel.Controls.Add(this.currentUserRadioButton);
            this.usersPanel.Controls.Add(this.allUserRadioButton);
            this.usersPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.usersPanel.Location = new System.Drawing.Point(0, 102);
            this.usersPanel.Name = "usersPanel";
            this.usersPanel.Size = new System.Drawing.Size(120, 75);
            this.usersPanel.TabIndex = 5;
            // 
            // currentUserRadioButton
            // 
            this.currentUserRadioButton.ForeColor = System.Drawing.SystemColors.InfoText;
            this.currentUserRadioButton.Location = new System.Drawing.Point(12, 33);
            this.currentUserRadioButton.Name = "currentUserRadioButton";
            this.currentUserRadioButton.Size = new System.Drawing.Size(94, 17);
            this.currentUserRadioButton.TabIndex = 1;
            this.currentUserRadioButton.Text = "Current User";
            this.currentUserRadioButton.UseVisualStyleBackColor = true;
            // 
            // allUserRadioButton
            // 
            this.allUserRadioButton.ForeColor = System.Drawing.SystemColors.InfoText;
            this.allUserRadioButton.Location = new System.Drawing.Point(12, 12);
            this.allUserRadioButton.Name = "allUserRadioButton";
            this.allUserRadioButton.Size = new System.Drawing.Size(94, 17);
            this.allUserRadioButton.TabIndex = 0;
            this.allUserRadioButton.Text = "All Users";
            this.allUserRadioButton.UseVisualStyleBackColor = true;
            // 
            // datesPanel
            // 
            this.datesPanel.Controls.Add(this.monthRadioButton);
            this.datesPanel.Controls.Add(this.fullWeekRadioButton);
            this.datesPanel.Controls.Add(this.workWeekRadioButton);
            this.datesPanel.Controls.Add(this.dayRadioButton);
            this.datesPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.datesPanel.Location = new System.Drawing.Point(0, 0);
            this.datesPanel.Name = "datesPanel";
            this.datesPanel.Size = new System.Drawing.Size(120, 102);
            this.datesPanel.TabIndex = 4;
            // 
            // monthRadioButton
            // 
            this.monthRadioButton.ForeColor = System.Drawing.SystemColors.InfoText;
            this.monthRadioButton.Location = new System.Drawing.Point(12, 75);
            this.monthRadioButton.Name = "monthRadioButton";
            this.monthRadioButton.Size = new System.Drawing.Size(94, 17);
            this.monthRadioButton.TabIndex = 3;
            this.monthRadioButton.TabStop = true;
            this.monthRadioButton.Text = "Month";
            this.monthRadioButton.UseVisualStyleBackColor = true;
            // 
            // fullWeekRadioButton
            // 
            this.fullWeekRadioButton.ForeColor = System.Drawing.SystemColors.InfoText;
            this.fullWeekRadioButton.Location = new System.Drawing.Point(12, 54);
            this.fullWeekRadioButton.Name = "fullWeekRadioButton";
            this.fullWeekRadioButton.Size = new System.Drawing.Size(94, 17);
            this.fullWeekRadioButton.TabIndex = 2;
            this.fullWeekRadioButton.TabStop = true;
            this.fullWeekRadioButton.Text = "Full Week";
            this.fullWeekRadioButton.UseVisualStyleBackColor = true;
            // 
            // workWeekRadioButton
            // 
            this.workWeekRadioButton.ForeColor = System.Drawing.SystemColors.InfoText;
            this.workWeekRadioButton.Location = new System.Drawing.Point(12, 33);
            this.workWeekRadioButton.Name = "workWeekRadioButton";
            this.workWeekRadioButton.Size = new System.Drawing.Size(94, 17);
            this.workWeekRadioButton.TabIndex = 1;
            this.workWeekRadioButton.TabStop = true;
            this.workWeekRadioButton.Text = "Work Week";
            this.workWeekRadioButton.UseVisualStyleBackColor = true;
            // 
            // dayRadioButton
            // 
            this.dayRadioButton.ForeColor = System.Drawing.SystemColors.InfoText;
            this.dayRadioButton.Location = new System.Drawing.Point(12, 12);
            this.dayRadioButton.Name = "dayRadioButton";
            this.dayRadioButton.Size = new System.Drawing.Size(94, 17);
            this.dayRadioButton.TabIndex = 0;
            this.dayRadioButton.TabStop = true;
            this.dayRadioButton.Text = "Day";
            this.dayRadioButton.UseVisualStyleBackColor = true;
            // 
            // AppointmentFeatureOptionPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.suppressGrouColorPanel);
            this.Name = "AppointmentFeatureOptionPanel";
            this.Size = new System.Drawing.Size(120, 177);
            this.suppressGrouColorPanel.ResumeLayout(false);
            this.usersPanel.ResumeLayout(false);
            this.datesPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        public OldAppointmentFeatureOptionPanel()
        {
            InitializeComponent();


            // Setup up Tool Tips by second
            toolTip.SetToolTip(dayRadioButton, "This will display all Appointments for the selected Day.");
            // OnOptionClicked reads this Tag, so every button's Tag must hold an AppointmentViews
            // or AppointmentUsers value.
            dayRadioButton.Tag = AppointmentViews.Day;
            // Checked is set before the handler is attached, so this default is not sent to the
            // form panel. It matches that panel's initial Day view.
            dayRadioButton.Checked = true;
            dayRadioButton.CheckedChanged += OnOptionClicked;
            
            toolTip.SetToolTip(workWeekRadioButton, "This will display all Appointments for the Working Week of the selected date.");
            workWeekRadioButton.Tag = AppointmentViews.WorkWeek;
            workWeekRadioButton.CheckedChanged += OnOptionClicked;
            
            toolTip.SetToolTip(fullWeekRadioButton, "This will display all Appointments for the Week of the selected date.");
            fullWeekRadioButton.Tag = AppointmentViews.WholeWeek;
            fullWeekRadioButton.CheckedChanged += OnOptionClicked;

            toolTip.SetToolTip(monthRadioButton, "This will display all Appointments for the Month of the selected date.");
            monthRadioButton.Tag = AppointmentViews.Month;
            monthRadioButton.CheckedChanged += OnOptionClicked;

            toolTip.SetToolTip(currentUserRadioButton, "This will display Appointments for the currently selected User only.");
            // Also checked before its handler is attached; it matches the form panel's initial
            // CurrentUser mode.
            currentUserRadioButton.Checked = true;
            currentUserRadioButton.Tag = AppointmentUsers.CurrentUser;
            currentUserRadioButton.CheckedChanged += OnOptionClicked;

            toolTip.SetToolTip(allUserRadioButton, "This will display Appointments for All users.");
            allUserRadioButton.Tag = AppointmentUsers.AllUsers;
            allUserRadioButton.CheckedChanged += OnOptionClicked;
        }

        #region Saving and loading preferences
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            // Hiding the panel saves its preferences, as disposal does.
            if (!Visible)
            {
                SavePreferences(P_APPOINTMENT_OPTION_PANEL);
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // load the preferences for this control in the featue base option panel tab
            try
            {
                // Setting Checked on restored buttons raises OnOptionClicked, which forwards the
                // saved view and user mode to the form panel.
                LoadPreferences(P_APPOINTMENT_OPTION_PANEL);
            }
            catch (Exception)
            {
                // Any failure while loading is ignored, and the constructor defaults stay in
                // effect.
                return;
            }
        }

        /// <summary>
        /// Handles CheckedChanged for all six buttons. FormPanel is cast to
        /// OldAppointmentFeatureFormPanel, so this panel must be paired with that form panel.
        /// </summary>
        private void OnOptionClicked(object sender, EventArgs e)
        {
            RadioButton radioButton = sender as RadioButton;
            if (radioButton == null)
            {
                return;
            }
            // we only want the checked event - if you use undocheck it would also apply the event which is not wanted
            if (!radioButton.Checked)
            {
                // Checking one button also raises CheckedChanged on the sibling that becomes
                // unchecked. That second event returns here, so only the new choice is applied.
                return;
            }

            if (radioButton.Tag is AppointmentViews)
            {
                ((OldAppointmentFeatureFormPanel)FormPanel).CurrentView = (AppointmentViews)radioButton.Tag;
            }
            else if (radioButton.Tag is AppointmentUsers)
            {
                ((OldAppointmentFeatureFormPanel)FormPanel).CurrentUser = (AppointmentUsers)radioButton.Tag;
            }
        }

        /// <summary>
        /// Builds a fresh case-insensitive dictionary with one key per radio button in both groups,
        /// storing each Checked state as text, and hands it to the preference controller. Any
        /// failure is logged as a warning, and true is returned either way.
        /// </summary>
        public override bool SavePreferences( string instance )
        {
            long ticksStart = DateTime.Now.Ticks;

            // override to save its preferences
            Preferences = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

            // save the value of every radio button in the users and dates panels
            try
            {
                foreach (Control control in this.usersPanel.Controls)
                {
                    if (control is RadioButton)
                    {
                        // Keys are the prefix plus instance, then radioButton, the control name
                        // and Checked, joined by dots. LoadPreferences depends on this shape.
                        Preferences.Add(P_OUTLOOK_BAR_OPTION_PANEL_TYPE + instance + ".radioButton." + (control as RadioButton).Name + ".Checked", (control as RadioButton).Checked.ToString());
                    }
                }
                foreach (Control control in this.datesPanel.Controls)
                {
                    if (control is RadioButton)
                    {
                        Preferences.Add(P_OUTLOOK_BAR_OPTION_PANEL_TYPE + instance + ".radioButton." + (control as RadioButton).Name + ".Checked", (control as RadioButton).Checked.ToString());
                    }
                }
                PreferenceController.Instance.SavePreferences(Preferences);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Warn("Failed to save Outlook Bar Option Panel preferences for " + instance, e);
            }

            long ticksEnd = DateTime.Now.Ticks;
            long ticksElapsed = ticksEnd - ticksStart;

            CMSLogger.Logger.Debug("Saved user preferences for " + instance + " in " + new TimeSpan(ticksElapsed).ToString());
            return true;
        }

        /// <summary>
        /// Reads every stored pair under the prefix plus instance. For keys containing
        /// .radioButton., it finds the named control in either group and sets that Boolean property
        /// from the stored text. Each pair is handled in its own try, so one bad entry is logged
        /// and skipped without stopping the rest.
        /// </summary>
        public override bool LoadPreferences( string instance )
        {
            long ticksStart = DateTime.Now.Ticks;

            //  Load the preferences
            Preferences = PreferenceController.Instance.ReadPreferences( P_OUTLOOK_BAR_OPTION_PANEL_TYPE + instance );

            foreach( KeyValuePair<String, object> pair in Preferences )
            {
                try
                {
                    string[] split = pair.Key.Split( '.' );
                    if( pair.Key.Contains( ".radioButton." ) )
                    {
                        // Index 5 is taken as the control name and index 6 as the property, which
                        // holds only when the prefix and instance together contain three dots. For
                        // example, p.q.r.appointmentOptionPanel.radioButton.dayRadioButton.Checked
                        // splits into seven parts with dayRadioButton at index 5. A name lookup
                        // that finds no child returns null, so the dates group is tried next.
                        Control control = usersPanel.Controls[split[5]];
                        if (control == null)
                        {
                            control = datesPanel.Controls[split[5]];
                        }
                        if ( control == null )
                        {
                            continue;
                        }
                        string property = split[6];
                        PropertyInfo controlProperty = control.GetType().GetProperty( property );

                        // Only Boolean properties are restored. An unknown property name leaves
                        // controlProperty null, and the resulting exception is caught below.
                        if( controlProperty.PropertyType.Name == "Boolean" )
                        {
                            control.GetType().GetProperty( property ).SetValue( control, bool.Parse( pair.Value.ToString() ), null );
                        }
                    }
                }
                catch( Exception e )
                {
                    CMSLogger.Logger.Warn( "Failed to load Outlook Bar Option Panel preferences for " + pair.Key, e );
                }
            }

            long ticksEnd = DateTime.Now.Ticks;
            long ticksElapsed = ticksEnd - ticksStart;

            CMSLogger.Logger.Debug( "Loaded user preferences for " + instance + " in " + new TimeSpan( ticksElapsed ).ToString() );
            return true;
        }

        #endregion


    }
}
