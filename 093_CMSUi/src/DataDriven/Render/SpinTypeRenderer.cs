using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Ui.Preference;
using DevExpress.XtraEditors;
using System.Collections;

namespace CMS.Ui.DataDriven.Render {

  /// <summary>
  /// Integer field renderer over a spin box, with a read-only text box in the same place that
  /// replaces it when the renderer is display only.
  /// </summary>
  public class SpinTypeRenderer : ADefaultRenderer {

    #region Variables

    /// <summary>
    /// enable mouse wheel
    /// </summary>
    public const string ENABLE_MOUSE_WHEEL = "enablemousewheel";

    /// <summary>
    /// the spin box for entering values.
    /// </summary>
    protected SpinEditNoMouseWheel spinBox;

    /// <summary>
    /// a read-only text box for showing the value in display only mode.
    /// </summary>
    private CMS.Ui.DataDriven.Forms.ReadOnlyTextBox textLabel = null;

    /// <summary>
    /// had the text been changed.
    /// </summary>
    bool changed = true;

    /// <summary>
    /// the current edit value.
    /// </summary>
    protected object currentEditValue = null;

    #endregion Variables

    #region Constructors

    /// <summary>
    /// constructor
    /// </summary>
    public SpinTypeRenderer() {
      // The designer controls must exist first, because the custom initialiser copies the spin
      // box's anchor, location, size and tab index onto the read-only text box.
      InitializeComponent();
      CustomInitializeComponent();
      this.ruleEngine = new IntRuleEngine();
    } //SpinTypeRenderer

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

      // The read-only flag is matched against "True" ignoring case. The box stays enabled so its
      // text can still be selected and copied while edits are refused.
      if (configAttributes.ContainsKey(ADefaultRenderer.READONLY) && string.Compare(configAttributes[ADefaultRenderer.READONLY] as string, true.ToString(), true) == 0) {
        this.spinBox.Enabled = true;
        this.spinBox.Properties.ReadOnly = true;
      }

      this.spinBox.Properties.LookAndFeel.SkinName = CMS.Ui.Forms.LookAndFeel.SkinName;
      this.spinBox.Properties.LookAndFeel.UseDefaultLookAndFeel = CMS.Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
      this.spinBox.Properties.LookAndFeel.UseWindowsXPTheme = CMS.Ui.Forms.LookAndFeel.UseWindowsXPTheme;
      // Near is set unconditionally, so it replaces the Far alignment from the designer. A text
      // alignment attribute further down can override it again.
      this.spinBox.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      spinBox.Properties.Appearance.Options.UseTextOptions = true;

      if (configAttributes.ContainsKey(SpinTypeRenderer.ENABLE_MOUSE_WHEEL) && !string.IsNullOrEmpty(configAttributes[SpinTypeRenderer.ENABLE_MOUSE_WHEEL] as string)) {
        // Unlike the read-only flag, this comparison is case-sensitive, so only "True" exactly
        // turns the wheel on. Any other non-empty value turns it off.
        this.spinBox.EnableMouseWheel = string.Compare(Convert.ToString(configAttributes[SpinTypeRenderer.ENABLE_MOUSE_WHEEL]), true.ToString(), false) == 0;
      }

      if (configAttributes.ContainsKey(SpinTypeRenderer.TEXT_ALIGN)) {

        DevExpress.Utils.HorzAlignment textAlignment = DevExpress.Utils.HorzAlignment.Near;
        // Only "middle" and "right" are recognised, ignoring case. Any other value falls back to
        // Near, and a non-string or null attribute throws here.
        string alignment = (configAttributes[SpinTypeRenderer.TEXT_ALIGN] as string).Trim();

        if (string.Compare(alignment, "middle", true) == 0) {
          textAlignment = DevExpress.Utils.HorzAlignment.Center;
        } else if (string.Compare(alignment, "right", true) == 0) {
          textAlignment = DevExpress.Utils.HorzAlignment.Far;
        }

        this.spinBox.Properties.Appearance.TextOptions.HAlignment = textAlignment;
      }

      // Hooked up only after the configuration is applied, so setup changes above raise no value
      // events.
      this.spinBox.TextChanged += new EventHandler(OnTextBoxTextChanged);

      return true;

    } //Initialise

    /// <summary>
    /// /// does the renderer have user focus.
    /// </summary>
    public override bool HasUserFocus {
      // The renderer only claims focus while the editor holds it and changed is set. Any focus
      // gain or loss clears changed, so a focused but untouched box does not count.
      get { return this.spinBox.EditorContainsFocus && this.changed; }
    } //HasUserFocus

    /// <summary>
    /// change read-only status.
    /// </summary>
    public override bool DisplayOnly {
      get { return this.displayOnly; }
      set {
        this.displayOnly = value;
        this.spinBox.Visible = !value;
        this.textLabel.Text = this.spinBox.Text;
        this.textLabel.Visible = value;
      }
    } //DisplayOnly

    /// <summary>
    /// Sets the value for the control, thread-safe.
    /// </summary>
    /// <param name="value">the value to set.</param>
    /// <param name="notifyChanges">whether to notify about changes.</param>
    public override void SetValue(object value, bool notifyChanges) {

      // Null and values that cannot be converted to an int are ignored, leaving the current value
      // in place.
      if (value == null) {
        return;
      }

      int newValue = 0;

      try {
        newValue = Convert.ToInt32(value);
      } catch (Exception) {
        return;
      }

      // A value equal to what the spin box already shows returns early, so no text change and no
      // ValueChanged are raised for it.
      if (newValue < int.MinValue || newValue > int.MaxValue || newValue == Convert.ToInt32(this.spinBox.EditValue)) {
        return;
      }

      // The notify flag is swapped only for the assignment, so the TextChanged handler it triggers
      // sees the caller's choice. The previous setting is then put back.
      bool oldValue = this.notifyingChanges;
      this.notifyingChanges = notifyChanges;
      this.spinBox.EditValue = currentEditValue = newValue;
      this.textLabel.Text = this.spinBox.Text;
      this.notifyingChanges = oldValue;

    } //SetValue

    /// <summary>
    /// value property.
    /// </summary>
    public override object Value {
      // Convert.ToInt32 turns a null current value into 0, so a renderer never given a value
      // reports 0.
      get { return Convert.ToInt32(this.currentEditValue); }
      set { this.SetValue(value, true); }
    } //Value

    /// <summary>
    /// set the copied value.
    /// </summary>
    public override object CopyValue {
      set { this.Value = value; }
    } //CopyValue

    /// <summary>
    /// set the maximum value.
    /// </summary>
    public override object MaxValue {
      set {
      }
    } //MaxValue

    /// <summary>
    /// set the minimum value.
    /// </summary>
    public override object MinValue {
      set { this.spinBox.Properties.MinValue = Convert.ToDecimal(value); }
    } //MinValue

    #endregion Public

    #region Protected

    /// <summary>
    /// the control that has the value displayed within it.
    /// </summary>
    /// <returns>the control that has the value displayed within it.</returns>
    protected override Control getValueControl() {
      return this.spinBox;
    } //getValueControl

    /// <summary>
    /// set the label and value locations.
    /// </summary>
    /// <param name="width">the new width.</param>
    public override void SetLocations(int width) {

      base.SetLocations(width);

      // The read-only text box is laid over the spin box's exact bounds, so toggling DisplayOnly
      // swaps them in place.
      this.textLabel.Location = this.spinBox.Location;
      this.textLabel.Size = this.spinBox.Size;
      return;

    } //SetLocations

    #endregion Protected

    #region Event Handlers

    /// <summary>
    /// handler for the text changing in a combo box.
    /// </summary>
    /// <param name="sender">the sender of the event.</param>
    /// <param name="e">the event arguments.</param>
    protected virtual void OnTextBoxTextChanged(object sender, EventArgs e) {
      this.changed = true;

      int integerValue;
      // Text that parses as an int is stored back as an int. Anything else keeps the last good
      // value, so Value always stays convertible.
      this.currentEditValue = this.spinBox.EditValue = int.TryParse(Convert.ToString(this.spinBox.EditValue), out integerValue) ? integerValue : this.currentEditValue;

      this.RunValidation();
      if (this.notifyingChanges && !DisplayOnly && (this.ValueChanged != null)) {
        this.ValueChanged(this, e);
      }
    } //OnTextBoxTextChanged

    /// <summary>
    /// handler for change of focus.
    /// </summary>
    /// <param name="sender">the sender of the event.</param>
    /// <param name="e">the event arguments.</param>
    private void OnFocusChanged(object sender, EventArgs e) {
      // Runs on both gain and loss of focus, so HasUserFocus only becomes true after an edit made
      // during the current focus.
      this.changed = false;
    } //OnFocusChanged

    #endregion Event Handlers

    #region Private

    /// <summary>
    /// custom initialiser.
    /// </summary>
    private void CustomInitializeComponent() {

      this.textLabel = new CMS.Ui.DataDriven.Forms.ReadOnlyTextBox();
      this.textLabel.Anchor = this.spinBox.Anchor;
      this.textLabel.Location = this.spinBox.Location;
      this.textLabel.Name = "textLabel";
      this.textLabel.Size = this.spinBox.Size;
      this.textLabel.TabIndex = this.spinBox.TabIndex;
      this.Controls.Add(this.textLabel);

      this.spinBox.GotFocus += new EventHandler(this.OnFocusChanged);
      this.spinBox.LostFocus += new EventHandler(this.OnFocusChanged);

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
      this.spinBox = new SpinTypeRenderer.SpinEditNoMouseWheel();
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
      // spinBox
      // 
      this.spinBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
      this.spinBox.Location = new System.Drawing.Point(93, 4);
      this.spinBox.Name = "spinBox";
      this.spinBox.Size = new System.Drawing.Size(414, 20);
      this.spinBox.TabIndex = 1;
      this.spinBox.EditValue = 0;
      this.spinBox.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
      this.spinBox.Properties.Mask.EditMask = "##########";
      this.spinBox.Properties.Mask.UseMaskAsDisplayFormat = true;
      this.spinBox.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      this.spinBox.Text = "0";
      // 
      // SpinTypeRenderer
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.spinBox);
      this.Controls.Add(this.ddLabel);
      this.Name = "SpinTypeRenderer";
      this.Size = new System.Drawing.Size(516, 28);
      this.ResumeLayout(false);
      this.PerformLayout();
    } //InitializeComponent

    /// <summary>
    /// required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    private static string TEXT_ALIGN = "text.alignment";


    /// <summary>
    /// Spin edit whose mouse wheel is off unless enabled, and which can save and restore its value
    /// as a user preference under "oe.ui.spin.&lt;instance&gt;.Value".
    /// </summary>
    public class SpinEditNoMouseWheel : SpinEdit, IPreference
    {
      /// <summary>
      /// enable mouse wheel
      /// </summary>
      private bool enablemousewheel = false;
      private Dictionary<string, object> preferences = null;
      private static string PREFERENCE_SPIN = "oe.ui.spin.";
      public SpinEditNoMouseWheel() : base()
      {
        this.Properties.LookAndFeel.SkinName = CMS.Ui.Forms.LookAndFeel.SkinName;
        this.Properties.LookAndFeel.UseDefaultLookAndFeel = CMS.Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
        this.Properties.LookAndFeel.UseWindowsXPTheme = CMS.Ui.Forms.LookAndFeel.UseWindowsXPTheme;
        this.IsFloat = false;
        
        if (this.Controls.Count > 0)
        {
          // The wheel is intercepted on the inner mask text box, because that child receives wheel
          // messages rather than the outer editor.
          if(this.Controls[0] is TextBoxMaskBox)
          {
            this.Controls[0].MouseWheel += new System.Windows.Forms.MouseEventHandler(OnMouseWheel);
          }
        }
      }
      /// <summary>
      /// enable mouse wheel
      /// </summary>
      public bool EnableMouseWheel {
        get { return this.enablemousewheel; }
        set { this.enablemousewheel = value; }
      } //EnableMouseWheel

      /// <summary>
      /// enable mouse wheel
      /// </summary>
      protected void OnMouseWheel(object sender, MouseEventArgs e) {
        DevExpress.Utils.DXMouseEventArgs args = DevExpress.Utils.DXMouseEventArgs.GetMouseArgs(e);
        // Marking the event handled stops the editor from stepping the value, which is how the
        // wheel is switched off.
        args.Handled = !enablemousewheel;
      }

      public bool IsFloat
      {
        get { return this.Properties.IsFloatValue; }
        set { this.Properties.IsFloatValue = value; }
      }

      public bool SavePreferences(string instance)
      {
        long n1 = DateTime.Now.Ticks;

        this.Preferences = new Dictionary<string, object>();
        try
        {
          // The key ends in "Value" so LoadPreferences can split on '.' and find the property to
          // restore by its last segment.
          this.Preferences.Add(PREFERENCE_SPIN + instance + ".Value", this.Value);
          PreferenceController.Instance.SavePreferences(this.Preferences);
        }
        catch (Exception ex)
        {
          CMSLogger.Logger.Warn("Failed to save radio button preferences", ex);
        }

        CMSLogger.Logger.Debug("Saved user preferences for " + instance + " in " + new TimeSpan(DateTime.Now.Ticks - n1));
        return true;
      }

      public bool LoadPreferences(string instance)
      {
        long n1 = DateTime.Now.Ticks;
        string sPropName = string.Empty;
        string sInstance = PREFERENCE_SPIN + instance;
        this.Preferences = PreferenceController.Instance.ReadPreferences(sInstance);
        foreach (KeyValuePair<string, object> properties in this.Preferences)
        {
          try
          {
            string[] sKeys = properties.Key.ToString().Split('.');
            sPropName = sKeys[sKeys.Length - 1];
            System.Reflection.PropertyInfo pi = this.GetType().GetProperty(sPropName);
            string sWhat = pi.PropertyType.Name;
            // Only decimal properties are restored, and Value is one. Keys whose last segment
            // names no property throw, and that is logged and skipped.
            if(pi.PropertyType.Name == Decimal.Zero.GetType().Name)
            {
              this.GetType().GetProperty(pi.Name).SetValue(this, Decimal.Parse(properties.Value.ToString()), null);
            }
          }
          catch (Exception ex)
          {
            CMSLogger.Logger.Warn("Failed to load panel preference setting: " + properties.Key, ex);
          }
        }
        CMSLogger.Logger.Debug("Loaded user preferences for " + instance + " in " + new TimeSpan(DateTime.Now.Ticks - n1));
        return true;
      }

      public Dictionary<string, object> Preferences
      {
        get { return this.preferences; }
        set { this.preferences = value; }
      }
    }

    #endregion Windows Form Designer generated code

  } //SpinTypeRenderer

} //CMS.Ui.DataDriven.Render
