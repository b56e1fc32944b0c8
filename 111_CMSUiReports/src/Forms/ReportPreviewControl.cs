/*
 * Hosts a DevExpress print preview for one XtraReport at a time. Assigning the Report property
 * detaches and disposes the previous report, then hooks the new report's printing system into the
 * print control. It also hides a set of toolbar commands, builds the document and fits it to the
 * page width. The layout code places the print control inside a flat panel with a print bar
 * manager whose main menu and customization are off, and copies the application's skin settings
 * onto each part.
 */
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraPrinting.Control;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;

using CMS.Business.Localisation;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Business.DataDriven;
using CMS.Ui.Forms;
using CMS.Business.Reports;
using CMS.Security.Ui.Forms;
using CMS.Ui.Util;
using CMS.Business.Exceptions;
using DevExpress.XtraPrinting.Preview;
using DevExpress.XtraBars;
using CMS.Business.Security;

namespace CMS.Ui.Reports.Forms
{
    /// <summary>
    /// Control for viewing reports
    /// </summary>
    public class ReportPreviewControl : XtraUserControl
    {
        #region Form Elements

        protected PrintControl printControl;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.PanelControl panelControl;
        protected PrintBarManager printBarManager;

        #endregion

        #region Data Members

        /// <summary>
        /// Owned by this control: it is disposed when another report or null replaces it, so
        /// callers must not reuse a report after assigning a different one.
        /// </summary>
        protected XtraReport report;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Constuctor
        /// </summary>
        public ReportPreviewControl()
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Set/Get the report to preview
        /// </summary>
        public XtraReport Report
        {
            get 
            { 
                return report; 
            }
            set
            {
                // Assigning the same instance again does nothing, so it is neither disposed nor
                // rebuilt.
                if (report != value)
                {
                    if (report != null)
                    {
                        // The print control is detached first so it is not left pointing at the
                        // printing system of the report being disposed.
                        printControl.PrintingSystem = null;
                        report.Dispose();
                    }

                    report = value;

                    // Setting null leaves the preview empty once the old report is disposed.
                    if (report == null)
                        return;

                    // Hide un-wanted commands 
                    printControl.PrintingSystem = report.PrintingSystem;

                    // BeginInit and EndInit bracket the nine visibility changes so they are
                    // applied together.
                    report.PrintingSystem.BeginInit();
                    report.PrintingSystem.SetCommandVisibility(PrintingSystemCommand.DocumentMap, CommandVisibility.None);
                    report.PrintingSystem.SetCommandVisibility(PrintingSystemCommand.Find, CommandVisibility.None);
                    report.PrintingSystem.SetCommandVisibility(PrintingSystemCommand.Scale, CommandVisibility.None);
                    report.PrintingSystem.SetCommandVisibility(PrintingSystemCommand.ViewWholePage, CommandVisibility.None);
                    report.PrintingSystem.SetCommandVisibility(PrintingSystemCommand.Watermark, CommandVisibility.None);
                    report.PrintingSystem.SetCommandVisibility(PrintingSystemCommand.PageSetup, CommandVisibility.None);
                    report.PrintingSystem.SetCommandVisibility(PrintingSystemCommand.MultiplePages, CommandVisibility.None);
                    report.PrintingSystem.SetCommandVisibility(PrintingSystemCommand.ZoomOut, CommandVisibility.None);
                    report.PrintingSystem.SetCommandVisibility(PrintingSystemCommand.ZoomIn, CommandVisibility.None);
                    report.PrintingSystem.EndInit();

                    // Update forces the pending repaint to happen now, before the document is
                    // generated.
                    Invalidate();
                    Update();

                    report.CreateDocument();

                    // Maximize
                    report.PrintingSystem.Document.AutoFitToPagesWidth = 1;
                }
            }
        }

        #endregion

        #region Event Handling

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();

            this.printControl = new DevExpress.XtraPrinting.Control.PrintControl();
            this.panelControl = new DevExpress.XtraEditors.PanelControl();

            ((System.ComponentModel.ISupportInitialize)(this.panelControl)).BeginInit();
            this.panelControl.SuspendLayout();
            this.SuspendLayout();

            this.printControl.BackColor = System.Drawing.Color.Empty;
            this.printControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.printControl.ForeColor = System.Drawing.Color.Empty;
            this.printControl.IsMetric = false;
            this.printControl.Location = new System.Drawing.Point(2, 2);
            this.printControl.Name = "printControl";
            this.printControl.PrintingSystem = null;
            this.printControl.Size = new System.Drawing.Size(696, 356);
            this.printControl.TabIndex = 1;
            this.printControl.TabStop = false;
            this.printControl.LookAndFeel.SkinName = CMS.Ui.Forms.LookAndFeel.SkinName;
            this.printControl.LookAndFeel.UseDefaultLookAndFeel = CMS.Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
            this.printControl.LookAndFeel.UseWindowsXPTheme = CMS.Ui.Forms.LookAndFeel.UseWindowsXPTheme;

            this.panelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            this.panelControl.Controls.Add(this.printControl);
            this.panelControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl.Location = new System.Drawing.Point(0, 36);
            this.panelControl.Name = "panelControl";
            this.panelControl.Size = new System.Drawing.Size(700, 360);
            this.panelControl.TabIndex = 4;

            DevExpress.XtraBars.BarAndDockingController barController = new DevExpress.XtraBars.BarAndDockingController();
            barController.LookAndFeel.SkinName = CMS.Ui.Forms.LookAndFeel.SkinName;
            barController.LookAndFeel.UseDefaultLookAndFeel = CMS.Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
            barController.LookAndFeel.UseWindowsXPTheme = CMS.Ui.Forms.LookAndFeel.UseWindowsXPTheme;

            this.printBarManager = new PrintBarManager();
            this.printBarManager.Controller = barController;
            this.printBarManager.Form = printControl;
            this.printBarManager.Initialize(printControl);
            this.printBarManager.MainMenu.Visible = false;
            this.printBarManager.AllowCustomization = false;

            this.Controls.Add(panelControl);
            this.Name = "ReportPreviewControl";
            this.Size = new System.Drawing.Size(700, 396);

            this.LookAndFeel.SkinName = CMS.Ui.Forms.LookAndFeel.SkinName;
            this.LookAndFeel.UseDefaultLookAndFeel = CMS.Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
            this.LookAndFeel.UseWindowsXPTheme = CMS.Ui.Forms.LookAndFeel.UseWindowsXPTheme;
            ((System.ComponentModel.ISupportInitialize)(this.panelControl)).EndInit();
            this.panelControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
