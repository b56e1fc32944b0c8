/*
 * Modal dialog that collects one text value, single- or multi-line, using the title panel and
 * button strip from the CMSTitleForm base. Callers set Title, Description, Value, MaxLength,
 * MultiLine, DisallowCharacters and AlertIfDirty before showing it. OnLoad copies the texts into
 * the panel and only then hooks the text-change handler. That handler marks the form dirty and
 * strips disallowed strings as the user types, and OnClosing uses the dirty flag to ask before
 * discarding edits.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using CMS.Ui.Controls.Dialog;
using CMS.Business.Exceptions;
using CMS.Business.Util;
using DotNetLib.Windows.Forms;

namespace CMS.Ui.Forms.Doc
{
    /// <summary>
    /// Creates a new Single Input Form
    /// </summary>
    public class EmailFormatInputForm : CMSTitleForm
    {
        /// <summary>
        /// Our text box.
        /// </summary>
        private TextBox _textBox;

        /// <summary>
        /// Strings removed from the text on every edit after load; the default is empty, so nothing
        /// is filtered.
        /// </summary>
        private string[] _disallowChars = new string[] { };
        
        #region -Form and Title/Description

        /// <summary>
        /// Our form title and body text.
        /// </summary>
        private String TITLE = "Value Input", DESCRIPTION = "Enter the new value";
        private string _value = String.Empty;
        private System.Windows.Forms.ComboBox _enumCombo = null;

        /// <summary>
        /// Set by any text change after load and cleared by OK; only OnClosing reads it.
        /// </summary>
        private bool _isDirty = false;
        private bool _alertIfDirty = false;

        private Size _singleLineTextBoxSize = new Size(366, 20);
        private Size _multiLineTextBoxSize = new Size(366, 80);

        private Size _singleLineClientSize = new Size(373, 158);
        private Size _mulitLineClientSize = new Size(373, 218);
        #endregion

        private System.ComponentModel.IContainer components = null;

        #region Basic Methods
        /// <summary>
        /// Default constructor that calls the windows form generated constructor.
        /// </summary>
        public EmailFormatInputForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// When our form is loading.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            try
            {
                buttonControl.SetButton2("OK");
                buttonControl.SetButton2ClickHandler(new System.EventHandler(OnAcceptButtonClick));
                this.AcceptButton = buttonControl.GetButton2();
                buttonControl.SetButton3("Cancel");
                this.CancelButton = buttonControl.GetButton3();
                titlePanel.Title = TITLE;
                titlePanel.Description = DESCRIPTION;
                _textBox.SelectAll();
                _textBox.Focus();

                // The handler is hooked here rather than in the constructor. A Value assigned
                // before the form loads therefore neither marks it dirty nor passes through the
                // disallowed-character filter.
                _textBox.TextChanged += new EventHandler(_textBox_TextChanged);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                MessageBox.Show(this, "Value input", "Failed to load value input dialog",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // The prompt appears only when AlertIfDirty is on and the text has changed. Answering
            // No cancels the close and skips the base handler; answering Yes closes the form and
            // loses the edits.
            if (_alertIfDirty && _isDirty &&
                MessageBox.Show("Are you sure you want to cancel? This will result in your changes being lost.", Text,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                e.Cancel = true;
            }
            else base.OnClosing(e);
        }

        void _textBox_TextChanged(object sender, EventArgs e)
        {
            _isDirty = true;

            // The caret position is saved so it can be moved left by the number of characters
            // removed.
            int selectionStart = _textBox.SelectionStart;
            foreach (string str in _disallowChars)
            {
                // Splitting on the entry's first character yields one more part than its
                // occurrences. For example, text "ab,c" with the caret at 4 and the entry ","
                // splits into 2 parts, so the caret becomes 3 and the text becomes "abc".
                selectionStart -= _textBox.Text.Split(str[0]).Length - 1;
                _textBox.Text = _textBox.Text.Replace(str, "");
            }

            // A caret pushed out of range, such as below zero after several removals, is placed at
            // the end of the text instead.
            if (selectionStart > _textBox.Text.Length || selectionStart < 0)
            {
                _textBox.SelectionStart = _textBox.Text.Length;
            }
            else
            {
                _textBox.SelectionStart = selectionStart;
            }
        }


        /// <summary>
        /// When the accept button is clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnAcceptButtonClick(object sender, EventArgs e)
        {
            
            // The flag is cleared before Close so that OnClosing does not ask about losing changes
            // that are being accepted.
            _isDirty = false;
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        #endregion

        #region Properties

        ///<value>
        ///Sets whether to ask before closing with unsaved changes.
        ///</value>
        public bool AlertIfDirty
        {
            set
            {
                _alertIfDirty = value;
            }
            get
            {
                return _alertIfDirty;
            }
        }

        ///<value>
        ///Sets the title of this dialog.
        ///</value>
        public String Title
        {
            // TITLE and DESCRIPTION are read only in OnLoad, so setting them after the dialog is
            // shown does not change the panel.
            set 
            {
                TITLE = value;
            }
            get
            {
                return TITLE;
            }
        }

        ///<value>
        ///Sets the one row description for this dialog.
        ///</value>
        public String Description
        {
            set
            {
                DESCRIPTION = value;
            }
            get
            {
                return DESCRIPTION;
            }
        }

        ///<value>
        ///Sets the text of the textbox.
        ///</value>
        public String Value
        {
            set 
            {
                _textBox.Text = value;
            }
            get
            {
                return _textBox.Text;
            }
        }

        public int MaxLength
        {
            set
            {
                _textBox.MaxLength = value;
            }
        }

        public bool MultiLine
        {
            set
            {
                // Either value replaces the designer sizes with the fixed ones above. Multi-line
                // mode also sets AcceptsReturn, so Enter inserts a new line instead of triggering
                // the OK accept button.
                _textBox.Multiline = value;
                if (_textBox.Multiline)
                {
                    _textBox.Size = _multiLineTextBoxSize;
                    this.ClientSize = _mulitLineClientSize;
                    _textBox.AcceptsReturn = true;
                }
                else
                {
                    _textBox.Size = _singleLineTextBoxSize;
                    this.ClientSize = _singleLineClientSize;
                    _textBox.AcceptsReturn = false;
                }
            }
        }

        public string[] DisallowCharacters
        {
            set
            {
                // Each entry is removed as a whole string, but the caret adjustment indexes its
                // first character, so entries must be non-null and non-empty.
                _disallowChars = value;
            }
        }

        #endregion

        #region Form Designer Generated Code

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Places the text box inside the inherited dialogPanel, between the title panel and the
        /// button strip. Layout is suspended while the sizes are set and resumed afterwards.
        /// </summary>
        void InitializeComponent()
        {
            this._textBox = new System.Windows.Forms.TextBox();

            this.dialogPanel.SuspendLayout();
            this.SuspendLayout();

            // titlePanel
            this.titlePanel.Size = new System.Drawing.Size(445, 116);

            // buttonControl
            this.buttonControl.Location = new System.Drawing.Point(0, 146);
            this.buttonControl.Size = new System.Drawing.Size(445, 55);

            // dialogPanel
            this.dialogPanel.Controls.Add(this._textBox);
            this.dialogPanel.Location = new System.Drawing.Point(0, 116);
            this.dialogPanel.Size = new System.Drawing.Size(445, 30);

            // _textBox
            this._textBox.Location = new System.Drawing.Point(3, 3);
            this._textBox.Name = "_textBox";
            this._textBox.Size = new System.Drawing.Size(439, 20);
            this._textBox.TabIndex = 0;

            // SingleInputForm
            this.AutoScaleDimensions = new System.Drawing.SizeF(6, 13);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(445, 201);
            this.Name = "SingleInputForm";
            this.Text = "Form1";

            this.dialogPanel.ResumeLayout(false);
            this.dialogPanel.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
