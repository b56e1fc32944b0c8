using System;
using System.Drawing;
using System.Windows.Forms;

namespace CMS.Ui.Util
{
    /// <summary>
    /// Asks for the name (or, with FindByTag, the tag) that documents are found by; Find is offered
    /// only when something is typed.
    /// </summary>
    public class FindDocumentByNameDialog : Form
    {
        private readonly Label nameLabel = new Label();
        private readonly TextBox nameText = new TextBox();
        private readonly Button findButton = new Button();
        private readonly Button cancelButton = new Button();
        private bool findByTag;

        public FindDocumentByNameDialog()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(340, 96);
            nameLabel.SetBounds(12, 14, 316, 16);
            nameText.SetBounds(12, 34, 316, 20);
            nameText.TextChanged += (s, e) => findButton.Enabled = DocumentName.Length > 0;
            findButton.Text = "&Find";
            findButton.DialogResult = DialogResult.OK;
            findButton.Enabled = false;
            findButton.SetBounds(172, 64, 75, 23);
            cancelButton.Text = "&Cancel";
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.SetBounds(253, 64, 75, 23);
            Controls.AddRange(new Control[] { nameLabel, nameText, findButton, cancelButton });
            AcceptButton = findButton;
            CancelButton = cancelButton;
            FindByTag = false;
        }

        /// <summary>Whether documents are found by a tag rather than by their name.</summary>
        public bool FindByTag
        {
            get
            {
                return findByTag;
            }
            set
            {
                findByTag = value;
                nameLabel.Text = value ? "Tag:" : "Document name:";
                Text = CMS.Business.Domain.DomainManager.Instance.Domain + (value ? " - Find Documents By Tag" : " - Find Documents By Name");
            }
        }

        /// <summary>The text typed, without the blanks around it.</summary>
        public string DocumentName
        {
            get { return nameText.Text.Trim(); }
            set { nameText.Text = value ?? string.Empty; }
        }
    }
}
