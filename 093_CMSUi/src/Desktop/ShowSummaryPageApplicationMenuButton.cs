/*
 * A bar button item that opens the summary page through the OESummaryPageController singleton. Its
 * caption is fixed, and its description names the current domain.
 */
using CMS.Ui.SummaryPage;
using DevExpress.XtraBars;

namespace CMS.Ui.Desktop
{
	/// <summary>
	/// ShowSummaryPageApplicationMenuButton.
	/// </summary>
    public class ShowSummaryPageApplicationMenuButton : BarButtonItem
	{
        /// <summary>
        /// Constructor
        /// </summary>
		public ShowSummaryPageApplicationMenuButton()
		{
			this.Caption = "Show Summary Page...";
            // The domain is read once, when the button is built, and is not updated afterwards.
            this.Description = "Open the " + CMS.Business.Domain.DomainManager.Instance.Domain + " Summary Page.";
			this.ItemClick +=new ItemClickEventHandler(OnItemClick);
		}

        /// <summary>
        /// Item clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void OnItemClick(object sender, ItemClickEventArgs e)
		{
			OESummaryPageController.Instance.OpenOESummaryPage(false);
		}
	}
}
