using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace CMS.Ui.Util
{
    /// <summary>
    /// Asks for a folder's name: Caption is the window's title, FolderName the name typed. OK is
    /// offered only for a name that is not blank and holds no character a file name cannot hold.
    /// </summary>
    public class FolderNameSelectorDialog : Form
    {
        private readonly Label nameLabel = new Label();
        private readonly TextBox nameText = new TextBox();
        private readonly Button okButton = new Button();
        private readonly Button cancelButton = new Button();

        public FolderNameSelectorDialog()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(340, 96);
            nameLabel.Text = "Folder name:";
            nameLabel.SetBounds(12, 14, 316, 16);
            nameText.SetBounds(12, 34, 316, 20);
            nameText.TextChanged += (s, e) => okButton.Enabled = IsValidName(nameText.Text);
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

        public string Caption
        {
            get { return Text; }
            set { Text = value; }
        }

        /// <summary>The name, without the blanks around it.</summary>
        public string FolderName
        {
            get { return nameText.Text.Trim(); }
            set { nameText.Text = value ?? string.Empty; }
        }

        public static bool IsValidName(string name)
        {
            return !string.IsNullOrWhiteSpace(name) && name.IndexOfAny(Path.GetInvalidFileNameChars().Concat(new[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' }).ToArray()) < 0;
        }
    }
}
