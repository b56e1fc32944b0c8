/*
 * Context menu command for the prescribed transaction grid that opens the editor of the selected
 * record. It is enabled only when exactly one record is selected, and clicking it calls the grid's
 * ShowEditor.
 */
using CMS.Ui.MenuCommands;
using CMS.Ui.Util;

namespace IxmeVex.AML.Jalravel.Client
{
    internal class EditPrescribedTransaction : CMSMenuCommand
    {
        private DataDrivenPrescribedTransactionView gridView;
        public EditPrescribedTransaction(DataDrivenPrescribedTransactionView gridView)
        {
            this.gridView = gridView;
            this.Text = "Edit Transaction";
        }
        public override void OnPopupStart()
        {
            this.Enabled = true;
            // Zero or several selected records disable the command each time the menu opens.
            if (this.gridView.SelectedDataDrivenInfos.Count != 1)
            {
                this.Enabled = false;
            }
        }

        protected override void OnClick(System.EventArgs e)
        {
            base.OnClick(e);
            this.gridView.ShowEditor();
        }
    }
}
