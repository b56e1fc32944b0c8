/*
 * Adds an "Email..." entry that hands the selected documents to the shared email controller as a
 * plain message. The entry is disabled for an Invalid context state and otherwise enabled when the
 * RETRIEVE action is supported. On click it builds a subject from the owning record, if there is
 * one, and passes it along with the documents.
 */
using System;
using System.Collections.Generic;
using CMS.Business.Security.Shared;
using CMS.Business.Doc;
using CMS.Business.DataDriven;
using CMS.Ui.Controller;
using CMS.Ui.Doc;
using CMS.Ui.Doc.Email;
using CMS.Ui.Images;
using CMS.Ui.Util;
using CMS.Ui.MenuCommands;
using CMS.Business.Util;

namespace CMS.Ui.Archive.Beta.MenuCommands
{
    /// <summary>
    /// Sends a document as a normal email.
    /// </summary>
    public class EmailMenuCommand : ExplorerDocumentMenuCommand
    {
        #region Constructors

        public EmailMenuCommand(List<InfoDocument> documents)
            : base(documents)
        {
            Text = "Email...";
            ImageIndex = CMSImageList.Instance.Email;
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

        #region Protected methods
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            // When the selection has one common owner id, the first document's descriptor stands
            // for that owner. Otherwise null is passed, so FormatSubject and EmailDocuments
            // receive no owner.
            IDDInfoDescriptor info = UniqueInfoId != InfoBase.INVALID_ID ? documents[0].InfoDescriptor : null;
            string extraBody = string.Empty;
            // FormatSubject takes extraBody by reference and may change it; only the returned
            // subject is sent on.
            string subject = EmailFormat.FormatSubject(info, ref extraBody);

            CMS.Ui.Controller.EmailController.Instance.EmailDocuments(info, DocumentInfos, subject, false, "", null);
        }
        #endregion Protected methods
    }
}
