/*
 * Context menu command bound at construction to one prescribed transaction grid. When clicked, it
 * runs the base click handling and then asks that grid to produce the IFT transactions XML report.
 */
using System;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraGrid.Columns;
using CMS.Business.Util;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid;
using CMS.Ui.MenuCommands;
using CMS.Ui.Util;

namespace IxmeVex.AML.Jalravel.Client
{
    internal class PrintIFTPrescribedTransactionsReport : CMSMenuCommand
    {
        private DataDrivenPrescribedTransactionView gridView;
        public PrintIFTPrescribedTransactionsReport(DataDrivenPrescribedTransactionView gridView)
        {
            this.gridView = gridView;
            this.Text = "Print IFT Prescribed Transactions";
        }

        protected override void OnClick(System.EventArgs e)
        {
            base.OnClick(e);
            gridView.PrintIFTXMLReport();
        }
    }
}
