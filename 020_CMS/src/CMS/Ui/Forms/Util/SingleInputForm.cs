using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using CMS.Business.Util;
using CMS.Ui.Controls.Dialog;
using CMS.Util;

namespace CMS.Ui.Forms.Util
{
  /// <summary>
  /// Summary description for SingleInputForm.
  /// </summary>
  public class SingleInputForm : CMSTitleForm
  {
    private TextBox _textBox;
    private String[] _disallowChars = new String[] { };

    /// <summary>
    /// Width and height applied to the text box when MultiLine is set to false.
    /// </summary>
    private System.Drawing.Size _singleLineTextBoxSize = new System.Drawing.Size(350, 20);
    private System.Drawing.Size _multiLineTextBoxSize = new System.Drawing.Size(350, 80);
    private System.Drawing.Size _singleLineClientSize = new System.Drawing.Size(357, 158);
    /// <summary>
    /// Height grows by 60 pixels over the single-line size, from 158 to 218, to fit the 80-pixel
    /// text box.
    /// </summary>
    private System.Drawing.Size _mulitLineClientSize = new System.Drawing.Size(357, 218);

    public delegate String SingleInputFormValidateMethod(string text);

    /// <summary>
    /// Copied to the title panel only in OnLoad, so it must be set before the form is shown.
    /// </summary>
    private String TITLE = "Value Input";
    private String DESCRIPTION = "Enter the new value";
    private String _value = string.Empty;
    private ComboBox _enumCombo = null;
    private bool _isDirty = false;
    private bool _alertIfDirty = false;
    private Label _validationMsgLabel = null;
    SingleInputFormValidateMethod _validator = null;
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    public SingleInputForm()
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
      // Centres the box horizontally: with a client width of 373 and X of 8, the width becomes 373
      // - 16 = 357.
      _textBox.Size = new System.Drawing.Size(this.ClientSize.Width - (_textBox.Location.X * 2), 20);
    }

    /// <summary>
    /// Loads up the Enum entries in this dialog and selects the current index
    /// </summary>
    /// <param name="enumType"></param>
    /// <param name="currentIndex"></param>
    public void LoadEnumComboBox(Type enumType, int currentIndex)
    {
      try
      {
        // The text box stays in place but hidden, and the combo takes its location and size.
        _textBox.Visible = false; ;

        _enumCombo = new ComboBox();
        _enumCombo.Location = _textBox.Location;
        _enumCombo.Size = _textBox.Size;
        _enumCombo.AutoCompleteMode = AutoCompleteMode.Suggest;
        _enumCombo.DropDownStyle = ComboBoxStyle.DropDownList;

        // Load up the enum type and select the current item
        Array enums = Enum.GetValues(enumType);

        for (int i = 0; i < enums.Length; i++)
        {
          Enum e = (Enum)enums.GetValue(i);
          _enumCombo.Items.Add(EnumUtil.GetDescription(e));
        }
        // The handler is attached before SelectedIndex is set, so the starting selection already
        // writes its index into Value.
        _enumCombo.SelectedIndexChanged += OnEnumComboIndexChanged;
        dialogPanel.Controls.Add(_enumCombo);
        // An index out of range throws here; it is caught and logged, and the combo is left with
        // nothing selected.
        _enumCombo.SelectedIndex = currentIndex;
      }
      catch (Exception ex)
      {
        CMSLogger.Logger.Error(ex);
      }
    }


    /// <summary>
    /// Load combo box with a list of strings
    /// </summary>
    /// <param name="comboValues"></param>
    /// <param name="currentIndex"></param>
    public void LoadComboBox(System.Collections.Generic.List<string> comboValues, int currentIndex)
    {
      try
      {
        _textBox.Visible = false;

        _enumCombo = new ComboBox();
        _enumCombo.Location = _textBox.Location;
        _enumCombo.Size = _textBox.Size;
        _enumCombo.DropDownStyle = ComboBoxStyle.DropDownList;
        for (int i = 0; i < comboValues.Count; i++)
        {
          _enumCombo.Items.Add(comboValues[i]);
        }
        _enumCombo.SelectedIndexChanged += OnEnumComboIndexChanged;
        dialogPanel.Controls.Add(_enumCombo);
        // Value receives the selected index as text, such as "2", not the item string.
        _enumCombo.SelectedIndex = currentIndex;
      }
      catch (Exception ex)
      {
        CMSLogger.Logger.Error(ex);
      }
    }


    /// <summary>
    /// Loads the combo box with objects
    /// </summary>
    /// <param name="comboValues"></param>
    /// <param name="currentIndex"></param>
    public void LoadComboBox(System.Collections.Generic.List<object> comboValues, int currentIndex)
    {
      try
      {
        _textBox.Visible = false;

        _enumCombo = new ComboBox();
        _enumCombo.Location = _textBox.Location;
        _enumCombo.DropDownStyle = ComboBoxStyle.DropDownList;
        _enumCombo.Size = _textBox.Size;
        for (int i = 0; i < comboValues.Count; i++)
        {
          _enumCombo.Items.Add(comboValues[i]);
        }
        _enumCombo.SelectedIndexChanged += OnEnumComboIndexChanged;
        dialogPanel.Controls.Add(_enumCombo);
        // SelectedComboObject returns the object itself, while Value holds only its index.
        _enumCombo.SelectedIndex = currentIndex;
      }
      catch (Exception ex)
      {
        CMSLogger.Logger.Error(ex);
      }
    }

    private void OnEnumComboIndexChanged(object sender, System.EventArgs e)
    {
      try
      {
        // Stores the index in the hidden text box, which marks the dialog dirty only once OnLoad
        // has attached TextChanged.
        this.Value = _enumCombo.SelectedIndex.ToString();
      }
      catch (Exception ex)
      {
        CMSLogger.Logger.Error(ex);
      }
    }

    protected override void OnLoad(System.EventArgs e)
    {
      base.OnLoad(e);

      try
      {
        buttonControl.SetButton2("OK");
        buttonControl.SetButton2ClickHandler(new EventHandler(OnAcceptButtonClick));
        this.AcceptButton = buttonControl.GetButton2();

        buttonControl.SetButton3("Cancel");
        this.CancelButton = buttonControl.GetButton3();

        titlePanel.Title = TITLE;
        titlePanel.Description = DESCRIPTION;
        _textBox.SelectAll();
        _textBox.Focus();
        // Attached after the initial text is in place, so only later edits set _isDirty.
        _textBox.TextChanged += _textBox_TextChanged;
      }
      catch (Exception ex)
      {
        CMSLogger.Logger.Error(ex);
        MessageBox.Show(this, "Value input", "Failed to load value input dialog", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }

    protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
    {
      // An accepted close clears _isDirty first, so the prompt appears only for Cancel or the
      // close box after an edit.
      if (_alertIfDirty == true && _isDirty == true &&
          MessageBox.Show("Are you sure you want to cancel? This will result in your changes being lost.", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
      {
        e.Cancel = true;
      }
      else
      {
        base.OnClosing(e);
      }
    }


    private void _textBox_TextChanged(object sender, EventArgs e)
    {
      _isDirty = true;
      // Setting Text inside this handler raises TextChanged again; the nested call runs once more
      // with nothing left to remove.
      int caretPos = _textBox.SelectionStart;
      foreach (String t in _disallowChars)
      {
        // We are removing a character so decrement the caret position
        caretPos -= (_textBox.Text.Split(t[0])).Length - 1;
        _textBox.Text = _textBox.Text.Replace(t, "");
      }
      // Clamps to the end of the text when the count drove the caret past either end.
      if (caretPos > _textBox.Text.Length || caretPos < 0)
        _textBox.SelectionStart = _textBox.Text.Length;
      else
        _textBox.SelectionStart = caretPos;
    }

    /// <summary>
    /// Called when the accept button is clicked; validates the value before closing.
    /// </summary>
    private void OnAcceptButtonClick(object sender, EventArgs e)
    {
      // The validator sees only the text box, so a combo selection is checked by its index string.
      if (_validator != null && _validationMsgLabel != null)
      {
        string validationMsg = _validator(_textBox.Text);

        if (!string.IsNullOrEmpty(validationMsg))
        {
          _validationMsgLabel.Text = validationMsg;

          // A width of 0 marks a label that has not been laid out yet, so the form grows by 23
          // pixels only the first time.
          if (_validationMsgLabel.Width == 0)
          {
            _validationMsgLabel.Width = _textBox.Width;
            _validationMsgLabel.Height = 23;
            _validationMsgLabel.Location = new System.Drawing.Point(_textBox.Location.X, _textBox.Location.Y + _textBox.Height);
            this.Height += _validationMsgLabel.Height;
          }
          // The dialog stays open with the message shown until the validator returns null or
          // empty.
          return;
        }
      }

      // Cleared so the OnClosing prompt does not appear for an accepted value.
      _isDirty = false;
      DialogResult = DialogResult.OK;
      Close();

    }

    public SingleInputFormValidateMethod Validator
    {
      get { return _validator; }
      set
      {
        _validator = value;
        
        // The label is created once, when the first non-null validator is set; clearing the
        // validator leaves it in place.
        if (_validator != null && _validationMsgLabel == null)
        {
          _validationMsgLabel = new Label();
          _validationMsgLabel.ForeColor = System.Drawing.Color.Red;
          _validationMsgLabel.Width = 0;
          _validationMsgLabel.Height = 0;
          _validationMsgLabel.Anchor = System.Windows.Forms.AnchorStyles.Top;
          dialogPanel.Controls.Add(_validationMsgLabel);
        }

      }
    }

    /// <summary>
    /// Gets the selected item in the combo box.
    /// </summary>
    public object SelectedComboObject
    {
      get { return _enumCombo != null ? _enumCombo.SelectedItem : null; }
    }

    /// <summary>
    /// Gets or sets whether the user is asked to confirm closing when the value has changed.
    /// </summary>
    public bool AlertIfDirty
    {
      get { return _alertIfDirty; }
      set { _alertIfDirty = value; }
    }

    /// <summary>
    /// Gets or sets the word or words displayed in the title of this dialog with 
    /// its Title property.
    /// </summary>
    public String Title
    {
      get { return TITLE; }
      set { TITLE = value; }
    }

    /// <summary>
    /// Gets or sets the text displayed in the description area of this dialog
    /// with its Description property.
    /// </summary>
    public String Description
    {
      get { return DESCRIPTION; }
      set { DESCRIPTION = value; }
    }

    /// <summary>
    /// Gets or sets the text string displayed by the text box control with its 
    /// Value property.
    /// </summary>
    public String Value
    {
      get { return _textBox.Text; }
      set { _textBox.Text = value; }
    }

    /// <summary>
    /// Sets the maximum number of characters that can be typed by the 
    /// user in the text box control with its MaxLength property.
    /// </summary>
    public int MaxLength
    {
      set { _textBox.MaxLength = value; }
    }

    /// <summary>
    /// Sets a boolean value indicating whether the text box control
    /// will permit entries of multiple lines of text, with its MultiLine
    /// property.
    /// </summary>
    public Boolean MultiLine
    {
      set
      {
        _textBox.Multiline = value;
        if (_textBox.Multiline)
        {
          _textBox.Size = _multiLineTextBoxSize;
          // Fill lets the multi-line box follow the dialog panel; switching back to single-line
          // does not reset Dock.
          _textBox.Dock = DockStyle.Fill;
          ClientSize = _mulitLineClientSize;
          _textBox.AcceptsReturn = true;
        }
        else
        {
          _textBox.Size = _singleLineTextBoxSize;
          // ClientSize is replaced outright, so later size changes to the form are lost whenever
          // this is set.
          ClientSize = _singleLineClientSize;
          _textBox.AcceptsReturn = false;
        }
      }
    }

    /// <summary>
    /// Sets the string array containing characters disallowed by the text box control
    /// with its DisallowCharacters property.
    /// </summary>
    public String[] DisallowCharacters
    {
      set { _disallowChars = value; }
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this._textBox = new System.Windows.Forms.TextBox();
      this.dialogPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // titlePanel
      // 
      this.titlePanel.Size = new System.Drawing.Size(373, 72);
      // 
      // buttonControl
      // 
      this.buttonControl.Location = new System.Drawing.Point(0, 103);
      this.buttonControl.Size = new System.Drawing.Size(373, 55);
      // 
      // dialogPanel
      // 
      this.dialogPanel.Controls.Add(this._textBox);
      this.dialogPanel.Size = new System.Drawing.Size(373, 31);
      // 
      // _textBox
      // 
      this._textBox.Location = new System.Drawing.Point(8, 9);
      this._textBox.Name = "_textBox";
      this._textBox.Size = new System.Drawing.Size(366, 20);
      this._textBox.TabIndex = 0;
      // 
      // AcceptButton
      // 
      this.AcceptButton = buttonControl.GetButton2();
      // 
      // CancelButton
      // 
      this.CancelButton = buttonControl.GetButton3();
      // 
      // SingleInputForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(373, 158);
      this.Name = "SingleInputForm";
      this.Text = "Form1";
      this.dialogPanel.ResumeLayout(false);
      this.dialogPanel.PerformLayout();
      this.ResumeLayout(false);

    }
    #endregion
  }
}
