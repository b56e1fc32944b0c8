using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.Forms;
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using CMS.Business;
using CMS.Business.User;
using CMS.Ui.User;
using CMS.Ui.Util;
namespace CMS.Ui.DataDriven.Render {
  public partial class UserComboTypeRenderer : ADefaultRenderer, IRendererEx {
    #region Properties


    public bool ShowInactiveOption {
      get {
        return this.showInactiveOption;
      }
      set {
        this.showInactiveOption = value;
        this.userComboBox.ShowInactiveOption = value;
      }

    }
    #endregion

    #region Variables

    private bool showInactiveOption = false;
    private static string LOGGED_ON_USER = "loggedOnUser";
    private static string LOGGED_ON_USER_BOOL = "true";
    private static string USERROLE_ATTRIBUTE = "userRole";
    private static string NULLABLE = "nullable";
    private static string SHOW_INACTIVE = "show.inactive";
    private static string DEFAULT_USER_EMPTY = "empty";

    private UserComboBox userComboBox = null;

    private System.Collections.Hashtable configAttributes = null;

    private IUserInfo userInfo = UserInfo.EmptyUser;
    private bool ignoreUserChange = false;

    private System.ComponentModel.IContainer components = null;

    #endregion

    #region Constructors

    public UserComboTypeRenderer()
      : base() {
      InitializeComponent();
    }

    [global::System.Serializable]
    public class EmptyUserBasicRuleEngine : IRuleEngine {
      #region Variables
      readonly string BASIC_ERROR_STRING = "{0} value cannot be empty.";
      #endregion

      #region Interface Implementation

      public bool Initialise(Hashtable attributes) {
        return true;
      }

      public bool Run(IDataDrivenInfo info, IDataDrivenAttribute attribute, bool mandatory, System.Collections.ArrayList errorStrings) {
        if (attribute == null) { return false; }

        bool result = true;
        if (mandatory) {
          if ((attribute.Value == null) ||
              !(attribute.Value is IUserInfo) ||
              ((attribute.Value as IUserInfo).ID == UserInfo.EmptyUser.ID)
              ) {
            result = false;
          }
        }

        if (!result) {
          errorStrings.Add(string.Format(BASIC_ERROR_STRING, attribute.Model.Name));
        }

        return result;
      }

      #endregion
    }

    #endregion

    #region Events

    /// <summary>
    /// Value changed event
    /// </summary>
    public override event System.EventHandler ValueChanged;

    #endregion

    #region Public Methods
    public override void SetValue(object value, bool notifyChanges) {
      if (value == null) { return; }

      bool oldValue = notifyingChanges;
      notifyingChanges = notifyChanges;

      try {
        if (value is string) {
          SetDefaultUser(value as string);

        } else if (value is IUserInfo) {
          userInfo = value as IUserInfo;

          if (userInfo.ID == UserInfo.EmptyUser.ID) {
            userComboBox.SelectedUser = null;
            return;
          }

          bool userMatched = false;
          foreach (IUserInfo ui in userComboBox.Items) {
            if (ui.ID == userInfo.ID) {
              userComboBox.SelectedUser = ui;
              userMatched = true;
              break;
            }
          }

          if (!userMatched && !userInfo.Active) {
            ignoreUserChange = true;
            userComboBox.SelectedUser = userInfo;
            ignoreUserChange = false;
            userMatched = true;
          }

        } else {
          SetDefaultUser(DEFAULT_USER_EMPTY);
        }

      }
      finally {
        notifyingChanges = oldValue;
      }
    }

    public override object Value {
      get { return userInfo; }
      set { this.SetValue(value, true); }
    }

    public override object CopyValue {
      set { this.Value = (value is string) ? value : string.Empty; }
    }

    public string ToDisplayValue(IDataDrivenAttribute attribute, IDataDrivenInfo info) {
      if (attribute.Value is IUserInfo) {
        return (attribute.Value as IUserInfo).FriendlyName;

      } else if (attribute.Value is System.Int32) {
        IUserInfo targetUser = UserSessionProxy.Instance.GetUserByID((int)attribute.Value);
        return (targetUser == null) ? string.Empty : targetUser.FriendlyName;

      } else {
        return string.Empty;
      }
    }

    protected override Control getValueControl() {
      return this.userComboBox;
    }

    public override bool DisplayOnly {
      get { return displayOnly; }
      set {
        if (configAttributes.ContainsKey(READONLY) && (string.Compare(configAttributes[READONLY] as string, bool.TrueString, true) == 0)) {
          value = true;
        }
        displayOnly = value;
        userComboBox.ReadOnly = displayOnly;
      }
    }

    public override bool Initialise(Hashtable configAttributes) {

      if (!base.Initialise(configAttributes)) { return false; }

      this.configAttributes = configAttributes;
      if (this.configAttributes.ContainsKey(USERROLE_ATTRIBUTE) && !string.IsNullOrEmpty((String)configAttributes[USERROLE_ATTRIBUTE])) {
        String userRole = this.configAttributes[USERROLE_ATTRIBUTE] as string;
        if (!string.IsNullOrEmpty(userRole)) {
          this.userComboBox.InitializeData(userRole);
        }
      }

      if (this.configAttributes.ContainsKey(SHOW_INACTIVE) && !string.IsNullOrEmpty((string)configAttributes[SHOW_INACTIVE])) {
        if (!this.userComboBox.ShowInactiveOption) {
          String showInactive = this.configAttributes[SHOW_INACTIVE] as string;
          if (!string.IsNullOrEmpty(showInactive)) {
            this.userComboBox.ShowInactiveOption = showInactive.ToLower() == "true";
          }
        }
      }


      this.userComboBox.AllowEmpty = this.configAttributes.ContainsKey(NULLABLE);

      if (attributeModel != null) {
        if ((attributeModel.RuleClass == null) || (string.IsNullOrEmpty(attributeModel.RuleClass.ClassName))) {
          ruleEngine = new EmptyUserBasicRuleEngine();
        }
      }

      userComboBox.UserChanged += new CMS.Ui.Forms.UserChangedHandler(OnSelectedIndexChanged);
      return true;
    }
    #endregion

    #region Private Methods

    /// <summary>
    /// When the index changes notify the listeners
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnSelectedIndexChanged(object sender, UserEventArgs e) {
      if (!ignoreUserChange) {
        this.userInfo = (e.User != null) ? e.User : UserInfo.EmptyUser;
      }
      RunValidation();
      if (notifyingChanges && !DisplayOnly && (ValueChanged != null)) {
        ValueChanged(this, new EventArgs());
      }
    }

    private void SetDefaultUser(string defaultUser) {
      try {
        IUserInfo targetUser = null;

        if (string.IsNullOrEmpty(defaultUser) || (string.Compare(DEFAULT_USER_EMPTY, defaultUser, true) == 0)) {
          targetUser = UserInfo.EmptyUser;
        } else if (string.Compare(defaultUser, LOGGED_ON_USER, true) == 0 || string.Compare(defaultUser, LOGGED_ON_USER_BOOL, true) == 0) {
          targetUser = Authentication.Instance.LoggedOnUser;
        } else {
          ArrayList users = IteratorUtil.GetAllAndRelease(UserSessionProxy.Instance.GetAllActiveUsers());
          foreach (IUserInfo ui in users) {
            if ((string.Compare(ui.Name, defaultUser, true) == 0) || (string.Compare(ui.FriendlyName, defaultUser, true) == 0)) {
              targetUser = ui;
              break;
            }
          }
        }

        if (targetUser != null) {
          this.SetValue(targetUser, notifyingChanges);
        } else if (userComboBox.Items.Count > 0) {
          // This will mean that something is always first
          // as we dont currently care what this is
          this.SetValue(userComboBox.Items[0], notifyingChanges);
        }
      }
      catch (Exception x) {
        CMS.Business.Util.CMSLogger.Logger.Error(x);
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
      // userComboBox
      // 
      this.userComboBox = new UserComboBox(false);
      this.userComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                                | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
      this.userComboBox.Location = new System.Drawing.Point(93, 4);
      this.userComboBox.Size = new System.Drawing.Size(414, 20);
      this.userComboBox.Name = "userComboBox";
      this.userComboBox.TabIndex = 0;
      if (CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.renderer.fix.height", false)) {
        this.MaximumSize = new System.Drawing.Size(ADefaultRenderer.MAX_WIDTH, this.Height);
      }

      // 
      // UserComboTypeRenderer
      // 
      this.Controls.Add(this.ddLabel);
      this.Controls.Add(this.userComboBox);
      this.Name = "UserComboTypeRenderer";
      this.Size = new System.Drawing.Size(516, 28);
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion

    #endregion
  }
}
