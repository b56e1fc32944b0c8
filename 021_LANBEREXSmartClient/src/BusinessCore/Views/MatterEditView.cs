/*
 * Builds the matter editor. Header fields bind to a FormattedMatter and the employee grid binds to
 * that matter's EmployeeMatters, with a notifications label, a button row and a tabbed workspace
 * for the detail tabs. The presenter setter registers the workspace under "MatterDetailsWorkspace"
 * in the presenter's WorkItem. OnLoad adds a client selector and an employee selector to the same
 * WorkItem before calling OnViewReady. CreateMatter, EditMatter and ViewMatter all hand off to the
 * presenter; ViewMatter also sets ReadOnly. For a new matter, choosing a division shows the
 * presenter's peeked next number as the number field's placeholder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using LANBEREX.BusinessCore.Interface.Constants;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Layout.Workspaces;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    /// <summary>
    /// The matter editor: the matter's number, details, client, division, status and category and
    /// the employees working on it, above the matter details tabs ("MatterDetailsWorkspace") that
    /// the cover view and other modules fill. Save commits the matter through the presenter.
    /// </summary>
    [SmartPart]
    public class MatterEditView : BaseView, IMatterEditView
    {
        private MatterEditViewPresenter _presenter;
        private readonly BindingSource matterBindingSource = new BindingSource { DataSource = typeof(FormattedMatter) };
        private readonly BindingSource employeeMatterBindingSource = new BindingSource();
        private readonly ButtonEdit clientButtonEdit = new ButtonEdit();
        private readonly LookUpEdit divisionLookUpEdit = new LookUpEdit();
        private readonly LookUpEdit statusLookUpEdit = new LookUpEdit();
        private readonly ComboBoxEdit categoryComboBoxEdit = new ComboBoxEdit();
        private readonly TextEdit matterNumberTextEdit = new TextEdit();
        private readonly TextEdit detailsTextEdit = new TextEdit();
        private readonly LabelControl notificationsLabel = new LabelControl { Dock = DockStyle.Top };
        /// <summary>
        /// Each employee association type is shown by its DirectedDisplayName.
        /// </summary>
        private readonly RepositoryItemLookUpEdit associationTypeItem = new RepositoryItemLookUpEdit { DisplayMember = "DirectedDisplayName" };
        private readonly RepositoryItemButtonEdit employeeItem = new RepositoryItemButtonEdit();
        /// <summary>
        /// The workspace carries its own ribbon page, titled "Matter".
        /// </summary>
        private readonly ExtendedTabbedWorkspace detailsWorkspace = new ExtendedTabbedWorkspace(new RibbonPage { Text = "Matter" }) { Dock = DockStyle.Fill };
        private readonly PanelControl buttonPanel = new PanelControl { Dock = DockStyle.Top, Height = 28 };
        /// <summary>
        /// Backs ReadOnly, so that reading the flag doesn't need the presenter.
        /// </summary>
        private bool readOnly;

        public MatterEditView()
        {
            var fields = new FieldTable { Dock = DockStyle.Top };
            fields.Add("Matter number", matterNumberTextEdit, matterBindingSource, "MatterNumber");
            fields.Add("Details", detailsTextEdit, matterBindingSource, "Details");
            fields.Add("Client", clientButtonEdit, matterBindingSource, "Client");
            fields.Add("Division", divisionLookUpEdit, matterBindingSource, "DivisionID");
            fields.Add("Status", statusLookUpEdit, matterBindingSource, "Status");
            fields.Add("Category", categoryComboBoxEdit, matterBindingSource, "MatterCategory");
            divisionLookUpEdit.Properties.DisplayMember = "DivisionName";
            divisionLookUpEdit.Properties.ValueMember = "DivisionID";
            // Every division change re-evaluates the previewed next matter number.
            divisionLookUpEdit.EditValueChanged += (s, e) => ShowNextMatterNumber();
            statusLookUpEdit.Properties.DisplayMember = "DisplayName";
            statusLookUpEdit.Properties.ValueMember = "Value";
            var employeeGroup = new GroupControl { Text = "Employees", Dock = DockStyle.Top, Height = 110 };
            var employeeView = FieldTable.Grid(employeeMatterBindingSource, employeeGroup, false, "AssociationType", "Employee");
            employeeView.Columns["AssociationType"].ColumnEdit = associationTypeItem;
            employeeView.Columns["Employee"].ColumnEdit = employeeItem;
            AddButton("Save", () => _presenter.CommitMatter());
            AddButton("Close", () => _presenter.OnCloseView());
            AddButton("Open Client", () => _presenter.OpenClient());
            AddButton("File Cover Sheet", () => _presenter.PrintFileCoverSheet());
            AddButton("Permissions", () => _presenter.ManagePermission());
            // Docking resolves from the last-added control backwards. The button panel takes the
            // top first, then the fields, the notifications label and the employee group, and the
            // details workspace fills the rest.
            Controls.AddRange(new Control[] { detailsWorkspace, employeeGroup, notificationsLabel, fields, buttonPanel });
        }

        [CreateNew]
        public MatterEditViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
                // The workspace is registered here, once the presenter exists and before OnLoad,
                // so smart parts shown into it by that name have a target.
                _presenter.WorkItem.Workspaces.Add(detailsWorkspace, "MatterDetailsWorkspace");
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (DesignMode)
                return;
            // Adding the selectors to the WorkItem supplies their injected services before the
            // presenter reports the view ready.
            _presenter.WorkItem.Items.Add(new ClientSelector(clientButtonEdit));
            _presenter.WorkItem.Items.Add(new EmployeeSelector(employeeItem));
            _presenter.OnViewReady();
        }

        public bool ReadOnly
        {
            get { return readOnly; }
            set
            {
                readOnly = value;
                // The presenter is told first. Then every top-level control except the button
                // panel and the details workspace is disabled or enabled. Disabling a group also
                // disables the editors inside it, while the buttons and detail tabs stay usable.
                _presenter.SetViewReadOnly(value);
                foreach (Control control in Controls)
                    if (control != buttonPanel && control != detailsWorkspace)
                        control.Enabled = !value;
            }
        }

        public void CreateMatter()
        {
            _presenter.CreateMatter();
        }

        public void CreateMatter(FormattedClient client)
        {
            _presenter.CreateMatter(client);
        }

        public void EditMatter(long matterId)
        {
            // EditMatter and ViewMatter load the same way; only ViewMatter goes on to set
            // ReadOnly.
            _presenter.LoadMatter(matterId);
        }

        public void ViewMatter(long matterId)
        {
            _presenter.LoadMatter(matterId);
            ReadOnly = true;
        }

        public void UpdateLookUps(IList<MatterStatusTypeInfo> matterStatusCode, IList<UIDivision> divisions,
                                  IList<DirectedAssociationType> employeeMatterAssociationTypes, UIProperty property)
        {
            statusLookUpEdit.Properties.DataSource = matterStatusCode;
            divisionLookUpEdit.Properties.DataSource = divisions;
            associationTypeItem.DataSource = employeeMatterAssociationTypes;
            // The category editor offers each property value's Value as plain text.
            categoryComboBoxEdit.Properties.Items.AddRange(property.PropertyValues.Select(pv => pv.Value).ToArray());
        }

        public void UpdateData(FormattedMatter matter)
        {
            matterBindingSource.DataSource = matter;
            // The employee grid binds to the same matter's list, so edits in the grid change that
            // matter's EmployeeMatters directly.
            employeeMatterBindingSource.DataSource = matter.EmployeeMatters;
            ShowNextMatterNumber();
        }

        public void UpdateData(IList<FormattedMatterNotification> notifications)
        {
            // For example, notifications "A" and "B" show as "A; B", and an empty list leaves the
            // label blank.
            notificationsLabel.Text = string.Join("; ", notifications.Select(n => n.NotificationDisplayName));
        }

        /// <summary>A new matter shows the number its division's sequence gives next.</summary>
        private void ShowNextMatterNumber()
        {
            // The preview applies only to a new matter (MatterID 0) with a division chosen. It
            // goes into NullText, so it shows only while the field is empty and is never written
            // into the matter.
            var matter = matterBindingSource.Current as FormattedMatter;
            if (matter != null && matter.MatterID == 0 && matter.DivisionID != 0)
                matterNumberTextEdit.Properties.NullText = _presenter.PeekNextMatterNumber(matter.DivisionID);
        }

        private void AddButton(string text, Action action)
        {
            var button = new SimpleButton { Text = text, Dock = DockStyle.Left, Width = 110 };
            // Each button runs its own action; the lambda captures it per call.
            button.Click += (s, e) => action();
            buttonPanel.Controls.Add(button);
        }
    }
}
