/*
 * Dashboard widget captioned "General Reports". Its hosted control gets its content from a
 * GeneralReportsDashboardWidget created in the constructor, not from SetData. For this reason
 * SetData ignores whatever the host passes in. Configuration calls only defer to the base widget.
 */
using CMSDashboardUiLibrary;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using CMS.Business.Util;
using CMS.Dashboard.Ui;
using IxmeVex.Infrastructure.Client.Interface.Views;

namespace IxmeVex.BusinessCore.Client.Dashboard
{
    public class GeneralReportsWidget : DashboardWidget
    {
        private GeneralReportsDashboardWidgetControl taskWidget;
        private System.ComponentModel.IContainer components;

        public GeneralReportsWidget()
        {
            InitializeComponent();
            this.Caption = "General Reports";
            // The control's content comes from this object, so the widget needs no data provider.
            GeneralReportsDashboardWidget data = new GeneralReportsDashboardWidget();
            this.taskWidget = new GeneralReportsDashboardWidgetControl(data);
            this.taskWidget.Dock = DockStyle.Fill;
            this.containerControl.Controls.Add(taskWidget);
        }

        /// <summary>
        /// Intentionally empty, because the control's content was fixed in the constructor.
        /// </summary>
        public override void SetData(object data)
        {
            //No Data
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
        /// Applies the bold caption font and white container background shared with the other
        /// widgets.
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
