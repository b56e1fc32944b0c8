/*
 * Dashboard widget captioned "My Call Logs" that hosts a call log list control filling its
 * container. SetData passes the provider's list to that control. Configuration calls only defer to
 * the base widget. The designer code sets the bold caption font and the white container.
 */
using System.Collections.Generic;
using IxmeVex.Infrastructure.Client.Interface.Views;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CMS.Business.CallLog;

namespace IxmeVex.BusinessCore.Client.Dashboard
{
    public class CallLogsWidget : DashboardWidget
    {
        private CMSDashboardUiLibrary.CallLogDashboardWidgetControl callLogsWidget;
        private IContainer components;

        public CallLogsWidget()
        {
            InitializeComponent();
            this.Caption = "My Call Logs";
            // The control is created with a null constructor argument.
            this.callLogsWidget = new CMSDashboardUiLibrary.CallLogDashboardWidgetControl(null);
            this.callLogsWidget.Dock = DockStyle.Fill;
            this.callLogsWidget.DisplayBorders = false;
            this.containerControl.Controls.Add(this.callLogsWidget);
        }

        public override void SetData(object data)
        {
            // Data that is not a List<CallLogInfo> becomes null before it reaches LoadData.
            var callLogs = data as List<CallLogInfo>;
            this.callLogsWidget.LoadData(callLogs);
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
        /// Same caption font and white background setup as the other dashboard widgets, with layout
        /// suspended until the end.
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
