using System.ComponentModel;
using System.Windows.Forms;

namespace CMS.Ui.Forms.Doc
{
    /// <summary>
    /// Designer for the <see cref="DocumentExplorerSortPreferencesForm"/>.
    /// </summary>
    public partial class DocumentExplorerSortPreferencesForm
    {
        /// <summary>
        /// The check box to save the preferences on close.
        /// </summary>
        private CheckBox saveOnCloseCheckbox;
        /// <summary>
        /// The combo box of column names.
        /// </summary>
        private ComboBox columnComboBox;
        /// <summary>
        /// Provides a label for the column combo box.
        /// </summary>
        private Label columnLabel;
        /// <summary>
        /// The combo box of sort orders.
        /// </summary>
        private ComboBox sortOrderComboBox;
        /// <summary>
        /// Provides a label for the sort order combo box.
        /// </summary>
        private Label sortOrderLabel;
        /// <summary>
        /// The button to accept the settings and exit the form.
        /// </summary>
        private Button okButton;
        /// <summary>
        /// The button to cancel the settings and exit the form.
        /// </summary>
        private Button cancelButton;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.saveOnCloseCheckbox = new System.Windows.Forms.CheckBox();
            this.columnLabel = new System.Windows.Forms.Label();
            this.columnComboBox = new System.Windows.Forms.ComboBox();
            this.sortOrderLabel = new System.Windows.Forms.Label();
            this.sortOrderComboBox = new System.Windows.Forms.ComboBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.dialogPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // titlePanel
            // 
            ((System.Windows.Forms.Control)(this.titlePanel)).Size = new System.Drawing.Size(363, 72);
            // 
            // buttonControl
            // 
            ((System.Windows.Forms.Control)(this.buttonControl)).Location = new System.Drawing.Point(0, 166);
            ((System.Windows.Forms.Control)(this.buttonControl)).Size = new System.Drawing.Size(363, 55);
            // 
            // dialogPanel
            // 
            this.dialogPanel.Controls.Add(this.sortOrderComboBox);
            this.dialogPanel.Controls.Add(this.sortOrderLabel);
            this.dialogPanel.Controls.Add(this.columnComboBox);
            this.dialogPanel.Controls.Add(this.columnLabel);
            this.dialogPanel.Controls.Add(this.saveOnCloseCheckbox);
            this.dialogPanel.Size = new System.Drawing.Size(363, 94);
            // 
            // saveOnCloseCheckbox
            // 
            this.saveOnCloseCheckbox.AutoSize = true;
            this.saveOnCloseCheckbox.Location = new System.Drawing.Point(19, 74);
            this.saveOnCloseCheckbox.Name = "saveOnCloseCheckbox";
            this.saveOnCloseCheckbox.Size = new System.Drawing.Size(321, 17);
            this.saveOnCloseCheckbox.TabIndex = 0;
            this.saveOnCloseCheckbox.Text = "Save preferences each time document explorer window closes";
            this.saveOnCloseCheckbox.UseVisualStyleBackColor = true;
            // 
            // columnLabel
            // 
            this.columnLabel.AutoSize = true;
            this.columnLabel.Location = new System.Drawing.Point(16, 15);
            this.columnLabel.Name = "columnLabel";
            this.columnLabel.Size = new System.Drawing.Size(45, 13);
            this.columnLabel.TabIndex = 1;
            this.columnLabel.Text = "Column ";
            // 
            // columnComboBox
            // 
            this.columnComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.columnComboBox.FormattingEnabled = true;
            this.columnComboBox.Location = new System.Drawing.Point(91, 12);
            this.columnComboBox.Name = "columnComboBox";
            this.columnComboBox.Size = new System.Drawing.Size(165, 21);
            this.columnComboBox.TabIndex = 2;
            // 
            // sortOrderLabel
            // 
            this.sortOrderLabel.AutoSize = true;
            this.sortOrderLabel.Location = new System.Drawing.Point(16, 42);
            this.sortOrderLabel.Name = "sortOrderLabel";
            this.sortOrderLabel.Size = new System.Drawing.Size(55, 13);
            this.sortOrderLabel.TabIndex = 3;
            this.sortOrderLabel.Text = "Sort Order";
            // 
            // sortOrderComboBox
            // 
            this.sortOrderComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.sortOrderComboBox.FormattingEnabled = true;
            this.sortOrderComboBox.Location = new System.Drawing.Point(91, 39);
            this.sortOrderComboBox.Name = "sortOrderComboBox";
            this.sortOrderComboBox.Size = new System.Drawing.Size(165, 21);
            this.sortOrderComboBox.TabIndex = 4;
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(195, 186);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 5;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(276, 186);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 6;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // DocumentExplorerSortPreferencesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(363, 221);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Name = "DocumentExplorerSortPreferencesForm";
            this.Text = "DocumentExplorerSortPreferencesForm";
            ((System.Windows.Forms.Control)(this)).Controls.SetChildIndex((System.Windows.Forms.Control)(this.buttonControl), 0);
            ((System.Windows.Forms.Control)(this)).Controls.SetChildIndex((System.Windows.Forms.Control)(this.okButton), 0);
            ((System.Windows.Forms.Control)(this)).Controls.SetChildIndex((System.Windows.Forms.Control)(this.cancelButton), 0);
            ((System.Windows.Forms.Control)(this)).Controls.SetChildIndex((System.Windows.Forms.Control)(this.titlePanel), 0);
            ((System.Windows.Forms.Control)(this)).Controls.SetChildIndex((System.Windows.Forms.Control)(this.dialogPanel), 0);
            this.dialogPanel.ResumeLayout(false);
            this.dialogPanel.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
