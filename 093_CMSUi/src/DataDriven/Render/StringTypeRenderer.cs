using System;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Ui.Preference;
using DevExpress.XtraEditors;
using System.Collections;

namespace CMS.Ui.DataDriven.Render {
  /// <summary>
  /// Text field renderer with optional maximum length, edit mask and alignment. ValueChanged is
  /// raised after a timer pause, on loss of focus, or on flush.
  /// </summary>
  public class StringTypeRenderer : ADefaultRenderer {

    #region Variables

    /// <summary>
    /// the max number of chars.
    /// </summary>
    protected static string LENGTH_ATTR = "maxlength";

    /// <summary>
    /// the alignment of the text int eh box.
    /// </summary>
    protected static string TEXT_ALIGN = "text.alignment";

    /// <summary>
    /// the mask for entering data.
    /// </summary>
    protected static string EDIT_MASK = "edit.mask";

    /// <summary>
    /// the text entry box.
    /// </summary>
    protected TextEdit textBox;

    /// <summary>
    /// has the edit field been changed.
    /// </summary>
    protected bool changed = false;

    /// <summary>
    /// the current value.
    /// </summary>
    protected string currentValue = string.Empty;

    /// <summary>
    /// the current edit value.
    /// </summary>
    protected object currentEditValue = null;

    /// <summary>
    /// the timer for the event delay.
    /// </summary>
    protected Timer timer = new Timer();

    /// <summary>
    /// read only mode.
    /// </summary>
    protected bool readOnly = false;

    #endregion Variables

    #region Constructors

    /// <summary>
    /// default constructor.
    /// </summary>
    public StringTypeRenderer() {
      InitializeComponent();
      CustomInitializeComponent();
    } //StringTypeRenderer

    #endregion Constructors

    #region Events

    /// <summary>
    /// the text bopx value has been changed.
    /// </summary>
    public override event EventHandler ValueChanged;

    #endregion Events

    #region Public

    /// <summary>
    /// initialise and set up the renderer.
    /// </summary>
    /// <param name="configAttributes">the configuration attributes.</param>
    /// <returns>true if all good,otherwise false.</returns>
    public override bool Initialise(Hashtable configAttributes) {

      if (!base.Initialise(configAttributes)) {
        return false;
      } else if (configAttributes == null) {
        return true;
      }

      string value = configAttributes[StringTypeRenderer.LENGTH_ATTR] as string;

      if (!string.IsNullOrEmpty(value)) {
        try {
          // A non-numeric maxlength is logged and the editor keeps its default length, and setup
          // still succeeds.
          this.textBox.Properties.MaxLength = int.Parse(value);
        } catch (Exception) {
          CMSLogger.Logger.Error("Failed to set maxlength attr=" + value + " on StringTypeRenderer.");
        }
      }

      // The flag is kept in readOnly as well, so turning DisplayOnly off later cannot make a
      // configured read-only field editable.
      if (configAttributes.ContainsKey(ADefaultRenderer.READONLY) && string.Compare(configAttributes[ADefaultRenderer.READONLY] as string, true.ToString(), true) == 0) {
        this.textBox.Enabled = true;
        this.textBox.Properties.ReadOnly = true;
        this.readOnly = true;
      }

      this.textBox.Properties.LookAndFeel.SkinName = CMS.Ui.Forms.LookAndFeel.SkinName;
      this.textBox.Properties.LookAndFeel.UseDefaultLookAndFeel = CMS.Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
      this.textBox.Properties.LookAndFeel.UseWindowsXPTheme = CMS.Ui.Forms.LookAndFeel.UseWindowsXPTheme;
      this.textBox.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      textBox.Properties.Appearance.Options.UseTextOptions = true;

      // Cancels spin requests such as the up and down keys, so text with a numeric mask is not
      // stepped.
      this.textBox.Spin += OnStopSpin;

      if (configAttributes.ContainsKey(StringTypeRenderer.TEXT_ALIGN)) {

        DevExpress.Utils.HorzAlignment textAlignment = DevExpress.Utils.HorzAlignment.Near;
        string alignment = (configAttributes[StringTypeRenderer.TEXT_ALIGN] as string).Trim();

        if (string.Compare(alignment, "middle", true) == 0) {
          textAlignment = DevExpress.Utils.HorzAlignment.Center;
        } else if (string.Compare(alignment, "right", true) == 0) {
          textAlignment = DevExpress.Utils.HorzAlignment.Far;
        }

        this.textBox.Properties.Appearance.TextOptions.HAlignment = textAlignment;
      }

      if (configAttributes.ContainsKey(StringTypeRenderer.EDIT_MASK)) {
        textBox.Properties.Mask.EditMask = Convert.ToString(configAttributes[StringTypeRenderer.EDIT_MASK]);
      }

      this.textBox.TextChanged += new EventHandler(OnTextBoxTextChanged);
      this.textBox.LostFocus += new EventHandler(OnTextBoxLostFocus);

      return true;

    } //Initialise

    /// <summary>
    /// /// does the renderer have user focus.
    /// </summary>
    public override bool HasUserFocus {
      get { return this.textBox.EditorContainsFocus && this.changed; }
    } //HasUserFocus

    /// <summary>
    /// change read-only status.
    /// </summary>
    public override bool DisplayOnly {
      get { return this.displayOnly; }
      set {
        this.displayOnly = value;
        // Display only and configured read-only are combined, so either one locks the field.
        this.textBox.Properties.ReadOnly = value || this.readOnly;
      }
    } //DisplayOnly

    /// <summary>
    /// Sets the value for the control, thread-safe.
    /// </summary>
    /// <param name="value">the value to set.</param>
    /// <param name="notifyChanges">whether to notify about changes.</param>
    public override void SetValue(object value, bool notifyChanges) {

      if (value == null) {
        return;
      }

      bool oldValue = this.notifyingChanges;
      this.notifyingChanges = notifyChanges;

      // The caret position is restored after the text is replaced, so a refresh while typing does
      // not jump the caret. If the new text is shorter, the editor limits the position to its
      // length.
      int selectPos = this.textBox.SelectionStart;
      this.textBox.Text = currentValue = Convert.ToString(value);
      this.textBox.SelectionStart = selectPos;

      this.currentEditValue = this.textBox.EditValue;
      this.notifyingChanges = oldValue;
      // A programmatic set is not a user edit. Clearing changed stops a later focus loss or flush
      // from reporting it.
      this.changed = false;
    } //SetValue

    /// <summary>
    /// value property.
    /// </summary>
    public override object Value {
      get { return this.currentValue; }
      set { this.SetValue(value, true); }
    } //Value

    /// <summary>
    /// set the copied value.
    /// </summary>
    public override object CopyValue {
      // Anything that is not a string is copied in as empty text, never as its ToString form.
      set { this.Value = !(value is string) ? string.Empty : value; }
    } //CopyValue

    /// <summary>
    /// set the maximum value.
    /// </summary>
    public override object MaxValue {
      set {

        if (value == null) {
          return;
        }

        try {
          // An empty string gives 99, and "12.5" gives 12 by cutting at the first '.'. Other
          // values go through Convert.ToInt32, and a failure also gives 99.
          this.textBox.Properties.MaxLength = value is string && string.IsNullOrEmpty(Convert.ToString(value)) ? 99 : Convert.ToInt32(value is string ? (value as string).Split(new char[] { '.' })[0] : value);
        } catch (Exception) {
          this.textBox.Properties.MaxLength = 99;
        }
      }
    } //MaxValue

    /// <summary>
    /// set the minimum value.
    /// </summary>
    public override object MinValue {
      set {
      }
    } //MinValue

    /// <summary>
    /// signal the control to flush any events that it has.
    /// </summary>
    public override void FlushEvents() {

      if (this.timer != null) {
        // Only a pending user edit is delivered at once. The timer is stopped inside the elapsed
        // handler, so nothing fires twice.
        if (this.changed) {
          this.OnTimerElapsed(this, EventArgs.Empty);
        }
      }
    } //FlushEvents

    #endregion Public

    #region Protected

    /// <summary>
    /// the control that has the value displayed within it.
    /// </summary>
    /// <returns>the control that has the value displayed within it.</returns>
    protected override Control getValueControl() {
      return this.textBox;
    } //getValueControl

    #endregion Protected

    #region Events Handlers

    /// <summary>
    /// stop the spin event.
    /// </summary>
    /// <param name="sender">the sender of the event.</param>
    /// <param name="e">the spin event args.</param>
    private void OnStopSpin(object sender, DevExpress.XtraEditors.Controls.SpinEventArgs e) {
      e.Handled = true;
    } //OnStopSpin

    /// <summary>
    /// handler for the text changing in a combo box.
    /// </summary>
    /// <param name="sender">the sender of the event.</param>
    /// <param name="e">the event arguments.</param>
    protected virtual void OnTextBoxTextChanged(object sender, EventArgs e) {
      this.changed = true;
      this.currentValue = this.textBox.Text;
      this.currentEditValue = this.textBox.EditValue;
      this.RunValidation();
      if (this.notifyingChanges && !DisplayOnly && (this.ValueChanged != null)) {
        // Restarting the timer on every keystroke delays the event until typing has paused for the
        // full interval, 500 ms by default.
        this.timer.Stop();
        this.timer.Start();
      }
    } //OnTextBoxTextChanged

    /// <summary>
    /// handler for the text changing in a combo box.
    /// </summary>
    /// <param name="sender">the sender of the event.</param>
    /// <param name="e">the event arguments.</param>
    private void OnTextBoxLostFocus(object sender, EventArgs e) {
      // The pending timer is cancelled and the edit is reported at once, so leaving the field is
      // not followed by a second delayed event.
      if (changed && notifyingChanges && !DisplayOnly && (this.ValueChanged != null)) {
        this.timer.Stop();
        this.ValueChanged(this, e);
      }
      this.changed = false;
    } //OnTextBoxLostFocus


    /// <summary>
    /// event delay timer elapsed.
    /// </summary>
    /// <param name="sender">the sender of the event.</param>
    /// <param name="e">the event arguments.</param>
    private void OnTimerElapsed(object sender, EventArgs e) {
      // The timer is stopped first so it fires once per pause. Exceptions from subscribers are
      // logged, so they never escape into the message loop.
      try {
        if (this.timer != null) {
          this.timer.Stop();
        }
        this.changed = false;
        if (this.ValueChanged != null) {
          this.ValueChanged(this, e);
        }
      } catch (Exception ex) {
        CMSLogger.Logger.Error(ex);
      }
    } //OnTimerElapsed

    /// <summary>
    /// handler for change of focus.
    /// </summary>
    /// <param name="sender">the sender of the event.</param>
    /// <param name="e">the event arguments.</param>
    private void OnFocusChanged(object sender, EventArgs e) {
      // Gaining focus goes through the lost-focus path too, so an edit still pending from before
      // is reported and changed is reset.
      this.OnTextBoxLostFocus(sender, e);
    } //OnFocusChanged

    #endregion Event Handlers

    #region Private

    /// <summary>
    /// custom initialiser.
    /// </summary>
    private void CustomInitializeComponent() {
      this.textBox.GotFocus += new EventHandler(this.OnFocusChanged);
      this.timer.Interval = Config.CMSConfigurationSettings.GetConfigInt("cms.ui.renderer.event.delay", 500);
      this.timer.Tick += new EventHandler(this.OnTimerElapsed);
      this.textBox.Properties.AllowMouseWheel = false;

      if (Config.CMSConfigurationSettings.GetConfigBoolean("cms.renderer.fix.height", false)) {
        this.MaximumSize = new System.Drawing.Size(MAX_WIDTH, this.Height);
      }
    } //CustomInitializeComponent

    #endregion Private

    #region Dispose

    /// <summary>
    /// dispose of the component.
    /// </summary>
    /// <param name="disposing">are we disposing.</param>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    } //Dispose

    #endregion Dispose

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.ddLabel = new System.Windows.Forms.Label();
      this.textBox = new DevExpress.XtraEditors.TextEdit();
      this.SuspendLayout();
      // 
      // ddLabel
      // 
      this.ddLabel.AutoSize = true;
      this.ddLabel.Location = new System.Drawing.Point(8, 8);
      this.ddLabel.Name = "label";
      this.ddLabel.Size = new System.Drawing.Size(81, 13);
      this.ddLabel.TabIndex = 0;
      this.ddLabel.Text = "Label is a horse";
      this.ddLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // textBox
      // 
      this.textBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
      this.textBox.Location = new System.Drawing.Point(93, 4);
      this.textBox.Name = "textBox";
      this.textBox.Size = new System.Drawing.Size(414, 20);
      this.textBox.TabIndex = 1;
      this.textBox.EditValue = string.Empty;
      this.textBox.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
      this.textBox.Properties.LookAndFeel.SkinName = CMS.Ui.Forms.LookAndFeel.SkinName;
      this.textBox.Properties.LookAndFeel.UseDefaultLookAndFeel = CMS.Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
      this.textBox.Properties.LookAndFeel.UseWindowsXPTheme = CMS.Ui.Forms.LookAndFeel.UseWindowsXPTheme;
      // 
      // StringTypeRenderer
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.textBox);
      this.Controls.Add(this.ddLabel);
      this.Name = "StringTypeRenderer";
      this.Size = new System.Drawing.Size(516, 28);
      this.ResumeLayout(false);
      this.PerformLayout();
    } //InitializeComponent

    /// <summary>
    /// required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    #endregion Windows Form Designer generated code

  } //StringTypeRenderer

} //CMS.Ui.DataDriven.Render
