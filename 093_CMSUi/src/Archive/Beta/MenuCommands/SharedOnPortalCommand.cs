/*
 * Builds a "Web Portal" parent menu whose children are portal snap-ins that the SnapInManager
 * supplies for the selected documents. Each non-null snap-in receives the document infos and is
 * added as a child command, with its title as text and the user image. An error while adding one
 * snap-in is logged, and the loop moves on to the next. The parent is disabled for an Invalid
 * state and otherwise enabled when RETRIEVE is supported.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CMS.Business.Security.Shared;
using CMS.Business.Util;
using CMS.Business.DataDriven;
using CMS.Ui.Doc;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;

namespace CMS.Ui.Archive.Beta.MenuCommands
{
    public class SharedOnPortalCommand : ExplorerDocumentMenuCommand
    {

        protected IDataDrivenInfo _info;

        public SharedOnPortalCommand(List<InfoDocument> documents)
            : base(documents)
        {
            Text = "Web Portal";
            ImageIndex = CMSImageList.Instance.ConflictChecks;

            //load SnapIns
            foreach (CMS.Ui.SnapIn.GalteDorOnPortalDocumentSnapIn shareOnPortalDocumentSnapin in CMS.Ui.SnapIn.SnapInManager.Instance.ShareOnPortalSnapIns(documents.Select(d => d.Document).ToList()))
            {
                try
                {
                    if (shareOnPortalDocumentSnapin == null)
                        continue;
                    shareOnPortalDocumentSnapin.SetDocuments(DocumentInfos);
                    // Add returns the new child's index, which the next two lines use to set its
                    // text and image.
                    int index = MenuCommands.Add(shareOnPortalDocumentSnapin as CMSMenuCommand);
                    MenuCommands[index].Text = shareOnPortalDocumentSnapin.Title;
                    MenuCommands[index].ImageIndex = CMSImageList.Instance.User;
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error(ex);
                }
            }
        }

        #region Public methods

        /// <summary>
        /// Sets the context menu command state.
        /// </summary>
        /// <value>The context menu command state.</value>
        public override ExplorerContextState ContextMenuCommandState
        {
            set
            {
                switch (value)
                {
                    case ExplorerContextState.Invalid:
                        Enabled = false;
                        return;

                    default:
                        List<string> unchecked_ = new List<string>(0);

                        Enabled = IsSupported(SecurityContextManager.SecurityAction.RETRIEVE, unchecked_);
                        break;
                }
            }
        }

        #endregion Public methods

    }
}
