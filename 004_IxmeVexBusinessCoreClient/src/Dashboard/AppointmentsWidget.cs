/*
 * Dashboard widget captioned "My Appointments" that hosts an appointments list control filling its
 * container. The host passes data to SetData, which hands it to that control. GetConfig and
 * SetConfig only defer to the base widget. InitializeComponent sets the caption font and the white
 * container background.
 */
using System.Collections.Generic;
using IxmeVex.Infrastructure.Client.Interface.Views;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CMS.Diary.Calendar.Shared;

namespace IxmeVex.BusinessCore.Client.Dashboard
{
    public class AppointmentsWidget : DashboardWidget
    {
        /// <summary>
        /// Created in the constructor after InitializeComponent, because containerControl must
        /// already be set up before this control is added to it.
        /// </summary>
        private CMSDashboardUiLibrary.AppointmentsDashboardWidgetControl appointmentsWidget;
        private IContainer components;

        public AppointmentsWidget()
        {
            InitializeComponent();
            this.Caption = "My Appointments";
            this.appointmentsWidget = new CMSDashboardUiLibrary.AppointmentsDashboardWidgetControl();
            this.appointmentsWidget.Dock = DockStyle.Fill;
            this.appointmentsWidget.DisplayBorders = false;
            this.containerControl.Controls.Add(this.appointmentsWidget);
        }

        public override void SetData(object data)
        {
            // The "as" cast yields null when data is not a List<IDiaryAppointment>, and LoadData
            // then receives null.
            var appointments = data as List<IDiaryAppointment>;
            this.appointmentsWidget.LoadData(appointments);
        }

        public override string GetConfig()
        {
            return base.GetConfig();
        }

        public override void SetConfig(string config)
        {
            base.SetConfig(config);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the caption to bold Segoe UI 10pt and the container background to white. Layout is
        /// suspended during these changes and resumed at the end.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this.captionControl)).BeginInit();
            this.captionControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.containerControl)).BeginInit();
            this.SuspendLayout();
            // 
            // captionControl
            // 
            this.captionControl.AppearanceCaption.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.captionControl.AppearanceCaption.Options.UseFont = true;
            // 
            // containerControl
            // 
            this.containerControl.Appearance.BackColor = System.Drawing.Color.White;
            this.containerControl.Appearance.Options.UseBackColor = true;
            // 
            // TaskWidget
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "TaskWidget";
            ((System.ComponentModel.ISupportInitialize)(this.captionControl)).EndInit();
            this.captionControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.containerControl)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
