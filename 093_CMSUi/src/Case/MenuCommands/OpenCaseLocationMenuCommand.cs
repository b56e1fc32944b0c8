/*
 * A case menu entry that shows where a case sits: Execute switches the navigator to the list
 * search page and asks its search panel to reveal the case in the hierarchy, logging any error.
 */
using System;

using CMS.Ui.Desktop;
using CMS.Ui.Forms.Navigator;
using CMS.Business.DataDriven;
using CMS.Ui.Navigator;
using CMS.Business.Util;

namespace CMS.Ui.Case.MenuCommands
{
    /// <summary>
    /// </summary>
    public class OpenCaseLocationMenuCommand : CaseMenuCommand
    {
        /// <summary>
        /// </summary>
        /// <param name="caseDescriptor"></param>
        public OpenCaseLocationMenuCommand(ICaseInfoDescriptor caseDescriptor)
        {
            // Only the caption is set; no icon is assigned to this command.
            this.caseDescriptor = caseDescriptor;
            Text = "Open Location";
        }

        /// <summary>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void Execute(object sender, EventArgs e)
        {
            try
            {
                // The page is selected first, so the hierarchy view that follows lands on the
                // visible tab.
                NavigatorControl.Instance.SelectedTabPage = ListSearchNavigatorPage.Instance;
                ListSearchNavigatorPage.Instance.SearchPanel.ShowInHierarchy(caseDescriptor);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }
    }
}
