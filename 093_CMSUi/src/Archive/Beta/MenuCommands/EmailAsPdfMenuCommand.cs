using System;
using System.Collections.Generic;


using CMS.Ui.Doc;
using CMS.Business.Doc;

using CMS.Ui.Controller;
using Local = CMS.Business.Localisation.Local;



namespace CMS.Ui.Archive.Beta.MenuCommands
{
    /// <summary>
    /// Context-menu command that emails the selected documents as PDF, optionally as a secure
    /// (encrypted) PDF when built through the two-argument constructor.
    /// </summary>
    public class EmailAsPdfMenuCommand : ExplorerDocumentMenuCommand
    {
        private bool encrypt = false;

        /// <summary>
        /// Create a instance of a <see cref="EmailAsPdfMenuCommand"/>
        /// using the default behaviour (allow a user to edit the attributes of the email).
        /// </summary>
        /// <param name="documents">A list of IDocumentInfo</param>
        public EmailAsPdfMenuCommand(List<InfoDocument> documents)
            : base(documents)
        {
            this.Text = CMS.Business.Localisation.Local.Instance.GetText(200208);
            this.ImageIndex = CMS.Ui.Images.CMSImageList.Instance.Email;
            this.Visible = CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.email.as.pdf.enabled", true);
        }
      
        /// <summary>
        /// Create a instance of a <see cref="EmailAsPdfMenuCommand"/>
        /// using the default behaviour (allow a user to edit the attributes of the email) but
        /// also having the option of encrypting the PDF document in order to both reduce its size
        /// slightly and purposely tie it to the CMS system.
        /// </summary>
        /// <param name="documents"></param>
        /// <param name="encrypt">Specifies if document should be encrypted or not</param>
        public EmailAsPdfMenuCommand(List<InfoDocument> documents, bool encrypt)
            : this(documents)
        {
            // The secure variant swaps the caption and uses its own config switch, overriding the
            // visibility set by the plain constructor it chains to.
            if (encrypt)
            {
                this.Text = CMS.Business.Localisation.Local.Instance.GetText(200209);
                this.Visible = CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.email.as.secure.pdf.enabled", true);
            }
            // Stored last so OnClick passes the flag to the controller; the plain constructor
            // leaves it false.
            this.encrypt = encrypt;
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

                // Only read permission is required; security error messages are collected but not
                // shown here.
                this.Enabled = IsSupported(CMS.Business.Security.Shared.SecurityContextManager.SecurityAction.RETRIEVE, securityErrors);
            }
        }

        /// <summary>
        /// Emails the selected Documents as PDF.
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

            CMS.Ui.Controller.EmailController.Instance.EmailDocumentsAsPdf(descriptor, this.DocumentInfos, this.encrypt, subject);
        }
    }
}
