/*
 * Works out, for each listed invoice, whether the logged-in employee may approve it, and switches
 * the invoice list between its normal, matter and client context modes. It also saves and restores
 * the grid layout separately for each context, adds and removes ribbon page groups as the page is
 * activated and deactivated, and sends ribbon button clicks to the presenter. The mode methods set
 * the clientId, matterId and Context fields, and OnSaveSettings later reads Context to choose
 * which layout slot to write. The layout bytes read by the mode methods come from config, which
 * OnApplySettings fills.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel.Design;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.Infrastructure.Interface;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using SelbeRa.Accounting.Resources;
using LANBEREX.Infrastructure.Security;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Domain.Constants.Accounting;
using LANBEREX.Accounting.Interface.Security;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.BusinessCore.Interface.Constants;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public partial class InvoiceListView : ItemListView, IInvoiceListView
    {
        /// <summary>
        /// Sets CanApprove on each invoice to empty text, "No" or "Yes" for the current employee.
        /// For an invoice pending approval it loads the approval job and all of the job's tasks,
        /// then tries three tests in order: an ACL on the current task plus the approve permission,
        /// a user-or-group step that matches the user or one of their groups, and an assignee that
        /// the service resolves from the job subject. This makes several service calls for each
        /// pending invoice.
        /// </summary>
        private void UpdateCurrentEmployeeApprovalStatus(FormattedInvoice[] invoices)
        {
            var employeeId = BDIdentity.GetCurrent().Employee.EmployeeID;
            // HasPermissions returns a delegate. It is built once here and invoked for each
            // invoice with that job's current task.
            var hasPermissions =
                SecurityExpressions.HasPermissions((long)ApprovalOperations.Approve);

            // The begin and end calls wrap every CanApprove change so the grid refreshes once when
            // the method finishes, not once per invoice.
            invoiceDataGridView.BeginDataUpdate();
            foreach (var invoice in invoices)
            {
                ApprovalTaskAggregate currentTask;

                // Pending invoices start at "No". Only the status check below changes this to
                // empty text, so the column is blank for invoices that are not in approval.
                invoice.CanApprove = "No";

                // Can't be approved if status isn't "Pending Approval"
                if (invoice.Status != (short)InvoiceStatusType.PendingApproval)
                {
                    invoice.CanApprove = "";
                    continue;
                }

                // The job is looked up by invoice ID with the InvoiceFinalise subject type.
                var job =
                    this._presenter.AccountingService.GetApprovalJob(
                        new ApprovalJobCriteria(invoice.InvoiceID, ApprovalSubjectType.InvoiceFinalise));

                // ShowDecided is set so that finished tasks are returned too. The approver list
                // built below must include people who have already acted.
                var taskCriteria = new ApprovalTaskCriteria()
                {
                    ApprovalJobID = job.ApprovalJob.ApprovalJobID,
                    ShowDecided = true,
                };

                // A page starting at 0 with int.MaxValue as its size fetches every task of the job
                // in one call.
                var pageInfo = new PageInfo(0, int.MaxValue);
                var tasks = this._presenter.AccountingService.FindApprovalTasks(taskCriteria, pageInfo);

                // The task with the highest ID is taken as the current one. If the job has no
                // tasks this is null and the invoice is left at "No".
                currentTask =
                    tasks.OrderByDescending(x => x.ApprovalTask.ApprovalTaskID).FirstOrDefault();
                if (currentTask == null)
                {
                    continue;
                }


                // IDs of everyone assigned a task in this job, whether decided or not. Every
                // branch that sets "Yes" requires the employee to be absent from this array, so an
                // employee already listed on any task of the job never gets "Yes".
                var assignees =
                    tasks
                        .Select(t => t.ApprovalTask.ApproverID)
                        .ToArray();

                // The current employee has not previously been an approver
                if (assignees.Contains(employeeId) == false)
                {
                    // This passes only when the current task carries an ACL and the permission
                    // delegate accepts the job's current task. Otherwise control falls through to
                    // the step checks below.
                    if (currentTask.ApprovalTask?.ACL != null && hasPermissions.Invoke(job.CurrentTask))
                    {
                        invoice.CanApprove = "Yes";
                        continue;
                    }
                }

                // Find the step of the current task
                var step = this._presenter.AccountingService
                    .FindApprovalSteps(job.ApprovalJob.ApprovalStreamID)
                    .Where(s => s.ApprovalStep.ApprovalStepID == currentTask.ApprovalTask.ApprovalStepID)
                    .FirstOrDefault();

                // If current task step is defined by a role
                if (step != null && currentTask.ApprovalStep.AssigneeType == (short)ApprovalAssigneeType.UserOrGroup)
                {
                    // A step is found by matching the current task's step ID among the steps of
                    // the job's stream. If no step is found, both blocks below are skipped and the
                    // invoice stays "No". When the step is a user or group with a SID and the
                    // employee has not acted yet, this branch decides the result alone.
                    if (currentTask.ApprovalStep.AssigneeSID != null && !assignees.Contains(employeeId))
                    {
                        // Role is a user and is current employee and employee hasn't previously acted as approver
                        if (step.ApprovalStep.AssigneeSID == BDIdentity.GetCurrent().User.SecurityGuid)
                        {
                            // The step's SID equals the logged-in user's security GUID, so the
                            // step names this user directly.
                            invoice.CanApprove = "Yes";
                            continue;
                        }

                        // Role is a group that the employee is a member of and employee hasn't previously acted as approver
                        var memberOf = BDIdentity
                                                    .GetCurrent()
                                                    .MemberOf
                                                    .Select(m => m.SecurityGuid)
                                                    .ToList();

                        // Compares the step's SID with the security GUIDs of every group the
                        // current identity belongs to.
                        if (memberOf.Contains(step.ApprovalStep.AssigneeSID.Value))
                        {
                            invoice.CanApprove = "Yes";
                        }
                        // Leaves the loop whether or not a group matched. A user-or-group step
                        // with a SID therefore never reaches the GetAssignee lookup below.
                        continue;
                    }
                }

                // Other assignee types, and user-or-group tasks without a SID, are settled by
                // asking the service for the concrete assignee of the job's subject and the step's
                // assignee type.
                if (step != null)
                {
                    // Determine if current task assignee is the employee
                    var assignee = this._presenter.AccountingService.GetAssignee(
                        job.ApprovalJob.SubjectType,
                        job.ApprovalJob.SubjectID,
                        (ApprovalAssigneeType)step.ApprovalStep.AssigneeType);

                    // If the service finds no assignee, the invoice stays "No".
                    if (assignee != null)
                    {
                        // Current employee is the assignee and employee hasn't previously acted as approver
                        if (assignee.EmployeeID == employeeId && !assignees.Contains(employeeId))
                        {
                            // The resolved assignee is this employee.
                            invoice.CanApprove = "Yes";
                        }
                        else if (step.ApprovalStep.AssigneeInDepartment &&
                            currentTask.ApprovalTask.AssigneeDepartment != null &&
                            currentTask.ApprovalTask.AssigneeDepartment == assignee.DepartmentName &&
                            !assignees.Contains(employeeId))
                        {
                            // Department branch: the step must be flagged AssigneeInDepartment,
                            // and the task's stored department text must equal the resolved
                            // assignee's DepartmentName.
                            invoice.CanApprove = "Yes";
                        }
                    }
                }
            }
            invoiceDataGridView.EndDataUpdate();
        }

        /// <summary>
        /// Clears both context IDs, hides the composite and consolidate buttons and shows the merge
        /// item. ListViewMode and Context are not changed here.
        /// </summary>
        public void SetNormalMode()
        {
            this.clientId = null;
            this.matterId = null;
            this.issueCompositeBarButton.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.consolidateBarButton.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.mergeSelectedPopupItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
        }

        /// <summary>
        /// Puts the list into selector mode for one matter. It shows the search bar, stores the
        /// matter and hides open-matter. It shows consolidate and composite issuing, hides merge,
        /// and turns the issue button into a drop-down with matter-specific captions.
        /// </summary>
        public void SetContextMode(FormattedMatter matter)
        {
            base.ListViewMode = ListViewModes.Selector;

            this.SearchBar.Visible = true;
            this.SearchBar.Enabled = true;

            this.matterId = matter.MatterID;
            this._contextMatter = matter;
            // A matter ID of 0 disables the tab check item. For example, MatterID 0 gives Enabled
            // false.
            tabBarCheckItem.Enabled = matter.MatterID != 0;
            openMatterBarButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            consolidateBarButton.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
            issueCompositeBarButton.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
            this.mergeSelectedPopupItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;

            this.issueInvoiceBarButtonItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.issueInvoiceBarButtonItem.Caption = "Issue Invoice";
            this.makeStatementBarButtonItem.Caption = "Issue Statement";

            // OnSaveSettings reads this value to store the layout in the matter slot.
            Context = "Matter";

            if (config.MatterInvoiceViewLayout != null)
            {
                // Layout bytes that fail to restore are ignored, and the grid keeps its current
                // layout.
                try
                {
                    invoiceDataGridView.RestoreLayoutFromStream(new System.IO.MemoryStream(config.MatterInvoiceViewLayout));
                }
                catch
                {
                    // ignored
                }
            }
        }

        /// <summary>
        /// Client counterpart of the matter mode. It sets only the client ID, the tab item state,
        /// the two hidden buttons, the context and the layout. It does not touch the search bar,
        /// the merge item, open-matter or the button captions.
        /// </summary>
        public void SetContextMode(FormattedClient client)
        {
            base.ListViewMode = ListViewModes.Selector;

            this.clientId = client.ClientID;
            this.tabBarCheckItem.Enabled = client.ClientID != 0;

            this.issueCompositeBarButton.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.consolidateBarButton.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            Context = "Client";

            if (config.ClientInvoiceViewLayout != null)
            {
                try
                {
                    invoiceDataGridView.RestoreLayoutFromStream(new System.IO.MemoryStream(config.ClientInvoiceViewLayout));
                }
                catch
                {
                    // ignored
                }
            }
        }


        /// <summary>
        /// Binds the lookup sources. The stage list is every plan's DebtorPlanStages flattened into
        /// one list. The employee dictionary's columns are generated from it, and its Value column
        /// is shown as "Name".
        /// </summary>
        void IInvoiceListView.UpdateLookupData(IList<InvoiceStatusTypeInfo> invoiceStatusTypes, IList<UIDebtorPlan> plans, Dictionary<long, string> employees)
        {
            invoiceStatusTypeBindingSource.DataSource = invoiceStatusTypes;
            planBindingSource.DataSource = plans;
            debtorPlanStagesBindingSource.DataSource = plans.SelectMany(pl => pl.DebtorPlanStages).ToList();

            this.carePartnerLookUpEdit.DataSource = employees;
            carePartnerLookUpEdit.PopulateColumns();
            carePartnerLookUpEdit.Columns["Value"].Caption = "Name";
        }

        /// <summary>
        /// Makes sure config is never null after settings are applied, using a default config when
        /// none was saved.
        /// </summary>
        protected override void OnApplySettings()
        {
            config = this.GetViewConfig<InvoiceListViewConfig>();
            if (config == null)
            {
                config = new InvoiceListViewConfig();
            }
        }

        /// <summary>
        /// Serialises the grid layout into the slot that matches Context: Client, Matter or Select.
        /// Any other value, including an unset one, goes to the management slot. The whole config
        /// is then written back, so the slots not touched keep their earlier bytes.
        /// </summary>
        protected override void OnSaveSettings()
        {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            this.invoiceDataGridView.SaveLayoutToStream(stream);

            if (this.Context == "Client")
            {
                config.ClientInvoiceViewLayout = stream.ToArray();
            }
            else if (this.Context == "Matter")
            {
                config.MatterInvoiceViewLayout = stream.ToArray();
            }
            else if (this.Context == "Select")
            {
                // The Select slot takes its layout from the grid control's MainView through its
                // own stream, not from the stream filled above.
                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                this.invoiceListGridControl.MainView.SaveLayoutToStream(ms);
                config.SelectorInvoiceViewLayout = ms.ToArray();
            }
            else
            {
                config.ManagementInvoiceViewLayout = stream.ToArray();
            }

            this.SaveViewConfig<InvoiceListViewConfig>(config);
        }
        #region IRibbonTabPageView Members

        /// <summary>
        /// The tab check item whose Enabled state the context modes set from the client or matter
        /// ID.
        /// </summary>
        public DevExpress.XtraBars.BarCheckItem TabBarItem
        {
            get
            {
                return tabBarCheckItem;
            }
        }


        public DevExpress.XtraBars.Ribbon.RibbonPageGroup[] PageGroups
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Loads data for the current page and adds the tab page to the contextual main menu. If a
        /// contextual ribbon site exists, three groups are added to it. The presence of the
        /// invoice-task group guards all three, so repeated activations do not add them twice.
        /// </summary>
        public void OnPageActivate()
        {
            _presenter.LoadDefaultData(this.currentPage);
            this._presenter.WorkItem.UIExtensionSites["ContextualMainMenu"].Add(tabRibbonPage);

            if (this._presenter.WorkItem.UIExtensionSites.Contains("ContextualRibbonTabPage"))
            {
                var contextualMenuSite = this._presenter.WorkItem.UIExtensionSites["ContextualRibbonTabPage"];
                if (contextualMenuSite != null)
                {
                    if (!contextualMenuSite.Contains(this.invoiceTaskRibbonPageGroup))
                    {
                        contextualMenuSite.Add(this.invoicingRibbonPageGroup);
                        contextualMenuSite.Add(this.invoiceTaskRibbonPageGroup);
                        contextualMenuSite.Add(approvalsRibbonPageGroup);
                    }
                }
            }
        }

        /// <summary>
        /// Removes the tab page, and removes the invoicing and invoice-task groups when the
        /// invoice-task group is present on the contextual site.
        /// </summary>
        public void OnPageDeactivate()
        {

            this._presenter.WorkItem.UIExtensionSites["ContextualMainMenu"].Remove(tabRibbonPage);
            if (this._presenter.WorkItem.UIExtensionSites.Contains("ContextualRibbonTabPage"))
            {
                var contextualMenuSite = this._presenter.WorkItem.UIExtensionSites["ContextualRibbonTabPage"];
                if (contextualMenuSite != null && contextualMenuSite.Contains(this.invoiceTaskRibbonPageGroup))
                {
                    contextualMenuSite.Remove(this.invoicingRibbonPageGroup);
                    contextualMenuSite.Remove(this.invoiceTaskRibbonPageGroup);
                }
            }
        }

        public void OnPageLoad()
        {

        }

        #endregion

        private void makeStatementBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            MakeStatement();
        }

        /// <summary>
        /// Acts only on the current row, even when several rows are selected.
        /// </summary>
        private void viewInvoiceBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (itemBindingSource.Current == null) return;
            PrintInvoice((FormattedInvoice)itemBindingSource.Current);
        }

        /// <summary>
        /// Grid row handles are turned into invoices and the whole selection goes to distribution.
        /// An empty selection is passed on unchanged.
        /// </summary>
        private void printInvoiceBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            var selectedInvoices = this.invoiceDataGridView.GetSelectedRows()
                                    .Select(handle => (FormattedInvoice)invoiceDataGridView.GetRow(handle))
                                    .ToArray();
            _presenter.DistributeInvoices(selectedInvoices);
        }

        /// <summary>
        /// Builds a confirmation from the selection, then cancels and reloads. For example, an
        /// issued invoice with TotalAmount 100 and Balance 60 adds a payment warning and clears
        /// returnToBillable. An OK-only error dialog then shows and nothing is cancelled. A single
        /// draft instead gets a Yes/No prompt.
        /// </summary>
        private async void cancelInvoiceBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (this.SelectedInvoices.Length == 0)
                return;

            // Warnings are keyed by their formatted text, so an identical message is listed only
            // once.
            var warnings = new Dictionary<string, bool>();
            var errors = new List<string>();
            // Becomes false when any selected invoice is issued with a payment against it or is
            // already cancelled. That turns the prompt into a blocking error.
            bool returnToBillable = true;
            foreach (var invoice in this.SelectedInvoices)
            {
                // On an issued invoice, a balance that differs from the total means some amount
                // has already been applied.
                if (invoice.Status == (short)InvoiceStatusType.Issued && invoice.Balance != invoice.TotalAmount)
                {
                    returnToBillable = false;
                    warnings[string.Format(UIResources.CancelInvoiceHasPaymentWarning, invoice.InvoiceNumber)] = true;
                }
                else if (invoice.Status == (short)InvoiceStatusType.Issued)
                {
                    warnings[string.Format(UIResources.CancelInvoiceReturnToBillableNotice, invoice.InvoiceNumber)] = true;
                }
                else if (invoice.Status == (short)InvoiceStatusType.Cancelled)
                {
                    returnToBillable = false;
                    warnings[string.Format(UIResources.CancelInvoiceCannotCancelCancelledWarning, invoice.InvoiceNumber)] = true;
                }
            }
            if (errors.Count > 0)
            {
                _presenter.ShowMessageDialog(
                    string.Format(UIResources.CancelInvoiceCannotCancelErrorNotice, String.Join(Environment.NewLine, errors.ToArray())),
                    UIResources.CancelInvoice,
                    MessageBoxIcon.Error,
                    MessageBoxButtons.OK);
                return;
            }
            String message = null;
            
            // If any drafts or approvals for approval selected - warn first
            if (this.SelectedInvoices.Length > 1)
            {
                // More than one invoice gets the general prompt, with the count and any warnings
                // appended.
                message = String.Format(UIResources.CancelInvoiceWarningPrompt, SelectedInvoices.Length, warnings.Count > 0 ? Environment.NewLine + String.Join(Environment.NewLine, warnings.Keys.ToArray()) : "");
            }
            else if (this.SelectedInvoices[0].Status == (short)InvoiceStatusType.Draft || this.SelectedInvoices[0].Status == (short)InvoiceStatusType.PendingApproval)
            {
                // A single draft or pending-approval invoice gets the draft prompt.
                message = String.Format(UIResources.CancelDraftInvoiceWarningPrompt, SelectedInvoices.Length, warnings.Count > 0 ? Environment.NewLine + String.Join(Environment.NewLine, warnings.Keys.ToArray()) : "");
            }
            else if (warnings.Count > 0)
            {
                // A single invoice of another status shows only its warnings. If it has none,
                // message stays null and cancellation goes ahead without a dialog.
                message = String.Join( Environment.NewLine, warnings.Keys.ToArray());
            }
            if (message != null)
            {
                if (returnToBillable)
                {
                    // The Yes/No prompt defaults to No. Choosing No stops before anything is
                    // cancelled.
                    if (_presenter.ShowMessageDialog(message,
                                "Cancel Invoice",
                                MessageBoxIcon.Warning,
                                MessageBoxButtons.YesNo,
                                MessageBoxDefaultButton.Button2) == DialogResult.No)
                    {
                        return;
                    }
                }
                else
                {
                    _presenter.ShowMessageDialog(
                            message,
                            "Cancel Invoice",
                            MessageBoxIcon.Error,
                            MessageBoxButtons.OK,
                            MessageBoxDefaultButton.Button1);
                    return;
                }
            }
            try
            {
                // The button is disabled while the asynchronous cancel runs, so it cannot be
                // clicked again meanwhile. The finally block enables it again even if the cancel
                // throws. Reload runs only after the cancel succeeds.
                this.cancelInvoiceBarButtonItem.Enabled  = false;
                await _presenter.CancelInvoice(this.SelectedInvoices);
                _presenter.Reload();
            }
            finally
            {
                this.cancelInvoiceBarButtonItem.Enabled = true;
            }
        }

        /// <summary>
        /// Commits the selection using the entity that the base list view reports as selected.
        /// </summary>
        private void selectorButtonEdit_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            OnItemSelectionCommit(new SelectEventArgs(base.GetSelectedEntity()));
        }

        /// <summary>
        /// Rebuilt from the grid selection on every read. The cancel handler reads it several
        /// times, and each read reflects the selection at that moment.
        /// </summary>
        private FormattedInvoice[] SelectedInvoices
        {
            get
            {
                return this.invoiceDataGridView.GetSelectedRows()
                    .Select(handle => (FormattedInvoice)invoiceDataGridView.GetRow(handle))
                    .ToArray();
            }
        }

        private void MakeStatement()
        {
            _presenter.IssueStatement();
        }

        private void PrintInvoice(FormattedInvoice invoice)
        {
            var invoiceID = invoice.InvoiceID;
            _presenter.PrintInvoice(invoiceID);
        }

        private void issueInvoiceBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _presenter.IssueInvoice();
        }

        private void issueDisbursementOnlyInvoiceBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _presenter.IssueDisbursementOnlyInvoice();
        }

        private void issueBlankInvoiceBarButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _presenter.IssueBlankInvoice();
        }

        private void issueCompositeBarButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _presenter.IssueCompositeInvoice();
        }

        /// <summary>
        /// Adjust and edit differ only in the flag passed to EditInvoice: false here, true for
        /// edit. Both fall back to the current row when no rows are selected.
        /// </summary>
        private void adjustInvoiceBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (itemBindingSource.Current == null) return;
            var selectedInvoices = this.invoiceDataGridView.GetSelectedRows()
                                                          .Select(handle => (FormattedInvoice)invoiceDataGridView.GetRow(handle))
                                                          .ToArray();
            if (selectedInvoices.Length == 0)
            {
                selectedInvoices = new FormattedInvoice[] { (FormattedInvoice)itemBindingSource.Current };
            }
            _presenter.EditInvoice(selectedInvoices, false);
        }

        private void editInvoiceBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (itemBindingSource.Current == null) return;
            var selectedInvoices = this.invoiceDataGridView.GetSelectedRows()
                                                          .Select(handle => (FormattedInvoice)invoiceDataGridView.GetRow(handle))
                                                          .ToArray();
            if (selectedInvoices.Length == 0)
            {
                selectedInvoices = new FormattedInvoice[] { (FormattedInvoice)itemBindingSource.Current };
            }
            _presenter.EditInvoice(selectedInvoices, true);
        }

        /// <summary>
        /// Applies credits to the current row only.
        /// </summary>
        private void applyCreditsBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (itemBindingSource.Current == null) return;
            FormattedInvoice invoice = (FormattedInvoice)itemBindingSource.Current;
            _presenter.ApplyCredits(invoice);
        }

        /// <summary>
        /// Opens the matter of the current row's invoice.
        /// </summary>
        private void openMatterBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (itemBindingSource.Current == null) return;
            FormattedInvoice invoice = (FormattedInvoice)itemBindingSource.Current;
            _presenter.OpenMatter(invoice.MatterID);
        }

        /// <summary>
        /// Requires a current row, but passes the grid selection, which is not replaced by the
        /// current row when it is empty.
        /// </summary>
        private void payInvoiceBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (itemBindingSource.Current == null) return;
            var selectedInvoices = this.invoiceDataGridView.GetSelectedRows()
                                    .Select(handle => (FormattedInvoice)invoiceDataGridView.GetRow(handle))
                                    .ToArray();
            _presenter.PayInvoice(selectedInvoices);
        }
    }
}
