/*
 * A case context-menu entry that opens the case's activity history: the constructor sets a
 * localised caption and the history icon and stores the case, and Execute passes that stored case
 * to the activity explorer controller.
 */
using System;

using CMS.Business.Localisation;
using CMS.Business.DataDriven;
using CMS.Ui.Forms;
using CMS.Business.DataDriven.Case;
using CMS.Ui.Images;
using CMS.Business.Util;

namespace CMS.Ui.Case.MenuCommands
{
    /// <summary>
    /// </summary>
    public class CaseHistoryMenuCommand : CaseMenuCommand
    {
        /// <summary>
        /// </summary>
        /// <param name="caseDes"></param>
        public CaseHistoryMenuCommand(ICaseInfoDescriptor caseDes)
        {
            IDataDrivenCaseModel model = DDMdlCache.Instance.GetModel(caseDes.ModelId) as IDataDrivenCaseModel;
            // A missing model is only logged; construction still finishes and the command is built
            // as usual.
            if (model == null)
            {
                CMSLogger.Logger.Error("Failed to lookup model id-" + caseDes.ModelId);
            }

            Text = Local.Instance.GetText(LocalTextValue.CaseHistory);
            CaseDescriptor = caseDes;
            ImageIndex = CMSImageList.Instance.ShowHistory;
        }

        /// <summary>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void Execute(object sender, EventArgs e)
        {
            // No exception handling is done here, so any error from the controller propagates to
            // whoever invoked the command.
            ActivityExplorerActionController.Instance.Run(CaseDescriptor);
        }
    }
}
