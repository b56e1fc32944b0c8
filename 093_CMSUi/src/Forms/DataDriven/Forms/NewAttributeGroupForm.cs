using System.Drawing;
using System.Windows.Forms;

namespace CMS.Ui.Forms.DataDriven.Forms
{
    /// <summary>
    /// Asks the form designer for the name of a new tab (an attribute group). OK is offered only
    /// for a name that is not blank.
    /// </summary>
    public class NewAttributeGroupForm : Form
    {
        private readonly Label nameLabel = new Label();
        private readonly TextBox nameText = new TextBox();
        private readonly Button okButton = new Button();
        private readonly Button cancelButton = new Button();

        public NewAttributeGroupForm()
        {
            Text = "New Tab";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(340, 96);
            nameLabel.Text = "Tab name:";
            nameLabel.SetBounds(12, 14, 316, 16);
            nameText.SetBounds(12, 34, 316, 20);
            nameText.TextChanged += (s, e) => okButton.Enabled = !string.IsNullOrWhiteSpace(nameText.Text);
            okButton.Text = "OK";
            okButton.DialogResult = DialogResult.OK;
            okButton.Enabled = false;
            okButton.SetBounds(172, 64, 75, 23);
            cancelButton.Text = "Cancel";
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.SetBounds(253, 64, 75, 23);
            Controls.AddRange(new Control[] { nameLabel, nameText, okButton, cancelButton });
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        /// <summary>The tab's name, without the blanks around it.</summary>
        public string AttributeGroupName
        {
            get { return nameText.Text.Trim(); }
        }
    }
}
