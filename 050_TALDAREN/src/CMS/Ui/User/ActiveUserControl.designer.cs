namespace CMS.Ui.User
{
  partial class ActiveUserControl
  {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
      this._activeUsersListView = new System.Windows.Forms.ListView();
      this._userHeader = new System.Windows.Forms.ColumnHeader();
      this._machineHeader = new System.Windows.Forms.ColumnHeader();
      this._logonTimeHeader = new System.Windows.Forms.ColumnHeader();
      this._lastPingTimeHeader = new System.Windows.Forms.ColumnHeader();
      this._selectAllCheckBox = new System.Windows.Forms.CheckBox();
      this._sendMessageButton = new System.Windows.Forms.Button();
      this._logoffUsers = new System.Windows.Forms.Button();
      this._logoffCheckBox = new System.Windows.Forms.CheckBox();
      this._messageTextBox = new System.Windows.Forms.TextBox();
      this._shutdownTime = new System.Windows.Forms.DateTimePicker();
      this._messsagePanel = new System.Windows.Forms.Panel();
      this._messageGroupBox = new System.Windows.Forms.GroupBox();
      this._applicationHeader = new System.Windows.Forms.ColumnHeader();
      this._messsagePanel.SuspendLayout();
      this._messageGroupBox.SuspendLayout();
      this.SuspendLayout();
      // 
      // _activeUsersListView
      // 
      this._activeUsersListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._userHeader,
            this._machineHeader,
            this._applicationHeader,
            this._logonTimeHeader,
            this._lastPingTimeHeader});
      this._activeUsersListView.Dock = System.Windows.Forms.DockStyle.Left;
      this._activeUsersListView.FullRowSelect = true;
      this._activeUsersListView.GridLines = true;
      this._activeUsersListView.Location = new System.Drawing.Point(0, 0);
      this._activeUsersListView.Name = "_activeUsersListView";
      this._activeUsersListView.Size = new System.Drawing.Size(585, 579);
      this._activeUsersListView.TabIndex = 10;
      this._activeUsersListView.UseCompatibleStateImageBehavior = false;
      this._activeUsersListView.View = System.Windows.Forms.View.Details;
      // 
      // _userHeader
      // 
      this._userHeader.Text = "User";
      // 
      // _machineHeader
      // 
      this._machineHeader.Text = "Machine Name";
      // 
      // _logonTimeHeader
      // 
      this._logonTimeHeader.DisplayIndex = 3;
      this._logonTimeHeader.Text = "Logon Time";
      // 
      // _lastPingTimeHeader
      // 
      this._lastPingTimeHeader.DisplayIndex = 4;
      this._lastPingTimeHeader.Text = "Last Ping Time";
      // 
      // _selectAllCheckBox
      // 
      this._selectAllCheckBox.AutoSize = true;
      this._selectAllCheckBox.Dock = System.Windows.Forms.DockStyle.Bottom;
      this._selectAllCheckBox.Location = new System.Drawing.Point(585, 562);
      this._selectAllCheckBox.Name = "_selectAllCheckBox";
      this._selectAllCheckBox.Size = new System.Drawing.Size(167, 17);
      this._selectAllCheckBox.TabIndex = 70;
      this._selectAllCheckBox.Text = "Select/Deselect all";
      this._selectAllCheckBox.UseVisualStyleBackColor = true;
      this._selectAllCheckBox.CheckedChanged += new System.EventHandler(this.selectAllCheckBox_CheckedChanged);
      // 
      // _sendMessageButton
      // 
      this._sendMessageButton.Location = new System.Drawing.Point(58, 191);
      this._sendMessageButton.Name = "_sendMessageButton";
      this._sendMessageButton.Size = new System.Drawing.Size(90, 23);
      this._sendMessageButton.TabIndex = 50;
      this._sendMessageButton.Text = "Send Message";
      this._sendMessageButton.UseVisualStyleBackColor = true;
      this._sendMessageButton.Click += new System.EventHandler(this._sendMessageButton_Click);
      // 
      // _logoffUsers
      // 
      this._logoffUsers.Location = new System.Drawing.Point(62, 232);
      this._logoffUsers.Name = "_logoffUsers";
      this._logoffUsers.Size = new System.Drawing.Size(90, 23);
      this._logoffUsers.TabIndex = 60;
      this._logoffUsers.Text = "Logoff Users";
      this._logoffUsers.UseVisualStyleBackColor = true;
      this._logoffUsers.Click += new System.EventHandler(this._logoffUsers_Click);
      // 
      // _logoffCheckBox
      // 
      this._logoffCheckBox.AutoSize = true;
      this._logoffCheckBox.Location = new System.Drawing.Point(6, 142);
      this._logoffCheckBox.Name = "_logoffCheckBox";
      this._logoffCheckBox.Size = new System.Drawing.Size(101, 17);
      this._logoffCheckBox.TabIndex = 30;
      this._logoffCheckBox.Text = "Logoff message";
      this._logoffCheckBox.UseVisualStyleBackColor = true;
      this._logoffCheckBox.CheckedChanged += new System.EventHandler(this._logoffCheckBox_CheckedChanged);
      // 
      // _messageTextBox
      // 
      this._messageTextBox.Location = new System.Drawing.Point(6, 19);
      this._messageTextBox.MaxLength = 200;
      this._messageTextBox.Multiline = true;
      this._messageTextBox.Name = "_messageTextBox";
      this._messageTextBox.Size = new System.Drawing.Size(142, 116);
      this._messageTextBox.TabIndex = 20;
      // 
      // _shutdownTime
      // 
      this._shutdownTime.CustomFormat = "";
      this._shutdownTime.Enabled = false;
      this._shutdownTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
      this._shutdownTime.Location = new System.Drawing.Point(6, 165);
      this._shutdownTime.Name = "_shutdownTime";
      this._shutdownTime.Size = new System.Drawing.Size(101, 20);
      this._shutdownTime.TabIndex = 40;
      // 
      // _messsagePanel
      // 
      this._messsagePanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this._messsagePanel.Controls.Add(this._messageGroupBox);
      this._messsagePanel.Controls.Add(this._logoffUsers);
      this._messsagePanel.Location = new System.Drawing.Point(591, 0);
      this._messsagePanel.Name = "_messsagePanel";
      this._messsagePanel.Size = new System.Drawing.Size(161, 261);
      this._messsagePanel.TabIndex = 7;
      // 
      // _messageGroupBox
      // 
      this._messageGroupBox.Controls.Add(this._messageTextBox);
      this._messageGroupBox.Controls.Add(this._shutdownTime);
      this._messageGroupBox.Controls.Add(this._sendMessageButton);
      this._messageGroupBox.Controls.Add(this._logoffCheckBox);
      this._messageGroupBox.Location = new System.Drawing.Point(4, 4);
      this._messageGroupBox.Name = "_messageGroupBox";
      this._messageGroupBox.Size = new System.Drawing.Size(154, 222);
      this._messageGroupBox.TabIndex = 7;
      this._messageGroupBox.TabStop = false;
      this._messageGroupBox.Text = "Send Message";
      // 
      // _applicationHeader
      // 
      this._applicationHeader.DisplayIndex = 2;
      this._applicationHeader.Text = "Application";
      // 
      // ActiveUserControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this._messsagePanel);
      this.Controls.Add(this._selectAllCheckBox);
      this.Controls.Add(this._activeUsersListView);
      this.Name = "ActiveUserControl";
      this.Size = new System.Drawing.Size(752, 579);
      this._messsagePanel.ResumeLayout(false);
      this._messageGroupBox.ResumeLayout(false);
      this._messageGroupBox.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.ListView _activeUsersListView;
    private System.Windows.Forms.CheckBox _selectAllCheckBox;
    private System.Windows.Forms.Button _sendMessageButton;
    private System.Windows.Forms.Button _logoffUsers;
    private System.Windows.Forms.CheckBox _logoffCheckBox;
    private System.Windows.Forms.TextBox _messageTextBox;
    private System.Windows.Forms.DateTimePicker _shutdownTime;
    private System.Windows.Forms.Panel _messsagePanel;
    private System.Windows.Forms.GroupBox _messageGroupBox;
    private System.Windows.Forms.ColumnHeader _userHeader;
    private System.Windows.Forms.ColumnHeader _machineHeader;
    private System.Windows.Forms.ColumnHeader _logonTimeHeader;
    private System.Windows.Forms.ColumnHeader _lastPingTimeHeader;
    private System.Windows.Forms.ColumnHeader _applicationHeader;
  }
}
