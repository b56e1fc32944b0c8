/*
 * A bar button item that opens the options form as a modal dialog centred over the desktop MDI
 * parent. Its caption is fixed, and its description names the current domain taken from
 * DomainManager.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraBars;
using CMS.Ui.Desktop;
using CMS.Ui.Options.Form;
using CMS.Ui.SummaryPage;

namespace CMS.Ui.Desktop
{
	/// <summary>
	/// OptionsApplicationMenuButton.
	/// </summary>
    public class OptionsApplicationMenuButton : BarButtonItem
	{
        /// <summary>
        /// Constructor
        /// </summary>
		public OptionsApplicationMenuButton()
		{
            this.Caption = "Options...";
            // The description is formatted once, in the constructor, so it names the domain that
            // was current when the button was created.
            this.Description = String.Format("Edit {0} settings", CMS.Business.Domain.DomainManager.Instance.Domain);
			this.ItemClick +=new ItemClickEventHandler(OnItemClick);
		}

        /// <summary>
        /// Item clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void OnItemClick(object sender, ItemClickEventArgs e)
		{
			CMSOptionsForm optionsForm = new CMSOptionsForm();
			optionsForm.StartPosition = FormStartPosition.CenterParent;
			optionsForm.ShowDialog(DesktopMdiParent.Instance.MdiParent);
		}
	}
}
