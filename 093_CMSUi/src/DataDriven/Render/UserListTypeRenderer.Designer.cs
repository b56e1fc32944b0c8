using CMS.Business.DataDriven;
using CMS.Business.User;
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.Forms;

using System.Collections.Generic;
using System.Windows.Forms;

namespace CMS.Ui.DataDriven.Render {
  public class UserListTypeRenderer : CMS.Ui.DataDriven.Render.ADefaultRenderer {

    #region Variables
    private static readonly string MULTI_SELECT_ATTTRIBUTE = "multiselect";

    private UserComboBox _userComboBox;
    private System.ComponentModel.IContainer components = null;

    #endregion

    #region Constructors

    public UserListTypeRenderer() : base() {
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

    public override bool DisplayOnly {
      get { return displayOnly; }
      set {
        displayOnly = value;
        _userComboBox.Enabled = !value;
      }
    }


    public override void SetValue(object value, bool notifyChanges) {
      bool oldNotifyValue = notifyingChanges;

      notifyingChanges = notifyChanges;
      try {
        if (!(value is List<IDDInfoDescriptor>)) { return; }

        List<IDDInfoDescriptor> users = value as List<IDDInfoDescriptor>;
        List<IUserInfo> userInfos = new List<IUserInfo>();

        foreach (IDDInfoDescriptor user in users) {
          IUserInfo info = CMS.Ui.Util.BusinessAdapter.Instance.User.GetUserByID(user.ID);
          if (info != null) {
            userInfos.Add(info);
          }
        }
        _userComboBox.SelectedUsers = userInfos;

      } finally {
        notifyingChanges = oldNotifyValue;
      }
    }

    public override object Value {
      get {
        IDataDrivenModel _model = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.USER);

        List<IUserInfo> users = _userComboBox.SelectedUsers;
        List<IDDInfoDescriptor> value = new List<IDDInfoDescriptor>();

        foreach (IUserInfo user in users) {
          value.Add(new UserInfoDescriptor(user));
        }

        return value;

      }
      set { SetValue(value, true); }
    }

    public override object CopyValue {
      set {
        if (value != null) {
          Value = value;
        }
      }
    }

    public override object MaxValue {
      set { }
    }

    protected override Control getValueControl() {
      return _userComboBox;
    }

    public override bool Initialise(System.Collections.Hashtable configAttributes) {
      if (!base.Initialise(configAttributes)) { return false; }

      SetMultiSelect();

      // Get called when the content is changed
      _userComboBox.UserChanged += new CMS.Ui.Forms.UserChangedHandler(OnSelectedIndexChanged);

      return true;

    }

    /// <summary>
    /// When the index changes notify the listeners
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnSelectedIndexChanged(object sender, UserEventArgs e) {
      RunValidation();
      if (notifyingChanges && !DisplayOnly && (ValueChanged != null)) {
        // Notify the kids
        ValueChanged(this, e);
      }
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Set the combo to multiple selection
    /// </summary>
    private void SetMultiSelect() {
      _userComboBox.MultiSelect = true;
    }

    private void CustomInitializeComponent() {
      _userComboBox.InitializeData(true);
    }

    public override void SetLocations(int width) {
      base.SetLocations(width);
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
      this._userComboBox = new CMS.Ui.Forms.UserComboBox(false);
      this.SuspendLayout();
      // 
      // label
      // 
      this.ddLabel.AutoSize = true;
      this.ddLabel.Location = new System.Drawing.Point(8, 8);
      this.ddLabel.Name = "label";
      this.ddLabel.Size = new System.Drawing.Size(55, 13);
      this.ddLabel.TabIndex = 0;
      this.ddLabel.Text = "Label is a ";
      this.ddLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // textBox
      // 
      this._userComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this._userComboBox.Location = new System.Drawing.Point(93, 4);
      this._userComboBox.Name = "textBox";
      this._userComboBox.Size = new System.Drawing.Size(414, 120);
      this._userComboBox.TabIndex = 1;
      // 
      // UserListTypeRenderer
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this._userComboBox);
      this.Controls.Add(this.ddLabel);
      this.Name = "UserListTypeRenderer";
      this.Size = new System.Drawing.Size(516, 128);
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion
    #endregion
  }
}
