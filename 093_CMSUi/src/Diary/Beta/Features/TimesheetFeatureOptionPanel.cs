/*
 * Lets the user pick how timesheets are shown and passes the choice to the paired form panel. Each
 * radio button carries its TimesheetViews value in Tag, and one CheckedChanged handler reads the
 * tag and sets the form panel's CurrentView, or CurrentUser for a TimesheetUsers tag. A coloured
 * legend at the top labels confirmed and unconfirmed entries.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using CMS.Ui.Forms;

namespace CMS.Ui.Diary.Beta.Features
{
    public class TimesheetFeatureOptionPanel : OutlookBarOptionPanel, IDiaryOptionsView
    {
        #region Private Members

        private ToolTip toolTip;
        private IContainer components;
        private Panel fillPanel;
        private Label confirmedColor;
        private Label confirmedLabel;
        private Label unconfirmedColor;
        private Label unconfirmedLabel;
        private Panel datesPanel;
        private RadioButton editRadioButton;
        private Label label1;
        private GroupBox reviewGroup;
        private RadioButton monthRadioButton;
        private RadioButton fullWeekRadioButton;
        private RadioButton workWeekRadioButton;
        private Label label3;
        private Label label2;
        private RadioButton dayRadioButton;

        #endregion

        public TimesheetFeatureOptionPanel()
            : base()
        {
            InitializeComponent();

            toolTip.SetToolTip(editRadioButton, "This will display all Timesheets for the selected Day for Editing.");
            editRadioButton.Tag = TimesheetViews.Edit;
            // Checked before the handler is attached, so construction raises no view change; Edit
            // is also the form panel's starting view.
            editRadioButton.Checked = true;
            editRadioButton.CheckedChanged += OnOptionClicked;

            toolTip.SetToolTip(dayRadioButton, "This will display all confirmed Timesheets for the selected Day.");
            dayRadioButton.Tag = TimesheetViews.Day;
            dayRadioButton.CheckedChanged += OnOptionClicked;

            toolTip.SetToolTip(workWeekRadioButton, "This will display all confirmed Timesheets for the Working Week of the selected date.");
            workWeekRadioButton.Tag = TimesheetViews.WorkWeek;
            workWeekRadioButton.CheckedChanged += OnOptionClicked;

            toolTip.SetToolTip(fullWeekRadioButton, "This will display all confirmed Timesheets for the Week of the selected date.");
            fullWeekRadioButton.Tag = TimesheetViews.FullWeek;
            fullWeekRadioButton.CheckedChanged += OnOptionClicked;

            toolTip.SetToolTip(monthRadioButton, "This will display all confirmed Timesheets for the Month of the selected date.");
            monthRadioButton.Tag = TimesheetViews.Month;
            monthRadioButton.CheckedChanged += OnOptionClicked;
        }

        #region Private Methods

        /// <summary>
        /// FormPanel must be a TimesheetFeatureFormPanel or the cast throws. CheckedChanged fires
        /// for the button losing its check as well as the one gaining it, and the handler acts on
        /// the sender's tag either way.
        /// </summary>
        private void OnOptionClicked(
            object sender,
            EventArgs e)
        {
            Control source = sender as Control;
            if (source == null)
            {
                return;
            }

            // A sender whose Tag is neither enum type changes nothing.
            if (source.Tag is TimesheetViews)
            {
                ((TimesheetFeatureFormPanel)FormPanel).CurrentView = (TimesheetViews)source.Tag;
            }
            else if(source.Tag is TimesheetUsers)
            {
                ((TimesheetFeatureFormPanel)FormPanel).CurrentUser = (TimesheetUsers)source.Tag;
            }
        }

        /// <summary>
        /// The legend panel docks to the top, and the panel holding the radio buttons fills the
        /// rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.fillPanel = new System.Windows.Forms.Panel();
            this.confirmedColor = new System.Windows.Forms.Label();
            this.confirmedLabel = new System.Windows.Forms.Label();
            this.unconfirmedColor = new System.Windows.Forms.Label();
            this.unconfirmedLabel = new System.Windows.Forms.Label();
            this.datesPanel = new System.Windows.Forms.Panel();
            this.dayRadioButton = new System.Windows.Forms.RadioButton();
            this.workWeekRadioButton = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.reviewGroup = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.monthRadioButton = new System.Windows.Forms.RadioButton();
            this.fullWeekRadioButton = new System.Windows.Forms.RadioButton();
            this.editRadioButton = new System.Windows.Forms.RadioButton();
            this.fillPanel.SuspendLayout();
            this.datesPanel.SuspendLayout();
            this.reviewGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolTip
            // 
            this.toolTip.AutomaticDelay = 1000;
            // 
            // fillPanel
            // 
            this.fillPanel.BackColor = System.Drawing.SystemColors.ControlLight;
            this.fillPanel.Controls.Add(this.confirmedColor);
            this.fillPanel.Controls.Add(this.confirmedLabel);
            this.fillPanel.Controls.Add(this.unconfirmedColor);
            this.fillPanel.Controls.Add(this.unconfirmedLabel);
            this.fillPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.fillPanel.Location = new System.Drawing.Point(0, 0);
            this.fillPanel.Name = "fillPanel";
            this.fillPanel.Size = new System.Drawing.Size(132, 64);
            this.fillPanel.TabIndex = 31;
            // 
            // confirmedColor
            // 
            this.confirmedColor.BackColor = System.Drawing.Color.LightBlue;
            this.confirmedColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.confirmedColor.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.confirmedColor.Location = new System.Drawing.Point(96, 35);
            this.confirmedColor.Name = "confirmedColor";
            this.confirmedColor.Size = new System.Drawing.Size(30, 15);
            this.confirmedColor.TabIndex = 33;
            // 
            // confirmedLabel
            // 
            this.confirmedLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.confirmedLabel.ForeColor = System.Drawing.SystemColors.InfoText;
            this.confirmedLabel.Location = new System.Drawing.Point(12, 35);
            this.confirmedLabel.Name = "confirmedLabel";
            this.confirmedLabel.Size = new System.Drawing.Size(82, 17);
            this.confirmedLabel.TabIndex = 32;
            this.confirmedLabel.Text = "Confirmed";
            this.confirmedLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // unconfirmedColor
            // 
            this.unconfirmedColor.BackColor = System.Drawing.Color.LimeGreen;
            this.unconfirmedColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.unconfirmedColor.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.unconfirmedColor.ForeColor = System.Drawing.Color.LimeGreen;
            this.unconfirmedColor.Location = new System.Drawing.Point(96, 12);
            this.unconfirmedColor.Name = "unconfirmedColor";
            this.unconfirmedColor.Size = new System.Drawing.Size(30, 15);
            this.unconfirmedColor.TabIndex = 31;
            // 
            // unconfirmedLabel
            // 
            this.unconfirmedLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.unconfirmedLabel.ForeColor = System.Drawing.SystemColors.InfoText;
            this.unconfirmedLabel.Location = new System.Drawing.Point(12, 12);
            this.unconfirmedLabel.Name = "unconfirmedLabel";
            this.unconfirmedLabel.Size = new System.Drawing.Size(75, 17);
            this.unconfirmedLabel.TabIndex = 30;
            this.unconfirmedLabel.Text = "Unconfirmed";
            this.unconfirmedLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // datesPanel
            // 
            this.datesPanel.BackColor = System.Drawing.SystemColors.ControlLight;
            this.datesPanel.Controls.Add(this.dayRadioButton);
            this.datesPanel.Controls.Add(this.workWeekRadioButton);
            this.datesPanel.Controls.Add(this.label1);
            this.datesPanel.Controls.Add(this.reviewGroup);
            this.datesPanel.Controls.Add(this.monthRadioButton);
            this.datesPanel.Controls.Add(this.fullWeekRadioButton);
            this.datesPanel.Controls.Add(this.editRadioButton);
            this.datesPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.datesPanel.Location = new System.Drawing.Point(0, 64);
            this.datesPanel.Name = "datesPanel";
            this.datesPanel.Size = new System.Drawing.Size(132, 143);
            this.datesPanel.TabIndex = 38;
            // 
            // dayRadioButton
            // 
            this.dayRadioButton.ForeColor = System.Drawing.SystemColors.InfoText;
            this.dayRadioButton.Location = new System.Drawing.Point(15, 51);
            this.dayRadioButton.Name = "dayRadioButton";
            this.dayRadioButton.Size = new System.Drawing.Size(94, 18);
            this.dayRadioButton.TabIndex = 1;
            this.dayRadioButton.TabStop = true;
            this.dayRadioButton.Text = "Day";
            this.dayRadioButton.UseVisualStyleBackColor = true;
            // 
            // workWeekRadioButton
            // 
            this.workWeekRadioButton.ForeColor = System.Drawing.SystemColors.InfoText;
            this.workWeekRadioButton.Location = new System.Drawing.Point(15, 73);
            this.workWeekRadioButton.Name = "workWeekRadioButton";
            this.workWeekRadioButton.Size = new System.Drawing.Size(94, 17);
            this.workWeekRadioButton.TabIndex = 2;
            this.workWeekRadioButton.TabStop = true;
            this.workWeekRadioButton.Text = "Work Week";
            this.workWeekRadioButton.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 43);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(107, 11);
            this.label1.TabIndex = 41;
            // 
            // reviewGroup
            // 
            this.reviewGroup.Controls.Add(this.label3);
            this.reviewGroup.Controls.Add(this.label2);
            this.reviewGroup.Location = new System.Drawing.Point(3, 29);
            this.reviewGroup.Name = "reviewGroup";
            this.reviewGroup.Size = new System.Drawing.Size(97, 15);
            this.reviewGroup.TabIndex = 40;
            this.reviewGroup.TabStop = false;
            this.reviewGroup.Text = "Review Work";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(-4, -7);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(10, 23);
            this.label3.TabIndex = 43;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(87, -7);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(10, 23);
            this.label2.TabIndex = 42;
            // 
            // monthRadioButton
            // 
            this.monthRadioButton.ForeColor = System.Drawing.SystemColors.InfoText;
            this.monthRadioButton.Location = new System.Drawing.Point(15, 115);
            this.monthRadioButton.Name = "monthRadioButton";
            this.monthRadioButton.Size = new System.Drawing.Size(94, 17);
            this.monthRadioButton.TabIndex = 4;
            this.monthRadioButton.TabStop = true;
            this.monthRadioButton.Text = "Month";
            this.monthRadioButton.UseVisualStyleBackColor = true;
            // 
            // fullWeekRadioButton
            // 
            this.fullWeekRadioButton.ForeColor = System.Drawing.SystemColors.InfoText;
            this.fullWeekRadioButton.Location = new System.Drawing.Point(15, 94);
            this.fullWeekRadioButton.Name = "fullWeekRadioButton";
            this.fullWeekRadioButton.Size = new System.Drawing.Size(94, 17);
            this.fullWeekRadioButton.TabIndex = 3;
            this.fullWeekRadioButton.TabStop = true;
            this.fullWeekRadioButton.Text = "Full Week";
            this.fullWeekRadioButton.UseVisualStyleBackColor = true;
            // 
            // editRadioButton
            // 
            this.editRadioButton.ForeColor = System.Drawing.SystemColors.InfoText;
            this.editRadioButton.Location = new System.Drawing.Point(15, 6);
            this.editRadioButton.Name = "editRadioButton";
            this.editRadioButton.Size = new System.Drawing.Size(111, 17);
            this.editRadioButton.TabIndex = 0;
            this.editRadioButton.TabStop = true;
            this.editRadioButton.Text = "Edit Timesheets";
            this.editRadioButton.UseVisualStyleBackColor = true;
            // 
            // TimesheetFeatureOptionPanel
            // 
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.datesPanel);
            this.Controls.Add(this.fillPanel);
            this.Name = "TimesheetFeatureOptionPanel";
            this.Size = new System.Drawing.Size(132, 207);
            this.fillPanel.ResumeLayout(false);
            this.datesPanel.ResumeLayout(false);
            this.reviewGroup.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

    }
}
