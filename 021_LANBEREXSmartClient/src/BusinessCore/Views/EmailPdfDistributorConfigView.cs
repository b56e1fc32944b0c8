/*
 * Lets the user choose who receives a report emailed as PDF, and builds the distributor
 * configuration from that choice. InitView sets the subject and prefills the address box. The
 * preferences button swaps in a config edited in a modal window. GetConfig then writes the
 * recipient kind and addresses into that same _config.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Security.Principal;
using System.Windows.Forms;
using LANBEREX.SmartClient.Infrastructure.Library.Services;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.SmartClient.Infrastructure.Module.Services;
using SelbeRa.Accounting.Resources;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.UIElements;
using System.Net.Mail;
using LANBEREX.SmartClient.BusinessCore.Services;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Security;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using DevExpress.XtraEditors.Repository;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    [SmartPartAttribute]
    public partial class EmailPdfDistributorConfigView : BaseView, IDistributorConfigUI
    {
        public EmailPdfDistributorConfigView()
        {
            InitializeComponent();
            // GetConfig casts SelectedIndex to EmailPdfDistributorRecipient, so the order of these
            // items must match that enum's numbering.
            this.recipientComboBoxEdit.EditValue = UIResources.ActingPerson;
            this.recipientComboBoxEdit.Properties.Items.Clear();
            this.recipientComboBoxEdit.Properties.Items.AddRange(new object[]{
                     UIResources.ActingPerson,
                     UIResources.ResponsiblePerson,
                     "As Specified On Item",
                     "Specific E-mail"});
        }

        public void InitView(IDictionary<string, object> args)
        {
            object subjectVal = null;
            // When the caller passes no item type name, the subject falls back to "Scheduled
            // Report". A value that is not a string throws on the cast.
            if (args.TryGetValue("LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableItemTypeName", out subjectVal))
            {
                this._config.Subject = (string)subjectVal;
            }
            else
            {
                this._config.Subject = "Scheduled Report";
            }
            // The box is filled even while it is hidden, so picking Specific E-mail starts from
            // the user's own address.
            this.recipientEmailTextEdit.Text = BDIdentity.GetCurrent().Employee.Entity.PrimaryEmail;
        }

        public LANBEREX.SmartClient.Infrastructure.Interface.Services.IDistributorConfig GetConfig()
        {
            MailAddressCollection specifiedRecipients = new MailAddressCollection();
            // With no selection (index -1), the recipient falls back to SpecifiedPerson. Otherwise
            // index 2, for example, becomes the enum member numbered 2.
            EmailPdfDistributorRecipient selectedRecipient = EmailPdfDistributorRecipient.SpecifiedPerson;
            if(this.recipientComboBoxEdit.SelectedIndex != -1){
				selectedRecipient = (EmailPdfDistributorRecipient)this.recipientComboBoxEdit.SelectedIndex;
            }
            if(selectedRecipient == EmailPdfDistributorRecipient.SpecifiedPerson){   
                if (!string.IsNullOrEmpty(this.recipientEmailTextEdit.Text))
                {
                    try
                    {
                        // The text may be a comma-separated list. On a FormatException the error
                        // is dropped and the addresses come from whatever the collection holds.
                        // For any other recipient kind the collection stays empty, so
                        // RecipientAddresses is an empty string.
                        specifiedRecipients.Add(this.recipientEmailTextEdit.Text);
                    }
                    catch (FormatException)
                    {
                    }
                }
            }
            this._config.Recipient = selectedRecipient;
			this._config.RecipientAddresses = specifiedRecipients.ToString();
            return this._config;
        }
        private void recipientComboBoxEdit_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 3 is "Specific E-mail", and only that choice shows the address box.
            this.recipientEmailTextEdit.Visible = (this.recipientComboBoxEdit.SelectedIndex == 3);
        }

        EmailPdfDistributorConfig _config = new EmailPdfDistributorConfig(null);

        private void otherPrefsButton_Click(object sender, EventArgs e)
        {
            EmailPdfDistributorExtraPrefsView prefsView = WorkItem.SmartParts.AddNew<EmailPdfDistributorExtraPrefsView>();
            prefsView.InitView(this._config);
            // Centring uses the view's own size, not the 600×300 window. A 400×200 view on a
            // 1920×1080 screen is placed at (760, 440).
            this.WorkItem.Workspaces["ModalWindows"].Show(prefsView, new WindowSmartPartInfo()
            {
                Title = "Email As PDF Preferences",
                Modal = true,
                Location = new Point((Screen.PrimaryScreen.Bounds.Width - prefsView.Width) / 2, (Screen.PrimaryScreen.Bounds.Height - prefsView.Height) / 2),
                Width = 600,
                Height = 300
            }
            );
            // Because the window is modal, this line runs after the window closes and replaces
            // _config. The subject set by InitView survives only if the returned config carries
            // it.
            this._config = prefsView.GetConfig();
        }

        bool IDistributorConfigUI.Validate()
        {
            return base.Validate();
        }
    }
}
