/*
 * Shows a list of attachment descriptors, each ticked at the start, and hands back those still
 * ticked. The caller sets Attachments, shows the form, and reads Attachments again after Open. The
 * getter reads the ticks live, so it reflects whatever the user left ticked, even after Cancel.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.Domain;
using CMS.Ui.Forms;

namespace CMS.Ui.Diary.Util
{
    /// <summary>
    /// Lists the attachments of an entry, all ticked; OK gives back the ones left ticked (to open).
    /// </summary>
    public class AttachmentChoiceOidForm : CMSForm
    {
        private readonly CheckedListBox attachmentList = new CheckedListBox();
        private readonly Button okButton = new Button();
        private readonly Button cancelButton = new Button();

        public AttachmentChoiceOidForm()
        {
            Text = DomainManager.Instance.Domain + " - Attachments";
            ClientSize = new System.Drawing.Size(320, 240);
            attachmentList.Dock = DockStyle.Fill;
            attachmentList.DisplayMember = "Name";
            attachmentList.CheckOnClick = true;
            Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 36 };
            okButton.Text = "Open";
            okButton.DialogResult = DialogResult.OK;
            // Open and Cancel are 75 wide at 154 and 235, ending 10 pixels inside the 320-wide
            // client area.
            okButton.SetBounds(154, 6, 75, 23);
            cancelButton.Text = "Cancel";
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.SetBounds(235, 6, 75, 23);
            buttons.Controls.Add(okButton);
            buttons.Controls.Add(cancelButton);
            Controls.Add(attachmentList);
            Controls.Add(buttons);
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        public List<IDDInfoDescriptor> Attachments
        {
            // Ticked items in list order, cast back to descriptors, as a new list on each read.
            get { return attachmentList.CheckedItems.Cast<IDDInfoDescriptor>().ToList(); }
            set
            {
                // Replacing the list drops any earlier rows and ticks. value must not be null.
                attachmentList.Items.Clear();
                foreach (IDDInfoDescriptor attachment in value)
                {
                    attachmentList.Items.Add(attachment, true);
                }
            }
        }
    }
}
