/*
 * Single-page wizard that asks for the storage location of a case's physical documents. It then
 * either closes the case or, if the case is already closed, updates its stored location. The text
 * box is pre-filled from the case and limited to the size of the case model's Storage attribute.
 * On Finish, an empty entry needs confirmation; then CloseCase saves through the business adapter
 * and raises a local case UPDATE notification so listening views can refresh.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

using Crownwood.DotNetMagic.Controls;
using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.Domain;
using CMS.Business.Notification;
using CMS.Ui.Calendar;
using CMS.Ui.Forms;
using CMS.Ui.Images;
using CMS.Ui.Util;
using CMS.Business.Util;

using log4net;
using CMS.Ui.Notification;
using CMS.Shared;
using CMS.Business.Exceptions;
using System.Linq;

namespace CMS.Ui.ClosedCase.Wizards
{
    public class ClosedCaseWizard : CMSWizard
    {

        private WizardPage closedCaseDetailsPage;
        private GroupBox storageGroup;
        private TextBox storageText;

        /// <summary>
        /// The case being edited. It is replaced by the business layer's result when an open case
        /// gets closed.
        /// </summary>
        IDataDrivenCaseInfo _closedCaseInfo = null;

        public ClosedCaseWizard(IDataDrivenCaseInfo closedCase)
        {
            InitializeComponent();
            CustomInitializeComponent();
            _closedCaseInfo = closedCase;

            //Populate Group Fields 
            storageText.Text = ((ICaseInfo)_closedCaseInfo).Storage;

            // Replaces the designer's placeholder subtitle with one that names the case.
            this.closedCaseDetailsPage.SubTitle = "Use the space provide below to enter a description of the storage location for the physical documents for the " + DomainManager.Instance.CaseSingular + " '" + _closedCaseInfo.Name + "'";
        }

        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ClosedCaseWizard));
            this.closedCaseDetailsPage = new Crownwood.DotNetMagic.Controls.WizardPage();
            this.storageGroup = new System.Windows.Forms.GroupBox();
            this.storageText = new System.Windows.Forms.TextBox();
            this.closedCaseDetailsPage.SuspendLayout();
            this.storageGroup.SuspendLayout();
            // 
            // wizardControl
            // 
            this.wizardControl.HeaderPanel.BackColor = System.Drawing.SystemColors.Window;
            this.wizardControl.HeaderPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.wizardControl.HeaderPanel.Location = new System.Drawing.Point(0, 0);
            this.wizardControl.HeaderPanel.Name = "_panelTop";
            this.wizardControl.HeaderPanel.Size = new System.Drawing.Size(449, 77);
            this.wizardControl.HeaderPanel.TabIndex = 1;
            this.wizardControl.Name = "wizardControl";
            this.wizardControl.SelectedIndex = 0;
            this.wizardControl.Size = new System.Drawing.Size(449, 380);
            this.wizardControl.SubTitleFont = new Font("Verdana", 8F);
            this.wizardControl.TrailerPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.wizardControl.TrailerPanel.Location = new System.Drawing.Point(0, 332);
            this.wizardControl.TrailerPanel.Name = "_panelBottom";
            this.wizardControl.TrailerPanel.Size = new System.Drawing.Size(449, 48);
            this.wizardControl.TrailerPanel.TabIndex = 2;
            this.wizardControl.WizardPages.AddRange(new Crownwood.DotNetMagic.Controls.WizardPage[] {this.closedCaseDetailsPage});
            // 
            // closedCaseDetailsPage
            // 
            this.closedCaseDetailsPage.CaptionTitle = "Storage Location";
            this.closedCaseDetailsPage.Controls.Add(this.storageGroup);
            this.closedCaseDetailsPage.FullPage = false;
            this.closedCaseDetailsPage.InactiveBackColor = System.Drawing.Color.Empty;
            this.closedCaseDetailsPage.InactiveTextBackColor = System.Drawing.Color.Empty;
            this.closedCaseDetailsPage.InactiveTextColor = System.Drawing.Color.Empty;
            this.closedCaseDetailsPage.Location = new System.Drawing.Point(0, 0);
            this.closedCaseDetailsPage.Name = "closedCaseDetailsPage";
            this.closedCaseDetailsPage.SelectBackColor = System.Drawing.Color.Empty;
            this.closedCaseDetailsPage.SelectTextBackColor = System.Drawing.Color.Empty;
            this.closedCaseDetailsPage.SelectTextColor = System.Drawing.Color.Empty;
            this.closedCaseDetailsPage.Size = new System.Drawing.Size(449, 255);
            this.closedCaseDetailsPage.SubTitle = "Entered Programatically";
            this.closedCaseDetailsPage.TabIndex = 0;
            this.closedCaseDetailsPage.ToolTip = "Page";
            // 
            // storageGroup
            // 
            this.storageGroup.Controls.Add(this.storageText);
            this.storageGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.storageGroup.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.storageGroup.ForeColor = System.Drawing.SystemColors.Desktop;
            this.storageGroup.Location = new System.Drawing.Point(0, 0);
            this.storageGroup.Name = "storageGroup";
            this.storageGroup.Size = new System.Drawing.Size(449, 255);
            this.storageGroup.TabIndex = 0;
            this.storageGroup.TabStop = false;
            this.storageGroup.Text = "Storage Location";
            // 
            // storageText
            // 
            this.storageText.AcceptsReturn = true;
            this.storageText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.storageText.Location = new System.Drawing.Point(3, 17);
            this.storageText.Multiline = true;
            this.storageText.Name = "storageText";
            this.storageText.Size = new System.Drawing.Size(443, 235);
            this.storageText.TabIndex = 1;
            this.storageText.Text = "";
            // 
            // ClosedCaseWizard
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(449, 380);
            this.Icon = CMS.Ui.Forms.Properties.Resources.App;
            this.Name = "ClosedCaseWizard";
            this.closedCaseDetailsPage.ResumeLayout(false);
            this.storageGroup.ResumeLayout(false);
            
        }

        private void CustomInitializeComponent()
        {
            this.Text = DomainManager.Instance.Domain;
            var storageDataDrivenAttributeModel = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.CASE).AttributeModels.FirstOrDefault(x => string.Compare(x.Name, "Storage", true) == 0);
            int sqlSize = storageDataDrivenAttributeModel != null ? int.Parse(storageDataDrivenAttributeModel.SqlSize) : 150;
            this.storageText.MaxLength = sqlSize;
            this.AcceptButton = this.wizardControl.FinishButton;
            this.CancelButton = this.wizardControl.CancelButton;
        }

        protected override void OnFinishClick(object sender, EventArgs e)
        {
            // A blank or whitespace-only location asks for confirmation. Answering No returns and
            // keeps the wizard open.
            if (storageText.Text.Trim() == string.Empty)
            {
                if (MessageBox.Show(CMS.Business.Localisation.Local.Instance.GetText(200108, new string[] { DomainManager.Instance.CaseSingular }),
                    DomainManager.Instance.Domain, MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    return;
                }
            }
            // CloseCase shows its own error messages, so the dialog still closes with OK
            // afterwards.
            CloseCase();
            DialogResult = DialogResult.OK;
            Close();
        }

        #region implementation
        protected void CloseCase()
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                string storage = storageText.Text.Trim();
                ICaseInfo closedCaseInfo = _closedCaseInfo as ICaseInfo;
                closedCaseInfo.Storage = storage;
                if (((ICaseInfo)_closedCaseInfo).Closed)
                {
                    // UpdateClosedCase takes the info by ref. A false result shows an error naming
                    // the case and sends no notification.
                    if (BusinessAdapter.Instance.Case.UpdateClosedCase(ref closedCaseInfo, Authentication.Instance.LoggedOnUser))
                    {
                        // Notify that the case has been updated
                        EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.CASE,
                            NotificationType.UPDATE, new CaseInfoDescriptor(_closedCaseInfo)));
                    }
                    else
                    {
                        // Resets the cursor before the message box so the box is not shown under
                        // the wait cursor.
                        Cursor.Current = Cursors.Default;
                        MessageBox.Show(string.Format(CMS.Business.Localisation.Local.Instance.GetText(200110, new string[] { DomainManager.Instance.CaseSingular }), _closedCaseInfo.Name), DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    // The out parameter replaces _closedCaseInfo with the closed case returned by
                    // the business layer.
                    BusinessAdapter.Instance.Case.CloseCase(_closedCaseInfo, out _closedCaseInfo, Authentication.Instance.LoggedOnUser);

                    // Notify that the case has been updated
                    ICaseInfoDescriptor caseInfoDes = new CaseInfoDescriptor(_closedCaseInfo);
                    // Set explicitly so a receiver that checks Closed, as the closed-case tree
                    // sink does, treats the case as closed and does not remove it.
                    caseInfoDes.Closed = true;
                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.CASE,
                        NotificationType.UPDATE, caseInfoDes));
                }
            }

            
            catch (ArchiveCaseUnderatkingHeldException)
            {
                MessageBox.Show("Cannot archive a case where Undertaking is set to held", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                Cursor.Current = Cursors.Default;
                MessageBox.Show(ex.Message, DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Restores the cursor on every path, including after the handled exceptions.
                Cursor.Current = Cursors.Default;
            }
        }
        #endregion

    }
}
