/*
 * Shows a register tab that lists will cases from the critical attributes session, one row per
 * case, with client name, address, a column per critical attribute of the wills model, and
 * executor and other party columns. The grid is built lazily on first entry.
 * CustomInitializeComponent creates the filter list control and the list view, adds the columns,
 * starts an event sink bound to the model's category and instance, and then calls LoadData.
 * LoadData runs again whenever the filter control raises FilterChanged, placing each attribute in
 * the column whose Tag matches its name. Each row's Tag holds the case id that the context menu
 * and double-click use to look up the case descriptor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using CMS.Config;
using CMS.Business.Risk;
using CMS.Business.Util;
using CMS.Business.DataDriven;
using CMS.Business.Case;
using CMS.Business.Doc;
using CMS.Business.Localisation;
using CMS.Ui.MenuCommands;
using CMS.Ui.Risk;
using CMS.Ui.DataDriven;
using CMS.Ui.DataDriven.MenuCommands;
using CMS.Ui;

namespace CMS.Ui.Forms.Risk.Audit
{
    public class RiskWillCriticalAttributesRegisterTab : ARiskTab
    {
        private System.Windows.Forms.Panel _centerPanel;

        /// <summary>
        /// Set after the first OnEnter so the controls and columns are built only once per tab
        /// instance.
        /// </summary>
        bool _loaded = false;

        ListView _listView = null;
        private EventSink eventSink = null;
        /// <summary>
        /// Resolved once in the constructor and used by CustomInitializeComponent and LoadData for
        /// the wills model and the case search.
        /// </summary>
        private ICriticalAttributesMgmtSession _criticalAttributesMgmtSession = null;
        private RiskWillsAndDeedsListControl _listControl = null;

        private System.ComponentModel.IContainer components = null;

        public RiskWillCriticalAttributesRegisterTab()
        {
            _criticalAttributesMgmtSession = SessionResolver.Resolve<ICriticalAttributesMgmtSession>("CriticalAttributesMgmtSession");
            InitializeComponent();
        }

        public override bool Initialise()
        {
            return true;
        }

        public override string GetTabName()
        {
            return Local.Instance.GetText(900008);
        }

        public override string GetTabTooltip()
        {
            return Local.Instance.GetText(900009);
        }

        public override string GetTabDescription()
        {
            return Local.Instance.GetText(900010);
        }

        public override RiskTabType GetRiskTabType()
        {
            return RiskTabType.SecondaryCoreProduct;
        }

        /// <summary>
        /// Resolves its own session instead of using the field. If the session has no wills model,
        /// the attribute list stays empty and the tab is disabled. If the config flag is missing,
        /// it counts as true, so the attribute count alone decides.
        /// </summary>
        public override bool Enabled()
        {
            var riskCriticalDatesMgmtSession = SessionResolver.Resolve<ICriticalAttributesMgmtSession>("CriticalAttributesMgmtSession");
            var criticalAttributes = new List<IDataDrivenAttributeModel>();
            var dataDrivenModel = riskCriticalDatesMgmtSession.WillsModel;

            if (dataDrivenModel != null)
                criticalAttributes = CriticalAttributesController.Instance.CriticalAttributesByModelId(dataDrivenModel.ID);

            return CMSConfigurationSettings.GetConfigBoolean("cms.risk.criticaldates.tab", true) && criticalAttributes.Count > 0;
        }

        private void OnFilterChanged()
        {
            LoadData();
        }

        /// <summary>
        /// Refills the rows from the session using the current filter of the list control. Only
        /// cases with an "Executor" party role are requested, and column widths are carried over
        /// between reloads.
        /// </summary>
        private void LoadData()
        {
            _listView.Items.Clear();

            // Remember column widths
            var columnSet = new Dictionary<int, int>();

            foreach (ColumnHeader columnHeader in _listView.Columns)
            {
                columnHeader.Width = -2;
                columnSet[columnHeader.Index] = columnHeader.Width;
            }

            var dataDrivenModel = _criticalAttributesMgmtSession.WillsModel;

            // This is a precondition: the wills model must be non-null here, because its ID is
            // read without a check.
            var caseDescriptors = _criticalAttributesMgmtSession.FindAll(dataDrivenModel.ID, _listControl.Filter, new CriticalObjectAdditionalCriteria { PartyRoles = new List<string> { "Executor" } });

            // Load the data
            foreach (CriticalObject criticalObject in caseDescriptors)
            {
                // Keeps only objects whose Matter equals "Category\Instance" of the wills model,
                // ignoring case. For example, Category "Wills" and Instance "Main" accept a Matter
                // of "wills\main".
                if (string.Compare(criticalObject.Matter, String.Format("{0}\\{1}", dataDrivenModel.Category, dataDrivenModel.Instance), true) != 0)
                    continue;

                var item = new ListViewItem();
                item.Text = criticalObject.ClientName;
                item.SubItems.Add(criticalObject.ClientAddress);

                // Starts at 2 because Text and the address already fill columns 0 and 1; this leaves
                // exactly one subitem per column, each showing "-" until an attribute overwrites it.
                // Subitem 1 is then the address, and the rest are placeholders.
                for (int columnLoop = 2; columnLoop < _listView.Columns.Count; columnLoop++)
                {
                    item.SubItems.Add("-");
                }

                foreach (CriticalAttribute criticalAttribute in criticalObject.Attributes)
                {
                    // An attribute with no matching tagged column is skipped, so its value is not
                    // shown.
                    int column = GetColumn(criticalAttribute);

                    if (column == -1)
                        continue;

                    string displayText = String.Empty;

                    // A date strictly between DateTimeUtil.MIN_VALUE and MAX_VALUE shows as a
                    // short date. A date at or beyond either bound shows as empty text.
                    if (criticalAttribute.value is DateTime)
                    {
                        displayText = (((DateTime)criticalAttribute.value).Ticks > DateTimeUtil.MIN_VALUE.Ticks &&
                            ((DateTime)criticalAttribute.value).Ticks < DateTimeUtil.MAX_VALUE.Ticks)
                            ? ((DateTime)criticalAttribute.value).ToShortDateString()
                            : string.Empty;
                    }
                    else
                    {
                        // The DevExpress editor is used only to format the value as text. Numeric
                        // types get a numeric mask that also serves as the display format.
                        TextEdit textEdit = new TextEdit();
                        textEdit.EditValue = criticalAttribute.value;

                        if ((criticalAttribute.value is Double) ||
                            (criticalAttribute.value is Decimal) ||
                            (criticalAttribute.value is short) ||
                            (criticalAttribute.value is int) ||
                            (criticalAttribute.value is long) ||
                            (criticalAttribute.value is float) ||
                            (criticalAttribute.value is ushort) ||
                            (criticalAttribute.value is uint) ||
                            (criticalAttribute.value is ulong))
                        {
                            textEdit.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
                        }

                        textEdit.Properties.Mask.UseMaskAsDisplayFormat = true;
                        displayText = textEdit.Text;
                    }

                    item.SubItems[column].Text = displayText;
                }

                // The case id stored here is cast back to int by OnPopup and checked by
                // OnCaseDoubleClicked.
                item.Tag = criticalObject.CaseId;

                _listView.Items.Add(item);
            }

            // With no rows, the widths set in the first loop are kept as they are.
            if (_listView.Items.Count == 0)
                return;

            // Adjust widths
            foreach (ColumnHeader columnHeader in _listView.Columns)
            {
                if (columnSet[columnHeader.Index] == -2)
                    continue;

                // Width -1 fits the column to its content. The next check widens it back to the
                // remembered width if that was larger, so the column is never narrower than before
                // the reload.
                columnHeader.Width = -1;

                if (columnSet[columnHeader.Index] > columnHeader.Width)
                    columnHeader.Width = columnSet[columnHeader.Index];
            }
        }

        /// <summary>
        /// Builds the filter control, the list view, the event sink and the columns. The Client and
        /// Client Address columns get no Tag, so GetColumn never maps an attribute to them. Each
        /// additional-parties entry must read "role: col1, col2"; an entry without exactly one
        /// colon is logged and skipped. A column token such as "Contact[Phone]" takes the part in
        /// brackets, so role "Executor" gives a tagged column "Executor Phone". Errors are logged,
        /// and EndUpdate and the default cursor are restored either way.
        /// </summary>
        private void CustomInitializeComponent()
        {
            _listControl = new RiskWillsAndDeedsListControl();
            _listControl.Dock = DockStyle.Fill;
            _centerPanel.Controls.Add(_listControl);
            _listControl.FilterChanged += OnFilterChanged;

            _listView = new BaseListView();
            _listView.GridLines = true;
            _listView.FullRowSelect = true;
            _listView.Dock = DockStyle.Fill;
            _listView.View = View.Details;
            _listView.DoubleClick += OnCaseDoubleClicked;
            _listView.MouseUp += OnPopup;
            _listControl.FillPanel.Controls.Add(_listView);

            var dataDrivenModel = _criticalAttributesMgmtSession.WillsModel;

            // event sink
            this.eventSink = new EventSink(_listView, SynchronizationContext.Current);
            this.eventSink.Initialize();
            this.eventSink.FilterCategory = dataDrivenModel.Category;
            this.eventSink.FilterInstance = dataDrivenModel.Instance;

            try
            {
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                _listView.BeginUpdate();
                _listView.Items.Clear();
                _listView.Columns.Clear();

                // Common columns
                string[] types = new string[] { "Client", "Client Address" };

                foreach (string type in types)
                {
                    ColumnHeader columnHeader = new ColumnHeader();
                    columnHeader.Text = type;

                    _listView.Columns.Add(type);
                }

                // Critical Attributes columns
                var criticalAttributes = new List<IDataDrivenAttributeModel>();
                var dataDrivenModel1 = _criticalAttributesMgmtSession.WillsModel;

                if (dataDrivenModel1 != null)
                    criticalAttributes = CriticalAttributesController.Instance.CriticalAttributesByModelId(dataDrivenModel1.ID);

                foreach (var criticalAttribute in criticalAttributes)
                {
                    ColumnHeader columnHeader = new ColumnHeader();
                    columnHeader.Tag = columnHeader.Text = criticalAttribute.Name;
                    _listView.Columns.Add(columnHeader);
                }

                // Default Executor Party
                ColumnHeader columnHeaderExecutor = new ColumnHeader();
                columnHeaderExecutor.Text = "Executor Name";
                columnHeaderExecutor.Tag = "Executor Name";
                _listView.Columns.Add(columnHeaderExecutor);


                var aditional = CriticalAttributesController.GetAdditionalPartiesColumns(dataDrivenModel1);
            
                foreach (var additional in aditional)
                {
                    var splitCommands = additional.Split(':');

                    if (splitCommands.Length != 2)
                    {
                        CMSLogger.Logger.WarnFormat("Wills and Deeds Register unable to parse additional column: {0}", additional);
                        continue;
                    }

                    var role = splitCommands[0].Trim();
                    var additionalColumns = splitCommands[1].Split(',');

                    foreach (var additionalColumn in additionalColumns)
                    {
                        var actualColumn = additionalColumn.Trim();
                        var actualHeading = actualColumn;
                        var toks = actualColumn.Split(new char[] { '[', ']' });

                        if (toks.Length > 1)
                        {
                            actualHeading = toks[0];
                            actualColumn = toks[1];
                        }

                        var addCol = new ColumnHeader();

                        addCol.Tag = addCol.Text = String.Format("{0} {1}",role, actualColumn);

                        _listView.Columns.Add(addCol);
                    }
                }
                
                LoadData();
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
            finally
            {
                _listView.EndUpdate();
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Opens only on a right-click over a non-empty list. The case properties command is added
        /// only when exactly one row is selected. The print command is always added.
        /// </summary>
        private void OnPopup(object sender, MouseEventArgs e)
        {
            if (_listView.Items.Count == 0 ||
                e.Button != MouseButtons.Right)
                return;

            bool enableItems = false;

            if (_listView.SelectedItems.Count == 1)
            {
                enableItems = true;
            }
            
            var menu = new PopupMenu();

            if (enableItems)
            {
                var descriptor = DDCaseMgmtSession.Session.GetCaseDescriptorById((int)_listView.SelectedItems[0].Tag);
                menu.MenuCommands.Add(new DataDrivenPropertiesCaseCommand(descriptor));
            }
            
            menu.MenuCommands.Add( new PrintRegisterMenuCommand(_listView, Local.Instance.GetText(900008)));

            menu.TrackPopup( _listView, _listView.PointToScreen( new System.Drawing.Point(e.X, e.Y)));
        }

        private void OnCaseDoubleClicked(object sender, EventArgs e)
        {
            // Every selected row with an int Tag is opened. If the accounts explorer supplies a
            // menu command, that command is used; otherwise closed cases and open cases use their
            // own openers.
            foreach (ListViewItem item in _listView.SelectedItems)
            {
                if ((item.Tag is int) == false)
                    continue;

                ICaseInfoDescriptor descriptor = DDCaseMgmtSession.Session.GetCaseDescriptorById((int)item.Tag);

                if (descriptor != null)
                {
                    if (AccountsExplorerMenuFactory.Instance.HasMenuCommand)
                    {
                        var ddMenuCommand = AccountsExplorerMenuFactory.Instance.GetAccountMenuCommand(descriptor);
                        ddMenuCommand.OnForceClick();
                    }
                    else
                    {
                        if(descriptor.Closed)
                            ClosedObjectUiUtil.OpenClosedCase(descriptor);
                        else
                            DataDrivenUiUtil.OpenCase(descriptor, null);
                    }
                }
            }
        }

        /// <summary>
        /// If building the controls throws, the error is logged but _loaded is still set, so
        /// entering the tab again does not retry.
        /// </summary>
        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);

            if (_loaded)
                return;

            try
            {
                CustomInitializeComponent();
            }
            catch (Exception e1)
            {
                CMSLogger.Logger.Error("Failed to initialise RiskCriticalDatesRegisterTab.", e1);
            }

            _loaded = true;
        }

        /// <summary>
        /// Matches the attribute name against each column Tag, ignoring case, and returns the first
        /// match. Columns without a string Tag are ignored, and -1 means no match.
        /// </summary>
        private int GetColumn(CriticalAttribute attribute)
        {          
            foreach (ColumnHeader item in _listView.Columns)
            {
                string columnText = item.Tag as string;
                if (columnText == null)
                    continue;
                if (string.Compare(columnText, attribute.name, true) == 0) {
                    return item.Index;
                }
            }
            return -1;
        }

        #region Disposable implementation
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Stops the sink started in CustomInitializeComponent. It stays null if the tab
                // was never entered, so this guard is needed.
                if (eventSink != null)
                {
                    eventSink.Stop();
                    eventSink = null;
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._centerPanel = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // _centerPanel
            // 
            this._centerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._centerPanel.Location = new System.Drawing.Point(0, 0);
            this._centerPanel.Name = "_centerPanel";
            this._centerPanel.Size = new System.Drawing.Size(660, 309);
            this._centerPanel.TabIndex = 9;
            // 
            // RiskWillCriticalAttributesRegisterTab
            // 
            this.Controls.Add(this._centerPanel);
            this.Size = new System.Drawing.Size(660, 309);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
