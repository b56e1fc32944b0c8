/*
 * Builds the Irish matter editor in code and binds it to a FormattedMatter. Field editors, the
 * client-summary and alert labels, the button row and the details tab workspace are created as
 * fields and wired in the constructor. The injected presenter then registers the tab workspace and
 * pushes lookups, matter data, summary and alerts back through the OnUpdateData overloads and
 * UpdateLookUps. Buttons and OnLoad read _presenter when they run, so they need the Presenter
 * setter to have run first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.BusinessCore.Interface.Constants;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Layout.Workspaces;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using IxmeVex.BusinessCore.Client.Interface.DataTypes;
using IxmeVex.BusinessCore.Ireland.Client.Views;
using IxmeVex.Jalravel.Interface.Services;

namespace LANBEREX.SmartClient.BusinessCore.Ireland.Views
{
    /// <summary>
    /// The Irish matter editor (049's matter edit work item shows it): the matter's number, details, client, division,
    /// status and category, the client's summary and the matter's alerts above the matter details tabs
    /// ("MatterDetailsWorkspace") that the work item and other modules fill. Save, File Cover Sheet and Permissions
    /// go through its presenter (IntegratedMatterEditViewPresenter), which also hands it the lookups.
    /// </summary>
    [SmartPart]
    public class MatterEditView : BaseView, IIntegratedMatterEditView
    {
        private IntegratedMatterEditViewPresenter _presenter;
        /// <summary>
        /// The type as data source lets the constructor create bindings before any matter exists;
        /// OnUpdateData later swaps in the real instance.
        /// </summary>
        private readonly BindingSource matterBindingSource = new BindingSource { DataSource = typeof(FormattedMatter) };
        /// <summary>
        /// AddField adds a caption and then its editor, so the two columns pair them row by row.
        /// </summary>
        private readonly TableLayoutPanel fields = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2 };
        private readonly LookUpEdit divisionLookUpEdit = new LookUpEdit();
        private readonly LookUpEdit statusLookUpEdit = new LookUpEdit();
        private readonly ComboBoxEdit categoryComboBoxEdit = new ComboBoxEdit();
        private readonly LabelControl clientSummaryLabel = new LabelControl { Dock = DockStyle.Top };
        private readonly LabelControl alertsLabel = new LabelControl { Dock = DockStyle.Top, Visible = false };
        private readonly ExtendedTabbedWorkspace detailsWorkspace = new ExtendedTabbedWorkspace(new RibbonPage { Text = "Matter" }) { Dock = DockStyle.Fill };
        private readonly PanelControl buttonPanel = new PanelControl { Dock = DockStyle.Top, Height = 28 };

        /// <summary>"Save and New", which the matter edit work item hides; it stands on no bar of this plain view.</summary>
        public BarButtonItem saveNewBarButton = new BarButtonItem { Caption = "Save and New" };

        public MatterEditView()
        {
            // The call order sets the row order; Client is the only read-only field.
            AddField("Matter number", new TextEdit(), "MatterNumber", false);
            AddField("Details", new TextEdit(), "Details", false);
            AddField("Client", new TextEdit(), "ClientName", true);
            AddField("Division", divisionLookUpEdit, "DivisionID", false);
            AddField("Status", statusLookUpEdit, "Status", false);
            AddField("Category", categoryComboBoxEdit, "MatterCategory", false);
            // Each lookup shows the name but writes the ID or Value into the bound member.
            divisionLookUpEdit.Properties.DisplayMember = "DivisionName";
            divisionLookUpEdit.Properties.ValueMember = "DivisionID";
            statusLookUpEdit.Properties.DisplayMember = "DisplayName";
            statusLookUpEdit.Properties.ValueMember = "Value";
            // The lambdas read _presenter on click, so a presenter injected after construction is
            // the one called.
            AddButton("Save", () => _presenter.SaveMatter());
            AddButton("File Cover Sheet", () => _presenter.PrintFileCoverSheet());
            AddButton("Permissions", () => _presenter.ManagePermission());
            // WinForms docks from the highest child index down: buttonPanel goes topmost, then
            // fields, summary and alerts, and detailsWorkspace at index 0 fills what remains.
            Controls.AddRange(new Control[] { detailsWorkspace, alertsLabel, clientSummaryLabel, fields, buttonPanel });
        }

        /// <summary>
        /// The setter gives the presenter this view before registering the tab workspace, so the
        /// work item and other modules can find it under "MatterDetailsWorkspace".
        /// </summary>
        [CreateNew]
        public IntegratedMatterEditViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
                _presenter.WorkItem.Workspaces.Add(detailsWorkspace, "MatterDetailsWorkspace");
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The designer has no presenter, so calling it there would throw.
            if (!DesignMode)
                _presenter.OnViewReady();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Subscribers get the same CancelEventArgs before base.OnClosing runs, so a Cancel
            // they set takes effect.
            WorkItem.EventTopics["BusinessCore.MatterEditQueryClose"].Fire(this, e, WorkItem, PublicationScope.WorkItem);
            base.OnClosing(e);
        }

        public void CreateMatter(long? c1ClientId)
        {
            _presenter.CreateMatter(c1ClientId);
        }

        public void EditMatter(MatterEditWorkItemArgs args)
        {
            _presenter.EditMatter(args);
        }

        /// <summary>
        /// Loads like EditMatter and then locks the fields and buttons; the details tabs stay
        /// enabled.
        /// </summary>
        public void ViewMatter(MatterEditWorkItemArgs args)
        {
            _presenter.EditMatter(args);
            _presenter.SetViewReadOnly(true);
            fields.Enabled = false;
            buttonPanel.Enabled = false;
        }

        public void OnUpdateData(FormattedMatter matter)
        {
            matterBindingSource.DataSource = matter;
            // false means the schema is unchanged, so only the bound values refresh.
            matterBindingSource.ResetBindings(false);
        }

        public void OnUpdateData(string clientSummaryText)
        {
            // The summary arrives from a pool thread.
            if (InvokeRequired)
                BeginInvoke(new Action(() => clientSummaryLabel.Text = clientSummaryText));
            else
                clientSummaryLabel.Text = clientSummaryText;
        }

        public void UpdateLookUps(IList<MatterStatusTypeInfo> matterStatusCodes, IList<UIDivision> divisions, IList<DirectedAssociationType> employeeMatterAssociationTypes, UIProperty matterCategoryProperty)
        {
            statusLookUpEdit.Properties.DataSource = matterStatusCodes;
            divisionLookUpEdit.Properties.DataSource = divisions;
            // The category list holds plain strings taken from the property's values.
            categoryComboBoxEdit.Properties.Items.AddRange(matterCategoryProperty.PropertyValues.Select(pv => pv.Value).ToArray());
        }

        public void OnUpdateData(AlertResult alerts, string warning)
        {
            // A null result gives an empty list. Conditions and restrictions are merged and
            // deduplicated: one alert with condition "A" and another with "A" and "B" give the
            // lines A and B.
            var lines = (alerts?.Alerts ?? Enumerable.Empty<Alert>().ToList())
                .SelectMany(a => a.Conditions.Concat(a.Restrictions)).Distinct().ToList();
            if (!string.IsNullOrWhiteSpace(warning))
                lines.Add(warning);
            alertsLabel.Text = string.Join(Environment.NewLine, lines);
            // With no alerts and a blank warning the label is hidden.
            alertsLabel.Visible = lines.Count > 0;
        }

        private void AddField(string caption, BaseEdit editor, string member, bool readOnly)
        {
            editor.Dock = DockStyle.Fill;
            editor.Properties.ReadOnly = readOnly;
            // Read-only fields never write back; the others update the matter as soon as the
            // editor value changes.
            editor.DataBindings.Add("EditValue", matterBindingSource, member, true, readOnly ? DataSourceUpdateMode.Never : DataSourceUpdateMode.OnPropertyChanged);
            fields.Controls.Add(new LabelControl { Text = caption });
            fields.Controls.Add(editor);
        }

        private void AddButton(string caption, Action action)
        {
            var button = new SimpleButton { Text = caption, Dock = DockStyle.Left, Width = 110 };
            button.Click += (s, e) => action();
            buttonPanel.Controls.Add(button);
            // Each new button moves to index 0, so the first one added holds the highest index and
            // docks leftmost: Save, File Cover Sheet, Permissions.
            buttonPanel.Controls.SetChildIndex(button, 0);
        }
    }
}
