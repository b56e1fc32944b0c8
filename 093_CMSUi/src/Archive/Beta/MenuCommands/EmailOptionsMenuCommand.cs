/*
 * Builds an "Email" parent menu that groups six email variants: plain, PDF, PDF with an extra
 * flag, merged PDF, zip and with a cover page. Assigning the context state enables the parent only
 * for the NoOwner state with RETRIEVE supported. It then passes the same state to every child that
 * is an ExplorerDocumentMenuCommand, so each child sets its own Enabled. Clicking the parent
 * itself sends a plain email only when the "cms.email.menu.command.parent.enabled" setting is
 * true, and by default it does nothing.
 */
using System;
using System.Collections.Generic;
using CMS.Business.Security.Shared;
using CMS.Business.DataDriven;
using CMS.Ui.Doc;
using CMS.Ui.Doc.Email;
using CMS.Ui.Util;
using CMS.Config;
using CMS.Business.Util;
using CMS.Ui.Controller;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;

namespace CMS.Ui.Archive.Beta.MenuCommands
{
    /// <summary>
    /// Contains different email options.
    /// </summary>
    public class EmailOptionsMenuCommand : ExplorerDocumentMenuCommand
    {
        #region Constructors

        public EmailOptionsMenuCommand(List<InfoDocument> documents)
            : base(documents)
        {
            Text = "Email";
            ImageIndex = CMSImageList.Instance.Modify;
            // Seeds Enabled from the user's UPDATE permission; the state setter replaces it.
            Enabled = RoleController.Instance.HasPermission(DDMdlCache.Instance.GetModel("oe.doc").ModelName, new string[] { "UPDATE" }, Authentication.Instance.LoggedOnUser.ID);

            MenuCommands.Add(new EmailMenuCommand(documents));
            MenuCommands.Add(new EmailAsPdfMenuCommand(documents));
            // This is the same command type as the line above, built with the second argument set
            // to true, which gives a separate menu entry.
            MenuCommands.Add(new EmailAsPdfMenuCommand(documents, true));
            MenuCommands.Add(new EmailAsMergedPdfMenuCommand(documents));
            MenuCommands.Add(new EmailAsZipMenuCommand(documents));
            MenuCommands.Add(new EmailWithCoverpageMenuCommand(documents));
        }

        #endregion Constructors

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
                    // Unlike the sibling commands, every state other than NoOwner, Invalid
                    // included, disables the parent.
                    case ExplorerContextState.NoOwner:
                        List<string> unchecked_ = new List<string>(0);

                        Enabled = IsSupported(SecurityContextManager.SecurityAction.RETRIEVE, unchecked_);
                        break;

                    default:
                        Enabled = false;
                        break;
                }

                // Children are updated after the parent and receive the raw state, so a child can
                // be enabled while the parent is disabled.
                foreach (object menuItem in MenuCommands)
                {
                    ExplorerDocumentMenuCommand menuCommand = menuItem as ExplorerDocumentMenuCommand;
                    if (menuCommand != null)
                    {
                        menuCommand.ContextMenuCommandState = value;
                    }
                }
            }
        }

        #endregion Public methods

        #region Protected methods

        protected override void OnClick(EventArgs e)
        {
            if (CMSConfigurationSettings.GetConfigBoolean("cms.email.menu.command.parent.enabled", false))
            {
                base.OnClick(e);

                IDDInfoDescriptor info = UniqueInfoId != InfoBase.INVALID_ID ? documents[0].InfoDescriptor : null;
                string extraBody = string.Empty;
                string subject = EmailFormat.FormatSubject(info, ref extraBody);

                CMS.Ui.Controller.EmailController.Instance.EmailDocuments(info, DocumentInfos, subject, false, "", null);
            }
        }
        #endregion Protected methods
    }
}
