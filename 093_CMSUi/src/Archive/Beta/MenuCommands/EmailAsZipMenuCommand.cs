using System;
using System.Collections.Generic;


using CMS.Ui.Doc;
using CMS.Business.Doc;

using CMS.Ui.Controller;
using Local = CMS.Business.Localisation.Local;
using CMS.Ui.Images;

using ICSharpCode.SharpZipLib.Zip;

using CMS.Business.Util;


namespace CMS.Ui.Archive.Beta.MenuCommands
{
    /// <summary>
    /// Context-menu command that emails the selected documents packed as a zip.
    /// </summary>
    public class EmailAsZipMenuCommand : ExplorerDocumentMenuCommand
    {

        /// <summary>
        /// Create a instance of a <see cref="EmailAsZipMenuCommand"/>
        /// using the default behaviour.
        /// </summary>
        /// <param name="documents">A list of IDocumentInfo</param>
        public EmailAsZipMenuCommand(List<InfoDocument> documents)
            : base(documents)
        {
            this.Text = CMS.Business.Localisation.Local.Instance.GetText(200210);
            this.ImageIndex = CMS.Ui.Images.CMSImageList.Instance.Email;
        }

        /// <summary>
        /// Shows or Hides Menu Item depending on ContextState.
        /// </summary>
        public override ExplorerContextState ContextMenuCommandState
        {
            set
            {
                // Check for Invalid State
                if (value == ExplorerContextState.Invalid)
                {
                    this.Enabled = false;
                    return;
                }

                // Check Permission
                List<string> securityErrors = new List<string>(0);

                this.Enabled = IsSupported(CMS.Business.Security.Shared.SecurityContextManager.SecurityAction.RETRIEVE, securityErrors);
            }
        }


        /// <summary>
        /// Emails the selected Documents as a Zip.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            // At this point we should only have one document descriptor, so make sure we only use the first one.
            CMS.Business.DataDriven.IDDInfoDescriptor descriptor = (UniqueInfoId != CMS.Business.Util.InfoBase.INVALID_ID) ? this.documents[0].InfoDescriptor : null;

            string exchangeId = string.Empty;
            // The exchange id output is required by the signature but not used by this command.
            string subject = CMS.Ui.Doc.Email.EmailFormat.FormatSubject(descriptor, ref exchangeId);

            CMS.Ui.Controller.EmailController.Instance.EmailAsZip(descriptor, this.DocumentInfos, subject);
        }
        
    }
}
