using CMS.Ui.DataDriven.Forms;
using System;
using System.Timers;
using System.Windows.Forms;

namespace CMS.Ui.DataDriven.Render {
    public partial class TimeZoneTypeRenderer : CMS.Ui.DataDriven.Render.ADefaultRenderer {

    #region Variables

    protected DevExpress.XtraScheduler.UI.TimeZoneEdit timezoneEdit;
    private ReadOnlyTextBox textLabel = null;

    private bool changed = false;

    private System.ComponentModel.IContainer components = null;

    #endregion

    #region Constructors

    public TimeZoneTypeRenderer() : base() {
      InitializeComponent();

      CustomInitializeComponent();
    }

    #endregion

    #region Events

    /// <summary>
    /// Value changed event
    /// </summary>
    public override event System.EventHandler ValueChanged;

    #endregion

    #region Public Methods

    public override bool Initialise(System.Collections.Hashtable configAttributes) {
      if (!base.Initialise(configAttributes)) {
        return false;
      }
      if (configAttributes == null) {
        return true;
      }
      timezoneEdit.TimeZoneId = TimeZoneInfo.Local.Id;
      timezoneEdit.Properties.LookAndFeel.SkinName = "Blue";
      timezoneEdit.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
      timezoneEdit.Properties.LookAndFeel.UseWindowsXPTheme = true;

      timezoneEdit.TextChanged += new System.EventHandler(OnTextChanged);
      return true;
    }


    public override bool HasUserFocus {
      get {
        return (timezoneEdit.EditorContainsFocus && changed);
      }
    }

    public override bool DisplayOnly {
      get { return displayOnly; }
      set {
        displayOnly = value;
        timezoneEdit.Visible = !value;
        textLabel.Visible = value;
      }
    }

    public override void SetValue(object value, bool notifyChanges) {
      if (!(value is string)) { return; }

      bool oldValue = notifyingChanges;
      notifyingChanges = notifyChanges;

      timezoneEdit.TimeZoneId = ((string)value);
      textLabel.Text = timezoneEdit.Text;

      notifyingChanges = oldValue;
    }

    public override object Value {
      get { return timezoneEdit.TimeZoneId; }
      set { this.SetValue(value, true); }
    }

    public override object CopyValue {
      set { this.Value = (value is string) ? value : null; }
    }

    protected override Control getValueControl() {
      return timezoneEdit;
    }

    public override void SetLocations(int width) {
      base.SetLocations(width);
      textLabel.Location = timezoneEdit.Location;
      textLabel.Size = timezoneEdit.Size;
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// When the text changes notify the listeners.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnTextChanged(object sender, System.EventArgs e) {
      changed = true;
      if (notifyingChanges && !DisplayOnly && ValueChanged != null) {
        ValueChanged(this, e);
      }
    }

    private void OnFocusChanged(object sender, System.EventArgs e) {
      changed = false;
    }


    private void CustomInitializeComponent() {
      textLabel = new CMS.Ui.DataDriven.Forms.ReadOnlyTextBox();
      textLabel.Anchor = timezoneEdit.Anchor;
      textLabel.Location = timezoneEdit.Location;
      textLabel.Name = "textLabel";
      textLabel.Size = timezoneEdit.Size;
      textLabel.TabIndex = timezoneEdit.TabIndex;
      this.Controls.Add(textLabel);

      // Get called when the focus changes
      timezoneEdit.GotFocus += new System.EventHandler(OnFocusChanged);
      timezoneEdit.LostFocus += new System.EventHandler(OnFocusChanged);

      if (CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.renderer.fix.height", false)) {
        this.MaximumSize = new System.Drawing.Size(ADefaultRenderer.MAX_WIDTH, this.Height);
      }
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.ddLabel = new System.Windows.Forms.Label();
      this.timezoneEdit = new DevExpress.XtraScheduler.UI.TimeZoneEdit();
      this.SuspendLayout();
      // 
      // label
      // 
      this.ddLabel.AutoSize = true;
      this.ddLabel.Location = new System.Drawing.Point(8, 8);
      this.ddLabel.Name = "label";
      this.ddLabel.Size = new System.Drawing.Size(81, 13);
      this.ddLabel.TabIndex = 0;
      this.ddLabel.Text = "Label is a horse";
      this.ddLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // timezoneEdit
      // 
      this.timezoneEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                                | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
      this.timezoneEdit.Location = new System.Drawing.Point(93, 4);
      this.timezoneEdit.Name = "textBox";
      this.timezoneEdit.Size = new System.Drawing.Size(414, 20);
      this.timezoneEdit.TabIndex = 1;
      this.timezoneEdit.EditValue = TimeZoneInfo.Local.Id;
      // 
      // StringTypeRenderer
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.timezoneEdit);
      this.Controls.Add(this.ddLabel);
      this.Name = "StringTypeRenderer";
      this.Size = new System.Drawing.Size(516, 28);
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion

    #endregion
  }
}
