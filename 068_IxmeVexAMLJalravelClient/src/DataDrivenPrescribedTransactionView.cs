#region namespaces
 // Standard
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Linq;

// Business
using CMS.Business.DataDriven;

// UI
using CMS.Ui.Controls;
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.Util;
using IxmeVex.AML.Jalravel.Interface;
using DevExpress.XtraBars;

#endregion namespaces

using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraGrid.Views.Base;
using CMS.Ui.DataDriven.MenuCommands;
using CMS.Ui.MenuCommands;
using AttributeNames = IxmeVex.AML.Jalravel.Interface.PrescribedTransactionRoles;

namespace IxmeVex.AML.Jalravel.Client
{
    public class DataDrivenPrescribedTransactionView : AAMLGridView
    {
        /// <summary>
        /// Also the value behind ModelName, through the modelName field.
        /// </summary>
        private const string GRID_NAME = "Prescribed Transaction";
        /// <summary>
        /// Rows last fetched from the session; replaced with a fresh list each time the grid is
        /// reloaded in SaveReport.
        /// </summary>
        private List<IDataDrivenInfo> items;
        
        public override string ModelName
        {
            get { return modelName; }
        }
        private string modelName = GRID_NAME;

        /// <summary>
        /// Exposed through RiskRibbonPage; inside this view it is only placed in the Risk category
        /// of the ribbon control built below.
        /// </summary>
        protected RibbonPage riskRibbonPage;

        // Ribbon Controller integration
        private RibbonControl ribbonControl;
        private RibbonPageCategory riskRibbonPageCategory;
        private BarButtonItem prescribedTransactionReportButton;
        private RibbonPageGroup riskPageGroup;


        


        public DataDrivenPrescribedTransactionView()
        {
            // Loads with PendingOnly set to false, the same criteria SaveReport uses to reload, so
            // the first load and each reload ask for the same set.
            items = AMLMgmtSession.FindPrescribedTransactions(new PrescribedTransactionCriteria() { PendingOnly = false });            
            AddDataDrivenInfos(items);
            // Single-row selection; RowStyle below also writes the view-wide focused-cell
            // background each time it styles a row.
            this.dataDrivenGridView.OptionsSelection.EnableAppearanceFocusedCell = true;
            this.dataDrivenGridView.OptionsSelection.MultiSelect = false;
            this.dataDrivenGridView.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(dataDrivenGridView_RowStyle);
            // Double-click opens the editor only when the permission data in Tag grants viewing.
            this.dataDrivenGridView.DoubleClick += new EventHandler(dataDrivenPrescribedTransactionView_DoubleClick);

            // All ribbon objects are created first because the control, category, page, group and
            // button are wired to one another in the blocks below.
            this.riskRibbonPageCategory = new DevExpress.XtraBars.Ribbon.RibbonPageCategory();
            this.riskRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonControl = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.prescribedTransactionReportButton = new DevExpress.XtraBars.BarButtonItem();
            this.riskPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();

            // 
            // ribbonControl
            // 
            this.ribbonControl.ApplicationButtonText = null;
            // The expand/collapse item takes Id 0 and the report button Id 4; MaxItemId is set to
            // 5, above both.
            this.ribbonControl.ExpandCollapseItem.Id = 0;
            this.ribbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl.ExpandCollapseItem,
            this.prescribedTransactionReportButton});
            this.ribbonControl.Location = new System.Drawing.Point(0, 0);
            this.ribbonControl.MaxItemId = 5;
            this.ribbonControl.Name = "ribbonControl";
            this.ribbonControl.PageCategories.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageCategory[] {
            this.riskRibbonPageCategory});
            // Application button and quick-access toolbar are hidden, so only the page headers and
            // the Risk page remain visible.
            this.ribbonControl.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonControl.ShowPageHeadersMode = ShowPageHeadersMode.Show;
            this.ribbonControl.ShowToolbarCustomizeItem = false;
            this.ribbonControl.Size = new System.Drawing.Size(945, 95);
            this.ribbonControl.Toolbar.ShowCustomizeItem = false;
            this.ribbonControl.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Hidden;

            // 
            // riskRibbonPageCategory
            // 
            this.riskRibbonPageCategory.Color = System.Drawing.Color.Empty;
            this.riskRibbonPageCategory.Name = "riskRibbonPageCategory";
            this.riskRibbonPageCategory.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.riskRibbonPage});
            // Category, page and group are all captioned Risk; the page sits in the category and
            // the button in the page's only group.
            this.riskRibbonPageCategory.Text = "Risk";

            // 
            // riskRibbonPage
            // 
            this.riskRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {this.riskPageGroup});
            this.riskRibbonPage.Name = "riskRibbonPage";
            this.riskRibbonPage.Text = "Risk";

            // 
            // prescribedTransactionReportButton
            // 
            this.prescribedTransactionReportButton.Caption = "Prescribed Transaction Report";
            this.prescribedTransactionReportButton.Id = 4;
            this.prescribedTransactionReportButton.ImageOptions.Image = Resources.note_error_16;
            this.prescribedTransactionReportButton.Name = "prescribedTransactionReportButton";
            this.prescribedTransactionReportButton.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.prescribedTransactionReportButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(prescribedTransactionReportButton_ItemClick);

            // 
            // riskPageGroup
            // 
            this.riskPageGroup.ItemLinks.Add(this.prescribedTransactionReportButton);
            this.riskPageGroup.Name = "riskPageGroup";
            this.riskPageGroup.Text = "Risk";

        }
        

        

        private void prescribedTransactionReportButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            System.Windows.Forms.MessageBox.Show("Report Printed");
        }

        /// <summary>
        /// Returns the same page instance built in the constructor on every call.
        /// </summary>
        public RibbonPage RiskRibbonPage
        {
            get
            {
                return this.riskRibbonPage;
            }
        }

        private void dataDrivenPrescribedTransactionView_DoubleClick(object sender, EventArgs e)
        {
            // Viewing permission is read from the permission data held in Tag.
            if (CanView())
            {
                this.ShowEditor();
            }
        }
        private void dataDrivenGridView_RowStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowStyleEventArgs e)
        {
            // Skips handles that do not refer to a row in this view.
            if (!dataDrivenGridView.IsValidRowHandle(e.RowHandle)) return;

            // Each row is a DataDrivenInfoGridRow wrapper whose fields are read by attribute name.
            CMS.Ui.DataDriven.Forms.DataDrivenGridView.DataDrivenInfoGridRow row = (CMS.Ui.DataDriven.Forms.DataDrivenGridView.DataDrivenInfoGridRow)dataDrivenGridView.GetRow(e.RowHandle);

            if (row == null)
                return;

            // Starts from the view's normal row colour; when ISCOMPLETE is false the row turns
            // MistyRose. Example: ISCOMPLETE true keeps the default, false gives MistyRose. The
            // cast expects the field to hold a bool.
            Color backColor = dataDrivenGridView.Appearance.Row.BackColor;
            if (!(bool)row.GetFieldValue(AttributeNames.ISCOMPLETE))
                backColor = System.Drawing.Color.MistyRose;

            e.Appearance.BackColor = backColor;
            // The focused-cell appearance is shared by all rows, so it takes the colour of
            // whichever row was styled last.
            this.dataDrivenGridView.Appearance.FocusedCell.BackColor = backColor;
        }



        #region Permission Handling

        /// <summary>
        /// Built once, on the first permitted paint, and then reused; later changes to Tag do not
        /// rebuild it.
        /// </summary>
        private ContextMenu contextMenu;

        /// <summary>
        /// Builds the right-click menu the first time the view paints with permission data in Tag,
        /// not in the constructor.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (HasPermission())
            {
                if (contextMenu == null)
                {
                    contextMenu = new ContextMenu();
                    if (CanReport())
                    {
                        // Two report commands, cash and IFT, each given this view.
                        contextMenu.MenuItems.Add(new WrapperMenuCommand(new PrintCashPrescribedTransactionsReport(this)));
                        contextMenu.MenuItems.Add(new WrapperMenuCommand(new PrintIFTPrescribedTransactionsReport(this)));
                    }
                    if (CanEdit())
                    {
                        // A separator goes in only when report items are already present, so the
                        // menu never starts with one.
                        if (contextMenu.MenuItems.Count > 0)
                            contextMenu.MenuItems.Add(new WrapperMenuCommand(new SeparatorMenuCommand()));
                        contextMenu.MenuItems.Add(new WrapperMenuCommand(new EditPrescribedTransaction(this)));
                    }

                    // Handed to the base grid as its right-click menu.
                    this.rightClickOptions = contextMenu;
                }
            }
        }

        /// <summary>
        /// The exact type match means a subclass of the permission type fails the check. The Can
        /// methods below cast Tag with as and read one flag each; they rely on this check having
        /// passed.
        /// </summary>
        internal bool HasPermission() { return this.Tag != null && this.Tag.GetType() == typeof(PrescribedTransactionsPermissionData); }
        internal bool CanView() { return (this.Tag as PrescribedTransactionsPermissionData).ViewPrescribedTransactions; }
        internal bool CanEdit() { return (this.Tag as PrescribedTransactionsPermissionData).EditPrescribedTransactions; }
        internal bool CanReport() { return (this.Tag as PrescribedTransactionsPermissionData).ReportPrescribedTransactions; }

        #endregion Permission Handling

        /// <summary>
        /// Asks the session for the cash-document report as an XML string and hands it to
        /// SaveReport.
        /// </summary>
        public void PrintCashXMLReport()
        {
            string report = AMLMgmtSession.PrintPTReportXML(new PrintXMLReportCriteria() { ReportType = report_type.cash_document });
            SaveReport(report);
        }

        /// <summary>
        /// Same path as PrintCashXMLReport, with the ifttt_document report type.
        /// </summary>
        public void PrintIFTXMLReport()
        {
            string report = AMLMgmtSession.PrintPTReportXML(new PrintXMLReportCriteria() { ReportType = report_type.ifttt_document });
            SaveReport(report);
        }

        /// <summary>
        /// An empty or whitespace report means there is nothing to export; otherwise the text is
        /// parsed, written to a file the user picks, and the grid is reloaded.
        /// </summary>
        private void SaveReport(string report)
        {
            if (string.IsNullOrWhiteSpace(report))
            {


                MessageBox.Show("There are no completed prescribed transactions to print in this category.");
            }
            else
            {
                // Parsed before the dialog opens, so malformed XML throws before any file is
                // chosen.
                XDocument xDoc = XDocument.Parse(report);

                SaveFileDialog sfd = new SaveFileDialog();
                // The dialog starts in the user's Personal folder and offers only *.xml files.
                sfd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                sfd.Filter = "XML Files (*.xml)|*.xml";
                sfd.FilterIndex = 1;
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    // Writes the parsed XDocument, not the raw string.
                    xDoc.Save(sfd.FileName);

                    // Clear comes before AddDataDrivenInfos so reloaded rows do not stack on the
                    // old ones; a cancelled dialog leaves the grid untouched.
                    this.Clear();
                    items = AMLMgmtSession.FindPrescribedTransactions(new PrescribedTransactionCriteria() { PendingOnly = false });
                    AddDataDrivenInfos(items);
                } 
            }
        }

        
    }
}
