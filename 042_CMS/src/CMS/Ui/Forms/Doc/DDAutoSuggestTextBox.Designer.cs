using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.Util;

namespace CMS.Ui.Forms.Doc
{
    /// <summary>
    /// The text box designer for data driven field attributes.
    /// </summary>
    public partial class DDAutoSuggestTextBox
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DDAutoSuggestTextBox));
            this._iconPanel = new System.Windows.Forms.Panel();
            this._checkPictureBox = new System.Windows.Forms.PictureBox();
            this._errorPictureBox = new System.Windows.Forms.PictureBox();
            this._textBoxPanel = new System.Windows.Forms.Panel();
            this._autoCompleteTextBox = new System.Windows.Forms.TextBox();
            this._iconPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._checkPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._errorPictureBox)).BeginInit();
            this._textBoxPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _iconPanel
            // 
            this._iconPanel.Controls.Add(this._checkPictureBox);
            this._iconPanel.Controls.Add(this._errorPictureBox);
            this._iconPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this._iconPanel.Location = new System.Drawing.Point(132, 0);
            this._iconPanel.Name = "_iconPanel";
            this._iconPanel.Size = new System.Drawing.Size(16, 20);
            this._iconPanel.TabIndex = 0;
            // 
            // _checkPictureBox
            // 
            this._checkPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("_checkPictureBox.Image")));
            this._checkPictureBox.Location = new System.Drawing.Point(1, 2);
            this._checkPictureBox.Name = "_checkPictureBox";
            this._checkPictureBox.Size = new System.Drawing.Size(16, 16);
            this._checkPictureBox.TabIndex = 5;
            this._checkPictureBox.TabStop = false;
            this._checkPictureBox.Visible = false;
            // 
            // _errorPictureBox
            // 
            this._errorPictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._errorPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("_errorPictureBox.Image")));
            this._errorPictureBox.Location = new System.Drawing.Point(1, 2);
            this._errorPictureBox.Name = "_errorPictureBox";
            this._errorPictureBox.Size = new System.Drawing.Size(16, 20);
            this._errorPictureBox.TabIndex = 4;
            this._errorPictureBox.TabStop = false;
            this._errorPictureBox.Visible = false;
            // 
            // _textBoxPanel
            // 
            this._textBoxPanel.Controls.Add(this._autoCompleteTextBox);
            this._textBoxPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._textBoxPanel.Location = new System.Drawing.Point(0, 0);
            this._textBoxPanel.Name = "_textBoxPanel";
            this._textBoxPanel.Size = new System.Drawing.Size(132, 20);
            this._textBoxPanel.TabIndex = 1;
            // 
            // _autoCompleteTextBox
            // 
            this._autoCompleteTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._autoCompleteTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this._autoCompleteTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this._autoCompleteTextBox.Location = new System.Drawing.Point(0, 0);
            this._autoCompleteTextBox.Name = "_autoCompleteTextBox";
            this._autoCompleteTextBox.Size = new System.Drawing.Size(132, 20);
            this._autoCompleteTextBox.TabIndex = 2;
            this._autoCompleteTextBox.TextChanged += new System.EventHandler(this.OnTextChanged);
            // 
            // DDAutoSuggestTextBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this._textBoxPanel);
            this.Controls.Add(this._iconPanel);
            this.Name = "DDAutoSuggestTextBox";
            this.Size = new System.Drawing.Size(148, 20);
            this._iconPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._checkPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._errorPictureBox)).EndInit();
            this._textBoxPanel.ResumeLayout(false);
            this._textBoxPanel.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.Panel _iconPanel;
        private System.Windows.Forms.PictureBox _checkPictureBox;
        private System.Windows.Forms.PictureBox _errorPictureBox;
        private System.Windows.Forms.Panel _textBoxPanel;
        private System.Windows.Forms.TextBox _autoCompleteTextBox;

        /// <summary>
        /// Delegate for the <code>ThreadSafeUpdateCompleteSource</code> method so other threads
        /// can <code>Invoke</code> the update in the main thread.
        /// </summary>
        /// <param name="args">An object representing the list of arguments.</param>
        private delegate void ThreadSafeMethod(object[] args);

        /// <summary>
        /// Called when the auto complete source for the text box is being updated
        /// from another thread.
        /// </summary>
        /// <param name="args">The values to add to the autocomplete source.</param>
        private void ThreadSafeUpdateCompleteSource(object[] args)
        {
            try
            {
                string[] values = (string[])args;
                _autoCompleteTextBox.AutoCompleteCustomSource.AddRange(values);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }
    }
}
