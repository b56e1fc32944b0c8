/*
 * Loads the enterprise-wide SMTP settings into an editor, lets the user change them, saves them
 * back and can send a test email with the values on screen. LoadSettings reads the
 * "SMTPSettings"/"Global" entry through ConfigurationService, unpacks it into _config, fills the
 * controls and binds the per-function grid to _config.FunctionsSMTPConfigs. Commit validates,
 * builds a new SMTPConfig from the controls with SMTPConfigFromUI, packs and saves it, then calls
 * LoadSettings again. Passwords typed into the grid are replaced with their EncryptPassword()
 * result as soon as the cell changes. The test button asks for a recipient in a modal dialog, then
 * sends on a worker thread that marshals back to the UI thread to read the controls.
 */
using System;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using System.Windows.Forms;
using SelbeRa.Accounting.Resources;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Domain.Constants;
using LANBEREX.Infrastructure.Library.Configuration;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Configuration;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts;
using Common.Logging;
using DevExpress.XtraGrid.Views.Base;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using DevExpress.XtraGrid.Views.Grid;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Collections;
using Microsoft.Practices.CompositeUI.SmartParts;
using BaseView = LANBEREX.SmartClient.Infrastructure.Library.Views.BaseView;

namespace LANBEREX.SmartClient.Accounting.Views
{
	/// <summary>
	/// LoadSettings must run before Commit or a test send, because SMTPConfigFromUI reads
	/// _config.FunctionsSMTPConfigs and _config is null until then.
	/// </summary>
	[SmartPart]
	public class MessagingConfigView : BaseView, ISettingsItemView, ICommitableView
	{
		/// <summary>
		/// The grid edits this object's FunctionsSMTPConfigs list directly, so unsaved grid changes
		/// live here until Commit stores a deep copy or LoadSettings replaces it.
		/// </summary>
		private SMTPConfig _config;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.BindingSource disbursementCategoryBindingSource;
		private DevExpress.XtraEditors.GroupControl groupControl1;
		private DevExpress.XtraEditors.LabelControl labelControl2;
		private DevExpress.XtraEditors.TextEdit smtpHostTextEdit;
		private DevExpress.XtraEditors.LabelControl labelControl4;
		private DevExpress.XtraEditors.TextEdit smtpPortTextEdit;
		private DevExpress.XtraEditors.SimpleButton testEmailButton;
		private DevExpress.XtraEditors.LabelControl labelControl5;
		private DevExpress.XtraEditors.TextEdit smtpDomainTextEdit;
		private DevExpress.XtraEditors.CheckEdit saveBackCheckEdit;
		private DevExpress.XtraGrid.GridControl functionSmtpConfigGridControl;
		private DevExpress.XtraGrid.Views.Grid.GridView functionEmailGridView;
		private DevExpress.XtraGrid.Columns.GridColumn functionGridColumn;
		private DevExpress.XtraGrid.Columns.GridColumn emailGridColumn;
		private DevExpress.XtraGrid.Columns.GridColumn userGridColumn;
		private DevExpress.XtraGrid.Columns.GridColumn passGridColumn;
		private System.Windows.Forms.BindingSource functionTypeBindingSource;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private DevExpress.XtraEditors.LabelControl labelControl3;
		private DevExpress.XtraEditors.ComboBoxEdit functionsComboBoxEdit;
		private DevExpress.XtraEditors.CheckEdit useAuthCheckEdit;
		private DevExpress.XtraEditors.CheckEdit remittanceEmailCheckEdit;
		private DevExpress.XtraEditors.PanelControl panelControl1;
		private DevExpress.XtraEditors.GroupControl remittanceEmailGroupControl;
		private DevExpress.XtraEditors.LabelControl labelControl7;
		private DevExpress.XtraEditors.MemoEdit remittanceSubjectMemoEdit;
		private DevExpress.XtraEditors.LabelControl labelControl6;
		private DevExpress.XtraEditors.MemoEdit remittanceBodyMemoEdit;
		/// <summary>
		/// Grid cell editor for the Password column that shows each character as '*'.
		/// </summary>
		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit passwordTextEdit;

		public MessagingConfigView()
		{
			InitializeComponent();
		}

        public void LoadSettings()
	    {
            // Removing the handler here and adding it back at the end keeps one CellValueChanged
            // subscription, including the one from InitializeComponent, however often LoadSettings
            // runs.
            functionEmailGridView.CellValueChanged -= functionEmailGridView_CellValueChanged;
		    ConfigurationSetting configuration = ConfigurationService.GetConfig(ConfigScopeType.Enterprise, "SMTPSettings", "Global", null);
		    // With no stored entry a blank config is used; the text and check controls keep
		    // whatever they already show, while the grid binds to the new, empty configuration's
		    // list.
		    if (configuration == null)
		    {
                _config = new SMTPConfig();
		    }
		    else
		    {
                _config = ConfigurationUtils.Unpack<SMTPConfig>(configuration.ConfigData);
                smtpHostTextEdit.Text = _config.SmtpHost;                
                // A missing port shows as empty text, which SMTPConfigFromUI turns back into null.
                smtpPortTextEdit.Text =  _config.SmtpPort.HasValue ? _config.SmtpPort.ToString() : "";                
                smtpDomainTextEdit.Text = _config.SmtpDomain;
                saveBackCheckEdit.Checked = _config.FileBackIfPossible.GetValueOrDefault();
                remittanceEmailCheckEdit.Checked = _config.SendRemittanceEmailToSupplier.GetValueOrDefault();
                // Authentication is on when the stored value is unset, while the two other flags
                // default to off.
                useAuthCheckEdit.Checked = _config.UseAuthentication.GetValueOrDefault(true);
                remittanceBodyMemoEdit.Text = _config.RemittanceAdviceBody;
                remittanceSubjectMemoEdit.Text = _config.RemittanceAdviceSubject;
		    }
            functionSmtpConfigGridControl.DataSource = _config.FunctionsSMTPConfigs;
            functionEmailGridView.CustomDrawCell += FunctionEmailGridView_CustomDrawCell;
            functionEmailGridView.CellValueChanged += functionEmailGridView_CellValueChanged;
	    }

        /// <summary>
        /// Changes only the drawn text of the Function column: the row's FunctionEnum is cast to
        /// SMTPConfig.Functions and shown by its display name, and the bound value stays as it is.
        /// </summary>
        private void FunctionEmailGridView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
	    {
            var view = sender as GridView;
            if (view != null && e.Column.Name.Equals("functionGridColumn", StringComparison.OrdinalIgnoreCase))
            {
                var functionConfig = view.GetRow(e.RowHandle) as SMTPConfig.FunctionSMTPConfig;
                if(functionConfig != null)
                {
                    e.DisplayText = ((SMTPConfig.Functions)functionConfig.FunctionEnum).GetDisplayName();
                }
            }
	    }

	    public override bool ValidateChildren()
	    {
	        return base.ValidateChildren();
	    }

	    /// <summary>
	    /// Returns false without saving when validation fails or when building or saving throws.
	    /// For example, port text "25a" makes int.Parse throw, the message is shown and nothing is
	    /// stored.
	    /// </summary>
	    public bool Commit()
	    {
	        if (!ValidateChildren())
	        {
	            return false;
	        }
	        try
            {                                                    
                SMTPConfig config = SMTPConfigFromUI();
                ConfigurationService.SaveConfig(ConfigScopeType.Enterprise, "SMTPSettings", "Global",
                                                    ConfigurationUtils.Pack(config));
            }
            catch (Exception e)
            {
                MessageBoxService.Show(e.Message, "Messaging Config");
                return false;
            }
            
            // Reloading re-reads the saved entry so _config and the grid match what was just
            // stored.
            LoadSettings();
	        return true;
	    }

        public void Cancel()
        {

        }

	    /// <summary>
	    /// Must run on the UI thread because it reads the controls. Host and domain are trimmed but
	    /// the remittance subject and body are not; an empty port becomes null, and any other text
	    /// goes through int.Parse, which throws on non-numeric or out-of-range input.
	    /// </summary>
	    private SMTPConfig SMTPConfigFromUI()
	    {
	        // Create and copy to avoid change forward reference problem with grid view (a grid data source binding issue).
	        var functionSMTPConfigs = _config.FunctionsSMTPConfigs.DeepClone();
	        // We want in memory change not to be really updated on sever config.
            return new SMTPConfig()
                              {
                                 SmtpHost = smtpHostTextEdit.Text.Trim(),
                                 SmtpPort = !string.IsNullOrEmpty(smtpPortTextEdit.Text) ? int.Parse(smtpPortTextEdit.Text) : null,
                                 SmtpDomain = smtpDomainTextEdit.Text.Trim(),
                                 UseAuthentication = useAuthCheckEdit.Checked,
                                 FileBackIfPossible = saveBackCheckEdit.Checked,
            SendRemittanceEmailToSupplier = remittanceEmailCheckEdit.Checked,
                                 FunctionsSMTPConfigs = functionSMTPConfigs,
                RemittanceAdviceBody = remittanceBodyMemoEdit.Text,
                                 RemittanceAdviceSubject = remittanceSubjectMemoEdit.Text
                              };
	    }

	    private async void testEmailButton_Click(object sender, EventArgs e)
	    {
	        if (string.IsNullOrEmpty(functionsComboBoxEdit.SelectedItem.ToString()))
	        {
	            MessageBoxService.Show("Please select a function configuration to test.", "Send Test Email",
	                                   MessageBoxButtons.OK, MessageBoxIcon.Information);
	            return;
	        }
	        // Only an OK result from the dialog leads to a send; any other result ends the handler
	        // silently.
	        MessagingEmailTestDialog configDialog = WorkItem.SmartParts.AddNew<MessagingEmailTestDialog>();
			WorkItem.Workspaces["ModalWindows"].Show(configDialog, new WindowSmartPartInfo { Title = "SMTP Test", Modal = true });
	        if (configDialog.DialogResult == DialogResult.OK)
	        {
	            try
	            {
	                // The function name is read here on the UI thread, before the work moves to a
	                // background thread.
	                string selectedFunction = functionsComboBoxEdit.SelectedItem.ToString();
	                // Awaiting keeps the UI responsive during the send; the message boxes below
	                // then run after the await, and exceptions from the send, including parse
	                // errors raised inside the marshalled SMTPConfigFromUI call, reach the catch
	                // block.
	                MessageStatusInfo messageStatus = await  Task.Run(() => SendTestEmail(configDialog.TestEmailAddress, selectedFunction));
	                if (messageStatus.Status == MessageStatus.Success)
	                {
	                    MessageBoxService.Show("Test email has been sent. Please check the mailbox of the specified email to see if you've received it.", "Send Test Email",
	                                           MessageBoxButtons.OK, MessageBoxIcon.Information);
	                }
	                else
	                {
	                    MessageBoxService.Show("Failed to send test email: " + messageStatus.StatusMessage, "Send Test Email",
	                                           MessageBoxButtons.OK, MessageBoxIcon.Warning);
	                }
	            }
	            catch (Exception p)
	            {
	                MessageBoxService.Show("Failed to send test email: " + p.Message, "Send Test Email",
	                                       MessageBoxButtons.OK, MessageBoxIcon.Warning);
	            }
	        }
	    }

	    /// <summary>
	    /// Runs on a worker thread and tests the unsaved on-screen settings, not the stored ones,
	    /// using the given function's credentials.
	    /// </summary>
	    private MessageStatusInfo SendTestEmail(string recipient, string function)
	    {
	        var emailMyTestAddress = new EMailMessage
	                                     {
	                                         To = new string[] {recipient},
	                                         Subject = "IxmeVex Test Email",
	                                         Body = "<p>This is an automated test message sent by the IxmeVex SMTP Mailer.</p>",
	                                         IsBodyHtml = true,
	                                         FileToObjectType = string.Empty,
	                                         Function = function
	                                     };
	        // Invoke runs SMTPConfigFromUI on the UI thread and blocks this worker until it
	        // returns, since controls may only be read from the thread that created them.
	        SMTPConfig configToTest = (SMTPConfig)Invoke(new Func<SMTPConfig>(SMTPConfigFromUI));
	        configToTest.FileBackIfPossible = configToTest.SendRemittanceEmailToSupplier = false; // not filing back so don't need these params
	        return MessagingService.SendMailWithSpecificSettings(emailMyTestAddress, configToTest);
	    }

        /// <summary>
        /// These properties are filled in by the CompositeUI container through the
        /// ServiceDependency attribute.
        /// </summary>
        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }
         
        [ServiceDependency]
        public IReportRegistryService ReportRegistry { get; set; }

        [ServiceDependency]
        public IMessageBoxService MessageBoxService { get; set; }

	    [ServiceDependency]
        public IMessagingService MessagingService { get; set; }

	    /// <summary>
	    /// Only edits in the Password column are handled; the typed text is overwritten with its
	    /// encrypted form in the same cell.
	    /// </summary>
	    private void functionEmailGridView_CellValueChanged(object sender, CellValueChangedEventArgs e)
	    {
	        var view = sender as GridView;
            if (view != null && e.Column.Name.Equals("passGridColumn", StringComparison.OrdinalIgnoreCase))
            {
                // The handler is detached while writing back, because SetRowCellValue raises
                // CellValueChanged again and would otherwise encrypt the already encrypted value
                // over and over.
                functionEmailGridView.CellValueChanged -= functionEmailGridView_CellValueChanged;
                view.SetRowCellValue(e.RowHandle, e.Column, e.Value.ToString().EncryptPassword());
                functionEmailGridView.CellValueChanged += functionEmailGridView_CellValueChanged;
            }
	    }

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. It wires testEmailButton_Click and the grid's CellValueChanged handler,
		/// and gives the grid only a type as its DataSource, which LoadSettings replaces with the
		/// real list. The columns bind to Function (read-only), SmtpFromEmail, SmtpUserName and
		/// SmtpPassword, and the test combo offers six fixed function names and starts at
		/// "General".
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MessagingConfigView));
			DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem3 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem3 = new DevExpress.Utils.ToolTipItem();
			this.passwordTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
			this.disbursementCategoryBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
			this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
			this.testEmailButton = new DevExpress.XtraEditors.SimpleButton();
			this.remittanceEmailCheckEdit = new DevExpress.XtraEditors.CheckEdit();
			this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
			this.saveBackCheckEdit = new DevExpress.XtraEditors.CheckEdit();
			this.functionsComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
			this.remittanceEmailGroupControl = new DevExpress.XtraEditors.GroupControl();
			this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
			this.remittanceSubjectMemoEdit = new DevExpress.XtraEditors.MemoEdit();
			this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
			this.remittanceBodyMemoEdit = new DevExpress.XtraEditors.MemoEdit();
			this.useAuthCheckEdit = new DevExpress.XtraEditors.CheckEdit();
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			this.functionSmtpConfigGridControl = new DevExpress.XtraGrid.GridControl();
			this.functionEmailGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.functionGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.emailGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.userGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.passGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
			this.smtpDomainTextEdit = new DevExpress.XtraEditors.TextEdit();
			this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
			this.smtpPortTextEdit = new DevExpress.XtraEditors.TextEdit();
			this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
			this.smtpHostTextEdit = new DevExpress.XtraEditors.TextEdit();
			this.functionTypeBindingSource = new System.Windows.Forms.BindingSource(this.components);
			((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.passwordTextEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.disbursementCategoryBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
			this.groupControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
			this.panelControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.remittanceEmailCheckEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.saveBackCheckEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.functionsComboBoxEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.remittanceEmailGroupControl)).BeginInit();
			this.remittanceEmailGroupControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.remittanceSubjectMemoEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.remittanceBodyMemoEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.useAuthCheckEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.functionSmtpConfigGridControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.functionEmailGridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.smtpDomainTextEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.smtpPortTextEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.smtpHostTextEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.functionTypeBindingSource)).BeginInit();
			this.SuspendLayout();
			// 
			// passwordTextEdit
			// 
			this.passwordTextEdit.AutoHeight = false;
			this.passwordTextEdit.Name = "passwordTextEdit";
			this.passwordTextEdit.PasswordChar = '*';
			// 
			// disbursementCategoryBindingSource
			// 
			this.disbursementCategoryBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedDisbursementCategory);
			// 
			// groupControl1
			// 
			this.groupControl1.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.groupControl1.AppearanceCaption.Options.UseFont = true;
			this.groupControl1.Controls.Add(this.panelControl1);
			this.groupControl1.Controls.Add(this.remittanceEmailGroupControl);
			this.groupControl1.Controls.Add(this.useAuthCheckEdit);
			this.groupControl1.Controls.Add(this.labelControl1);
			this.groupControl1.Controls.Add(this.functionSmtpConfigGridControl);
			this.groupControl1.Controls.Add(this.labelControl5);
			this.groupControl1.Controls.Add(this.smtpDomainTextEdit);
			this.groupControl1.Controls.Add(this.labelControl4);
			this.groupControl1.Controls.Add(this.smtpPortTextEdit);
			this.groupControl1.Controls.Add(this.labelControl2);
			this.groupControl1.Controls.Add(this.smtpHostTextEdit);
			this.groupControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupControl1.Location = new System.Drawing.Point(0, 0);
			this.groupControl1.Name = "groupControl1";
			this.groupControl1.Size = new System.Drawing.Size(668, 522);
			this.groupControl1.TabIndex = 2;
			this.groupControl1.Text = "SMTP";
			// 
			// panelControl1
			// 
			this.panelControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.panelControl1.Controls.Add(this.testEmailButton);
			this.panelControl1.Controls.Add(this.remittanceEmailCheckEdit);
			this.panelControl1.Controls.Add(this.labelControl3);
			this.panelControl1.Controls.Add(this.saveBackCheckEdit);
			this.panelControl1.Controls.Add(this.functionsComboBoxEdit);
			this.panelControl1.Location = new System.Drawing.Point(295, 286);
			this.panelControl1.Name = "panelControl1";
			this.panelControl1.Size = new System.Drawing.Size(368, 192);
			this.panelControl1.TabIndex = 49;
			// 
			// testEmailButton
			// 
			this.testEmailButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.testEmailButton.Location = new System.Drawing.Point(288, 87);
			this.testEmailButton.Name = "testEmailButton";
			this.testEmailButton.Size = new System.Drawing.Size(75, 23);
			this.testEmailButton.TabIndex = 38;
			this.testEmailButton.Text = "Test...";
			this.testEmailButton.Click += new System.EventHandler(this.testEmailButton_Click);
			// 
			// remittanceEmailCheckEdit
			// 
			this.remittanceEmailCheckEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.remittanceEmailCheckEdit.Location = new System.Drawing.Point(-110, 31);
			this.remittanceEmailCheckEdit.Name = "remittanceEmailCheckEdit";
			this.remittanceEmailCheckEdit.Properties.Caption = "Email suppliers with remittance advice on payment posting";
			this.remittanceEmailCheckEdit.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.remittanceEmailCheckEdit.Size = new System.Drawing.Size(473, 20);
			toolTipTitleItem1.Text = "Automatically Send Remittance Advice to Supplier";
			toolTipItem1.LeftIndent = 6;
			toolTipItem1.Text = "Specifies if the system should automatically email the supplier with the payment advice PDF generated on posting a payment for a purchase";
			superToolTip1.Items.Add(toolTipTitleItem1);
			superToolTip1.Items.Add(toolTipItem1);
			this.remittanceEmailCheckEdit.SuperTip = superToolTip1;
			this.remittanceEmailCheckEdit.TabIndex = 46;
			// 
			// labelControl3
			// 
			this.labelControl3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.labelControl3.Location = new System.Drawing.Point(81, 64);
			this.labelControl3.Name = "labelControl3";
			this.labelControl3.Size = new System.Drawing.Size(98, 13);
			this.labelControl3.TabIndex = 45;
			this.labelControl3.Text = "Email config to test :";
			// 
			// saveBackCheckEdit
			// 
			this.saveBackCheckEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.saveBackCheckEdit.Location = new System.Drawing.Point(57, 5);
			this.saveBackCheckEdit.Name = "saveBackCheckEdit";
			this.saveBackCheckEdit.Properties.Caption = "File Remittance emails back to client/matter if available";
			this.saveBackCheckEdit.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.saveBackCheckEdit.Size = new System.Drawing.Size(306, 20);
			toolTipTitleItem2.Text = "File Remittance emails back to client/matter if available";
			toolTipItem2.LeftIndent = 6;
			toolTipItem2.Text = "Specifies if the system should automatically file Remittance Advice emails back to client/matter if available";
			superToolTip2.Items.Add(toolTipTitleItem2);
			superToolTip2.Items.Add(toolTipItem2);
			this.saveBackCheckEdit.SuperTip = superToolTip2;
			this.saveBackCheckEdit.TabIndex = 41;
			// 
			// functionsComboBoxEdit
			// 
			this.functionsComboBoxEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.functionsComboBoxEdit.EditValue = "General";
			this.functionsComboBoxEdit.Location = new System.Drawing.Point(225, 61);
			this.functionsComboBoxEdit.Name = "functionsComboBoxEdit";
			this.functionsComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.functionsComboBoxEdit.Properties.Items.AddRange(new object[] {
			"General",
			"DebtorPlan",
			"Statement",
			"DistributeInvoice",
			"PurchaseLedger",
			"WebPortal"});
			this.functionsComboBoxEdit.Size = new System.Drawing.Size(138, 20);
			this.functionsComboBoxEdit.TabIndex = 44;
			// 
			// remittanceEmailGroupControl
			// 
			this.remittanceEmailGroupControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.remittanceEmailGroupControl.Controls.Add(this.labelControl7);
			this.remittanceEmailGroupControl.Controls.Add(this.remittanceSubjectMemoEdit);
			this.remittanceEmailGroupControl.Controls.Add(this.labelControl6);
			this.remittanceEmailGroupControl.Controls.Add(this.remittanceBodyMemoEdit);
			this.remittanceEmailGroupControl.Location = new System.Drawing.Point(21, 286);
			this.remittanceEmailGroupControl.Name = "remittanceEmailGroupControl";
			this.remittanceEmailGroupControl.Size = new System.Drawing.Size(268, 192);
			this.remittanceEmailGroupControl.TabIndex = 48;
			this.remittanceEmailGroupControl.Text = "Remittance Email Content";
			// 
			// labelControl7
			// 
			this.labelControl7.Location = new System.Drawing.Point(5, 87);
			this.labelControl7.Name = "labelControl7";
			this.labelControl7.Size = new System.Drawing.Size(51, 13);
			this.labelControl7.TabIndex = 3;
			this.labelControl7.Text = "Email Body";
			// 
			// remittanceSubjectMemoEdit
			// 
			this.remittanceSubjectMemoEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.remittanceSubjectMemoEdit.Location = new System.Drawing.Point(6, 47);
			this.remittanceSubjectMemoEdit.Name = "remittanceSubjectMemoEdit";
			this.remittanceSubjectMemoEdit.Size = new System.Drawing.Size(257, 30);
			this.remittanceSubjectMemoEdit.TabIndex = 2;
			// 
			// labelControl6
			// 
			this.labelControl6.Location = new System.Drawing.Point(6, 27);
			this.labelControl6.Name = "labelControl6";
			this.labelControl6.Size = new System.Drawing.Size(63, 13);
			this.labelControl6.TabIndex = 1;
			this.labelControl6.Text = "Email Subject";
			// 
			// remittanceBodyMemoEdit
			// 
			this.remittanceBodyMemoEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.remittanceBodyMemoEdit.Location = new System.Drawing.Point(5, 106);
			this.remittanceBodyMemoEdit.Name = "remittanceBodyMemoEdit";
			this.remittanceBodyMemoEdit.Size = new System.Drawing.Size(258, 76);
			this.remittanceBodyMemoEdit.TabIndex = 0;
			// 
			// useAuthCheckEdit
			// 
			this.useAuthCheckEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.useAuthCheckEdit.Location = new System.Drawing.Point(513, 101);
			this.useAuthCheckEdit.Name = "useAuthCheckEdit";
			this.useAuthCheckEdit.Properties.Caption = "Use Authentication";
			this.useAuthCheckEdit.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.useAuthCheckEdit.Size = new System.Drawing.Size(150, 20);
			toolTipTitleItem3.Text = "Use Authentication";
			toolTipItem3.LeftIndent = 6;
			toolTipItem3.Text = "Specifies whether system should use SMTP authentication when sending an email";
			superToolTip3.Items.Add(toolTipTitleItem3);
			superToolTip3.Items.Add(toolTipItem3);
			this.useAuthCheckEdit.SuperTip = superToolTip3;
			this.useAuthCheckEdit.TabIndex = 42;
			// 
			// labelControl1
			// 
			this.labelControl1.Location = new System.Drawing.Point(21, 127);
			this.labelControl1.Name = "labelControl1";
			this.labelControl1.Size = new System.Drawing.Size(110, 13);
			this.labelControl1.TabIndex = 43;
			this.labelControl1.Text = "Function Email Settings";
			// 
			// functionSmtpConfigGridControl
			// 
			this.functionSmtpConfigGridControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.functionSmtpConfigGridControl.DataSource = typeof(LANBEREX.Infrastructure.Interface.Configuration.SMTPConfig.FunctionSMTPConfig);
			this.functionSmtpConfigGridControl.Location = new System.Drawing.Point(21, 146);
			this.functionSmtpConfigGridControl.MainView = this.functionEmailGridView;
			this.functionSmtpConfigGridControl.Name = "functionSmtpConfigGridControl";
			this.functionSmtpConfigGridControl.Size = new System.Drawing.Size(642, 134);
			this.functionSmtpConfigGridControl.TabIndex = 42;
			this.functionSmtpConfigGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
			this.functionEmailGridView});
			// 
			// functionEmailGridView
			// 
			this.functionEmailGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
			this.functionGridColumn,
			this.emailGridColumn,
			this.userGridColumn,
			this.passGridColumn});
			this.functionEmailGridView.GridControl = this.functionSmtpConfigGridControl;
			this.functionEmailGridView.Name = "functionEmailGridView";
			this.functionEmailGridView.OptionsView.ShowGroupPanel = false;
			this.functionEmailGridView.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.functionEmailGridView_CellValueChanged);
			// 
			// functionGridColumn
			// 
			this.functionGridColumn.Caption = "Function";
			this.functionGridColumn.FieldName = "Function";
			this.functionGridColumn.Name = "functionGridColumn";
			this.functionGridColumn.OptionsColumn.AllowMove = false;
			this.functionGridColumn.OptionsColumn.AllowShowHide = false;
			this.functionGridColumn.OptionsColumn.ReadOnly = true;
			this.functionGridColumn.Visible = true;
			this.functionGridColumn.VisibleIndex = 0;
			// 
			// emailGridColumn
			// 
			this.emailGridColumn.Caption = "Email Address";
			this.emailGridColumn.FieldName = "SmtpFromEmail";
			this.emailGridColumn.Name = "emailGridColumn";
			this.emailGridColumn.Visible = true;
			this.emailGridColumn.VisibleIndex = 1;
			// 
			// userGridColumn
			// 
			this.userGridColumn.Caption = "Username";
			this.userGridColumn.FieldName = "SmtpUserName";
			this.userGridColumn.Name = "userGridColumn";
			this.userGridColumn.Visible = true;
			this.userGridColumn.VisibleIndex = 2;
			// 
			// passGridColumn
			// 
			this.passGridColumn.Caption = "Password";
			this.passGridColumn.ColumnEdit = this.passwordTextEdit;
			this.passGridColumn.FieldName = "SmtpPassword";
			this.passGridColumn.Name = "passGridColumn";
			this.passGridColumn.Visible = true;
			this.passGridColumn.VisibleIndex = 3;
			this.passGridColumn.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
			// 
			// labelControl5
			// 
			this.labelControl5.Location = new System.Drawing.Point(21, 78);
			this.labelControl5.Name = "labelControl5";
			this.labelControl5.Size = new System.Drawing.Size(71, 13);
			this.labelControl5.TabIndex = 39;
			this.labelControl5.Text = "SMTP Domain :";
			// 
			// smtpDomainTextEdit
			// 
			this.smtpDomainTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.smtpDomainTextEdit.Location = new System.Drawing.Point(166, 75);
			this.smtpDomainTextEdit.Name = "smtpDomainTextEdit";
			this.smtpDomainTextEdit.Size = new System.Drawing.Size(497, 20);
			this.smtpDomainTextEdit.TabIndex = 40;
			// 
			// labelControl4
			// 
			this.labelControl4.Location = new System.Drawing.Point(21, 52);
			this.labelControl4.Name = "labelControl4";
			this.labelControl4.Size = new System.Drawing.Size(56, 13);
			this.labelControl4.TabIndex = 30;
			this.labelControl4.Text = "SMTP Port :";
			// 
			// smtpPortTextEdit
			// 
			this.smtpPortTextEdit.Location = new System.Drawing.Point(166, 49);
			this.smtpPortTextEdit.Name = "smtpPortTextEdit";
			this.smtpPortTextEdit.Size = new System.Drawing.Size(65, 20);
			this.smtpPortTextEdit.TabIndex = 31;
			// 
			// labelControl2
			// 
			this.labelControl2.Location = new System.Drawing.Point(21, 26);
			this.labelControl2.Name = "labelControl2";
			this.labelControl2.Size = new System.Drawing.Size(58, 13);
			this.labelControl2.TabIndex = 24;
			this.labelControl2.Text = "SMTP Host :";
			// 
			// smtpHostTextEdit
			// 
			this.smtpHostTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.smtpHostTextEdit.Location = new System.Drawing.Point(166, 23);
			this.smtpHostTextEdit.Name = "smtpHostTextEdit";
			this.smtpHostTextEdit.Size = new System.Drawing.Size(497, 20);
			this.smtpHostTextEdit.TabIndex = 25;
			// 
			// functionTypeBindingSource
			// 
			this.functionTypeBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedDisbursementCategory);
			// 
			// MessagingConfigView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupControl1);
			this.Name = "MessagingConfigView";
			this.Size = new System.Drawing.Size(668, 522);
			((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.passwordTextEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.disbursementCategoryBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
			this.groupControl1.ResumeLayout(false);
			this.groupControl1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
			this.panelControl1.ResumeLayout(false);
			this.panelControl1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.remittanceEmailCheckEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.saveBackCheckEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.functionsComboBoxEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.remittanceEmailGroupControl)).EndInit();
			this.remittanceEmailGroupControl.ResumeLayout(false);
			this.remittanceEmailGroupControl.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.remittanceSubjectMemoEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.remittanceBodyMemoEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.useAuthCheckEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.functionSmtpConfigGridControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.functionEmailGridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.smtpDomainTextEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.smtpPortTextEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.smtpHostTextEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.functionTypeBindingSource)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
