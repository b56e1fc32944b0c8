/*
 * Shows a modal password prompt whose OK and Cancel buttons close it with DialogResult OK or
 * Cancel. OK is turned on or off on each text change, depending on whether the trimmed text is
 * empty. Callers read the Password property after the dialog closes. The box hides typed
 * characters, and it takes focus when the form loads.
 */
namespace CMS.Business.Doc
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class SecurePDFForm : Form
    {
        private Panel bottomPanel;
        private Button cancelButton;
        private Panel fillPanel;
        private IContainer components;
        private Button acceptButton;
        private TextBox passwordText;
        private Label label;

        public SecurePDFForm()
        {
            this.InitializeComponent();
        }

        private void OnCancelClicked(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void OnAcceptClicked(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void OnPasswordChanged(object sender, EventArgs e)
        {
            // Whitespace-only input counts as empty here because Password trims it, so OK stays
            // disabled.
            this.acceptButton.Enabled = !string.IsNullOrEmpty(this.Password);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.passwordText.Select();
        }

        public string Password
        {
            get
            {
                return this.passwordText.Text.Trim();
            }
            set
            {
                // The setter stores the value untrimmed, and the resulting TextChanged event
                // updates the OK button.
                this.passwordText.Text = value;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.bottomPanel = new Panel();
            this.fillPanel = new Panel();
            this.cancelButton = new Button();
            this.acceptButton = new Button();
            this.label = new Label();
            this.passwordText = new TextBox();
            this.bottomPanel.SuspendLayout();
            this.fillPanel.SuspendLayout();
            base.SuspendLayout();
            this.bottomPanel.Controls.Add(this.acceptButton);
            this.bottomPanel.Controls.Add(this.cancelButton);
            this.bottomPanel.Dock = DockStyle.Bottom;
            this.bottomPanel.Location = new Point(0, 0x2f);
            this.bottomPanel.Name = "bottomPanel";
            this.bottomPanel.Size = new Size(0x19e, 0x2a);
            this.bottomPanel.TabIndex = 0;
            this.fillPanel.Controls.Add(this.passwordText);
            this.fillPanel.Controls.Add(this.label);
            this.fillPanel.Dock = DockStyle.Fill;
            this.fillPanel.Location = new Point(0, 0);
            this.fillPanel.Name = "fillPanel";
            this.fillPanel.Size = new Size(0x19e, 0x2f);
            this.fillPanel.TabIndex = 1;
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(0x147, 6);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(0x4b, 0x17);
            this.cancelButton.TabIndex = 0;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new EventHandler(this.OnCancelClicked);
            this.acceptButton.Location = new Point(0xf6, 6);
            this.acceptButton.Name = "acceptButton";
            this.acceptButton.Size = new Size(0x4b, 0x17);
            this.acceptButton.TabIndex = 1;
            this.acceptButton.Text = "OK";
            this.acceptButton.UseVisualStyleBackColor = true;
            this.acceptButton.Click += new EventHandler(this.OnAcceptClicked);
            this.label.Location = new Point(12, 9);
            this.label.Name = "label";
            this.label.Size = new Size(0x3e, 0x17);
            this.label.TabIndex = 0;
            this.label.Text = "Password:";
            this.label.TextAlign = ContentAlignment.MiddleLeft;
            this.passwordText.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.passwordText.Location = new Point(80, 12);
            this.passwordText.Name = "passwordText";
            this.passwordText.Size = new Size(0x142, 20);
            this.passwordText.TabIndex = 1;
            this.passwordText.UseSystemPasswordChar = true;
            this.passwordText.TextChanged += new EventHandler(this.OnPasswordChanged);
            base.AcceptButton = this.acceptButton;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.cancelButton;
            base.ClientSize = new Size(0x19e, 0x59);
            base.Controls.Add(this.fillPanel);
            base.Controls.Add(this.bottomPanel);
            base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            base.Name = "SecurePDFForm";
            this.Text = "Secure Password";
            this.bottomPanel.ResumeLayout(false);
            this.fillPanel.ResumeLayout(false);
            this.fillPanel.PerformLayout();
            base.ResumeLayout(false);
        }
    }
}
