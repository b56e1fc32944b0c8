/*
 * Three WinForms pieces for a risk screen. A notification sink keeps a case ListView in step with
 * case create, delete and update events. A tab shows a register of the deeds model's critical
 * attributes. A second tab hosts an undertakings summary view. The deeds tab builds its columns
 * and rows only on first entry, then hands its ListView to an EventSink. That sink stays
 * registered for case notifications until Dispose stops it. Both tabs defer building to OnEnter,
 * guarded by a _loaded flag, so the work runs on the UI thread and only once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Resources;
using System.Threading;
using CMS.Ui.Risk;
using CMS.Business.Risk;
using CMS.Ui.Util;
using CMS.Business.Notification;
using CMS.Ui.Notification;
using CMS.Ui.MenuCommands;
using CMS.Business.Util;
using CMS.Business.Localisation;
using CMS.Ui.DataDriven;
using CMS.Business.Security.Shared;
using CMS.Config;
using CMS.Ui.Document;
using CMS.Ui.DataDriven.MenuCommands;
using CMS.Business.Doc;
using CMS.Business.DataDriven;
using CMS.Business;
using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business.Security;
using CMS.Business.Workflow;
using CMS.Business.DataDriven.Case;
using CMS.Ui.Reporting;
using CMS.Business.Domain;
using CMS.Ui.Case;
using CMS.Ui.Forms.DataDriven;
using DevExpress.XtraEditors;
using System.Drawing;

namespace CMS.Ui.Forms.Risk.Audit
{
    /// <summary>
    /// Listens for CASE notifications of every type and applies each one to the given ListView.
    /// Rows are matched by a Tag that holds the case ID. The category, instance and exclusion
    /// filters below are checked only when a case is added, never on update or delete.
    /// </summary>
    public class EventSink : UiEventSink
    {
        /// <summary>
        /// Compared case-insensitively to the model's category in ThreadSafeAddCase. The value
        /// "All", in any case, turns off both the category check and the instance check.
        /// </summary>
        public string FilterCategory
        {
            set { filterCategory = value; }
            get { return filterCategory; }
        }

        /// <summary>
        /// Checked only when FilterCategory is not "All". An empty value or "All" accepts any
        /// instance.
        /// </summary>
        public string FilterInstance
        {
            set { filterInstance = value; }
            get { return filterInstance; }
        }

        /// <summary>
        /// Entries have the form "Category\Instance" and are compared case-insensitively with the
        /// case's model. A match stops the case from being added.
        /// </summary>
        public List<string> ExcludeModels
        {
            set { excludeModels = value; }
            get { return excludeModels; }
        }

        private System.Windows.Forms.ListView listView = null;
        /// <summary>
        /// Cookie returned by Register; -1 means registration never happened, and Stop then skips
        /// Unregister.
        /// </summary>
        private int caseCookie = -1;
        private string filterCategory = string.Empty;
        private string filterInstance = string.Empty;
        private List<string> excludeModels = new List<string>();

        /// <summary>
        /// The context goes to the base sink. The list view is the control used to marshal each
        /// change onto its UI thread.
        /// </summary>
        public EventSink(ListView listView, SynchronizationContext context) : base(context)
        {
            this.listView = listView;
        }

        /// <summary>
        /// Must run before any events are expected. It always returns true.
        /// </summary>
        public bool Initialize()
        {
            caseCookie = BusinessAdapter.Instance.Notification.Register(this, NotificationClass.CASE.ToString(), NotificationType.ALL);
            return true;
        }

        public bool Stop()
        {
            if (caseCookie != -1)
            {
                BusinessAdapter.Instance.Notification.Unregister(caseCookie);
            }
            return true;
        }

        /// <summary>
        /// Events whose object is not an ICaseInfoDescriptor are ignored, as are event types other
        /// than the three below. Control.Invoke blocks until the UI thread has run the handler and
        /// rethrows its exceptions here, where they are logged.
        /// </summary>
        public override void OnUiEvent(CMS.Business.Notification.ObjectEventArgs e)
        {
            try
            {
                ICaseInfoDescriptor caseDes = e.EventObject as ICaseInfoDescriptor;
                if (caseDes == null)
                {
                    return;
                }

                switch (e.EventType)
                {
                    case CMS.Business.Notification.NotificationType.CREATE:
                        listView.Invoke(new Action<ICaseInfoDescriptor>(ThreadSafeAddCase), caseDes);
                        break;
                    case CMS.Business.Notification.NotificationType.DELETE:
                        listView.Invoke(new Action<ICaseInfoDescriptor>(ThreadSafeDeleteCase), caseDes);
                        break;
                    case CMS.Business.Notification.NotificationType.UPDATE:
                        listView.Invoke(new Action<ICaseInfoDescriptor>(ThreadSafeUpdateCase), caseDes);
                        break;
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Finds the first column whose header Text equals the attribute name, ignoring case.
        /// Returns -1 when none does. The tab's own GetColumn matches on Tag instead; attribute
        /// columns carry the same string in both.
        /// </summary>
        private int GetColumn(string attribute)
        {
            foreach (ColumnHeader item in listView.Columns)
            {
                string columnHeader = item.Text;
                if (columnHeader == null)
                {
                }
                else if (string.Compare(columnHeader, attribute, true) == 0)
                {
                    return item.Index;
                }
            }

            return -1;
        }

        /// <summary>
        /// Adds a row only for cases whose model category appears in CriticalTypes, is not
        /// excluded, and passes the category and instance filters. Each cell is filled from the
        /// case's attributes, and column widths are refitted afterwards.
        /// </summary>
        protected void ThreadSafeAddCase(ICaseInfoDescriptor caseInfoDes)
        {
            // Builds the "Category\Instance" key matched against ExcludeModels; for example,
            // category "A" and instance "B" give "A\B".
            string modelName = string.Format("{0}\\{1}", DDMdlCache.Instance.GetCaseCategoryByModelID(caseInfoDes.ModelId), DDMdlCache.Instance.GetCaseInstanceByModelID(caseInfoDes.ModelId));
            string category = DDMdlCache.Instance.GetCaseCategoryByModelID(caseInfoDes.ModelId);
            if (!CriticalAttributesController.Instance.CriticalTypes.ContainsKey(category))
            {
                return;
            }

            bool filtered = false;

            foreach (string m in excludeModels)
            {
                if (string.Compare(m, modelName, true) == 0)
                {
                    filtered = true;
                    break;
                }
            }

            if (filtered)
            {
                return;
            }

            IDataDrivenModel mdl = DDMdlCache.Instance.GetModel(caseInfoDes.ModelId);
            if (string.Compare(filterCategory, "All", true) != 0)
            {
                if (string.Compare(mdl.Category, filterCategory, true) != 0)
                {
                    return;
                }


                if (!string.IsNullOrEmpty(filterInstance) && string.Compare(filterInstance, "All", true) != 0 && string.Compare(mdl.Instance, filterInstance, true) != 0)
                {
                    return;
                }
            }

            ListViewItem item = new ListViewItem();
            string client = (string) ClientMgmtSession.Session.GetClientByID(caseInfoDes.ClientId)["DisplayName"].Value;

            item.Text = client;
  

            // SubItems[0] is the item's own text, so after this add and the padding loop the
            // subitem count equals the column count. With 3 columns: 1 + 1 + 1 = 3. This keeps
            // SubItems[column] in range.
            item.SubItems.Add(client);

            for (int i = 2; i < listView.Columns.Count; i++)
            {
                item.SubItems.Add(string.Empty);
            }

            IDataDrivenCaseInfo caseInfo = DDCaseMgmtSession.Session.GetCaseByCaseID(caseInfoDes.ID) as IDataDrivenCaseInfo;

            // Width -2 makes a column fit its header text. Reading it back stores that fitted
            // width, and a column still reading -2 is skipped when widths are restored.
            Dictionary<int, int> widths = new Dictionary<int, int>();
            foreach (ColumnHeader header in listView.Columns)
            {
                header.Width = -2;
                widths[header.Index] = header.Width;
            }

            foreach (CMS.Business.DataDriven.IDataDrivenAttribute ca in caseInfo.Attributes)
            {
                int column = GetColumn(ca.Model.Name);
                if (column == -1)
                {
                    continue;
                }

                string value = string.Empty;

                // Dates strictly between DateTimeUtil.MIN_VALUE and MAX_VALUE show as a short date
                // in the current culture; any other date shows blank.
                if (ca.Value is DateTime)
                {
                    value = (((DateTime)ca.Value).Ticks > CMS.Business.Util.DateTimeUtil.MIN_VALUE.Ticks && ((DateTime)ca.Value).Ticks < CMS.Business.Util.DateTimeUtil.MAX_VALUE.Ticks) ? ((DateTime)ca.Value).ToShortDateString() : string.Empty;
                }
                else
                {
                    // A detached TextEdit is used only to format the value. Numeric types get a
                    // Numeric mask, and UseMaskAsDisplayFormat makes Text return the masked,
                    // culture-formatted number.
                    var textValue = new TextEdit();
                    textValue.EditValue = ca.Value;

                    if (ca.Value is double || ca.Value is decimal || ca.Value is Int16 || ca.Value is int || ca.Value is Int64 || ca.Value is float || ca.Value is UInt16 || ca.Value is UInt32 || ca.Value is UInt64)
                    {
                        textValue.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
                    }

                    textValue.Properties.Mask.UseMaskAsDisplayFormat = true;
                    value = textValue.Text;
                }

                item.SubItems[column].Text = value;
            }

            // The int case ID in Tag is what delete, update, double-click and the popup menu use
            // to find the case again.
            item.Tag = caseInfoDes.ID;
            listView.Items.Add(item);

            // Each measured column is first fitted to its content (-1), then the larger of the
            // content and header widths is kept. Example: header 80 and content 50 gives 80;
            // header 80 and content 120 gives 120.
            foreach (ColumnHeader header in listView.Columns)
            {
                if (widths[header.Index] == -2)
                {
                    continue;
                }

                header.Width = -1;
                if (widths[header.Index] > header.Width)
                {
                    header.Width = widths[header.Index];
                }
            }
        }

        /// <summary>
        /// Removes the first row whose Tag equals the case ID. Nothing happens when no row matches.
        /// </summary>
        protected void ThreadSafeDeleteCase(ICaseInfoDescriptor caseInfoDes)
        {
            foreach (ListViewItem item in listView.Items)
            {
                if (item.Tag is int && (int)item.Tag == caseInfoDes.ID)
                {
                    item.Remove();
                    break;
                }
            }
        }

        /// <summary>
        /// Refreshes every existing row tagged with the case ID from the case's current attributes.
        /// A case not already shown is not added here. Cells with no matching attribute keep their
        /// previous text.
        /// </summary>
        protected void ThreadSafeUpdateCase(ICaseInfoDescriptor caseInfoDes)
        {
            foreach (ListViewItem item in listView.Items)
            {
                if (item.Tag is int && (int)item.Tag == caseInfoDes.ID)
                {
                    for (int i = 2; i < listView.Columns.Count; i++)
                    {
                        item.SubItems.Add("-");
                    }

                    IDataDrivenCaseInfo caseInfo = DDCaseMgmtSession.Session.GetCaseByCaseID(caseInfoDes.ID) as IDataDrivenCaseInfo;

                    Dictionary<int, int> widths = new Dictionary<int, int>();
                    foreach (ColumnHeader header in listView.Columns)
                    {
                        header.Width = -2;
                        widths[header.Index] = header.Width;
                    }

                    foreach (CMS.Business.DataDriven.IDataDrivenAttribute ca in caseInfo.Attributes)
                    {
                        int column = GetColumn(ca.Model.Name);
                        if (column == -1)
                        {
                            continue;
                        }

                        string value = string.Empty;

                        if (ca.Value is DateTime)
                        {
                            value = (((DateTime)ca.Value).Ticks > CMS.Business.Util.DateTimeUtil.MIN_VALUE.Ticks && ((DateTime)ca.Value).Ticks < CMS.Business.Util.DateTimeUtil.MAX_VALUE.Ticks) ? ((DateTime)ca.Value).ToShortDateString() : string.Empty;
                        }
                        else
                        {
                            var textValue = new TextEdit();
                            textValue.EditValue = ca.Value;

                            if (ca.Value is double || ca.Value is decimal || ca.Value is Int16 || ca.Value is int || ca.Value is Int64 || ca.Value is float || ca.Value is UInt16 || ca.Value is UInt32 || ca.Value is UInt64)
                            {
                                textValue.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
                            }

                            textValue.Properties.Mask.UseMaskAsDisplayFormat = true;
                            value = textValue.Text;
                        }

                        item.SubItems[column].Text = value;
                    }

                    item.Tag = caseInfoDes.ID;

                    foreach (ColumnHeader header in listView.Columns)
                    {
                        if (widths[header.Index] == -2)
                        {
                            continue;
                        }

                        header.Width = -1;
                        if (widths[header.Index] > header.Width)
                        {
                            header.Width = widths[header.Index];
                        }
                    }

                }
            }
        }
    }

    /// <summary>
    /// Register tab for the deeds model. It shows one row per critical object: the client, then one
    /// column per critical attribute, then any configured additional party columns. Rows reload
    /// when the list control's filter changes.
    /// </summary>
    public class RiskDeedCriticalAttributesRegisterTab : ARiskTab
    {
        private System.Windows.Forms.Panel _centerPanel;
        private bool _loaded = false;
        private ListView _listView = null;
        private EventSink eventSink = null;
        private ICriticalAttributesMgmtSession _criticalAttributesMgmtSession = null;
        private RiskWillsAndDeedsListControl _listControl = null;

        public RiskDeedCriticalAttributesRegisterTab() : base()
        {
            // Resolved once here and used later by CustomInitializeComponent and LoadData.
            _criticalAttributesMgmtSession = SessionResolver.Resolve<ICriticalAttributesMgmtSession>("CriticalAttributesMgmtSession");
            InitializeComponent();
        }

        public override bool Initialise()
        {
            return true;
        }

        public override string GetTabName()
        {
            return Local.Instance.GetText(900011);
        }

        public override string GetTabTooltip()
        {
            return Local.Instance.GetText(900012);
        }

        public override string GetTabDescription()
        {
            return Local.Instance.GetText(900013);
        }

        public override RiskTabType GetRiskTabType()
        {            
            return RiskTabType.SecondaryCoreProduct;
        }

        /// <summary>
        /// Resolves its own session. It returns true only when the config flag
        /// "cms.risk.criticaldates.tab" (default true) is set and the deeds model exists with at
        /// least one critical attribute.
        /// </summary>
        public override bool Enabled()
        {
            ICriticalAttributesMgmtSession criticalAttributesSession = SessionResolver.Resolve<ICriticalAttributesMgmtSession>("CriticalAttributesMgmtSession");
            List<IDataDrivenAttributeModel> criticalAttributes = new List<IDataDrivenAttributeModel>();
            IDataDrivenModel model = criticalAttributesSession.DeedsModel;
            if (model != null)
            {
                criticalAttributes = CriticalAttributesController.Instance.CriticalAttributesByModelId(model.ID);                
            }
            return CMSConfigurationSettings.GetConfigBoolean("cms.risk.criticaldates.tab", true) && criticalAttributes.Count > 0;          
        }

        /// <summary>
        /// Rebuilds all rows from FindAll, using the deeds model and the list control's current
        /// filter. It needs the columns and _listControl to exist already, which
        /// CustomInitializeComponent sets up before its first call.
        /// </summary>
        private void LoadData()
        {
            _listView.Items.Clear();
            Dictionary<int, int> widths = new Dictionary<int, int>();
            foreach (ColumnHeader header in _listView.Columns)
            {
                header.Width = -2;
                widths[header.Index] = header.Width;
            }

            // Populate all that we have:
            IDataDrivenModel mdl = _criticalAttributesMgmtSession.DeedsModel;
            List<CriticalObject> criticalObjects = _criticalAttributesMgmtSession.FindAll(mdl.ID, _listControl.Filter, new CriticalObjectAdditionalCriteria());
            foreach (var criticalObject in criticalObjects)
            {
                // limit to only this category / instance
                if (string.Compare(criticalObject.Matter, string.Format("{0}\\{1}", mdl.Category, mdl.Instance), true) != 0)
                {
                    continue;
                }

                ListViewItem item = new ListViewItem();
                item.Text = criticalObject.ClientName;
                // This pads every column after the first with "-", so attributes that are
                // absent show a dash rather than a blank.
                for (int i = 1; i < _listView.Columns.Count; i++)
                {
                    item.SubItems.Add("-");
                }
                foreach (CriticalAttribute attribute in criticalObject.Attributes)
                {
                    // Matches on column Tag. The "Client" column has no Tag, so an attribute never
                    // lands in column 0.
                    int column = GetColumn(attribute);
                    if (column == -1)
                    {
                        continue;
                    }

                    /**
					 * ICriticalAttribute.value is type 'object'.
					 * If type is date time, format is left in culture locale.
					 * Other types are using the 'value' property, which for
					 * globalisation purposes need to be formatted using a
					 * culture/locale object.
					 */

                    string value = string.Empty;

                    if (attribute.value is DateTime)
                    {
                        value = (((DateTime)attribute.value).Ticks > CMS.Business.Util.DateTimeUtil.MIN_VALUE.Ticks && ((DateTime)attribute.value).Ticks < CMS.Business.Util.DateTimeUtil.MAX_VALUE.Ticks) ? ((DateTime)attribute.value).ToShortDateString() : string.Empty;
                    }
                    else
                    {
                        var textValue = new TextEdit();
                        textValue.EditValue = attribute.value;

                        if (attribute.value is double || attribute.value is decimal || attribute.value is Int16 || attribute.value is int || attribute.value is Int64 || attribute.value is float || attribute.value is UInt16 || attribute.value is UInt32 || attribute.value is UInt64)
                        {
                            textValue.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
                        }

                        textValue.Properties.Mask.UseMaskAsDisplayFormat = true;
                        value = textValue.Text;
                    }

                    item.SubItems[column].Text = value;
                }

                // CaseId becomes the row Tag, which the double-click and popup handlers read back
                // as an int.
                item.Tag = criticalObject.CaseId;
                _listView.Items.Add(item);
            }

            // With no rows there is nothing to measure, so the header-fitted widths set above are
            // kept.
            if (_listView.Items.Count == 0)
            {
                return;
            }

            foreach (ColumnHeader header in _listView.Columns)
            {
                if (widths[header.Index] == -2)
                {
                    continue;
                }

                header.Width = -1;
                if (widths[header.Index] > header.Width)
                {
                    header.Width = widths[header.Index];
                }
            }
        }

        /// <summary>
        /// Raised by the list control whenever its filter changes; it reloads every row with the
        /// new filter.
        /// </summary>
        private void OnFilterChanged()
        {
            LoadData();
        }

        /// <summary>
        /// Builds the tab once: the list control and list view go in the panel, and an EventSink is
        /// created with the current SynchronizationContext and filtered to the deeds model. The
        /// columns are then "Client", each critical attribute (Tag equals its name), then
        /// additional party columns, followed by LoadData. Each additional entry must split on ':'
        /// into exactly two parts or it is logged and skipped. Each comma-separated role yields a
        /// header made from the label and the role, or the bracketed text when present. For
        /// example, "Party:Seller, Buyer[Purchaser]" gives "Party Seller" and "Party Purchaser".
        /// Errors are logged, and EndUpdate and the cursor reset always run.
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
            _listView.Dock = System.Windows.Forms.DockStyle.Fill;
            _listView.View = System.Windows.Forms.View.Details;
            _listView.DoubleClick += new EventHandler(OnCaseDoubleClicked);
            _listView.MouseUp += new System.Windows.Forms.MouseEventHandler(OnPopup);

            _listControl.FillPanel.Controls.Add(_listView);

            eventSink = new EventSink(_listView, System.Threading.SynchronizationContext.Current);
            eventSink.Initialize();

            IDataDrivenModel mdl = _criticalAttributesMgmtSession.DeedsModel;

            eventSink.FilterCategory = mdl.Category;
            eventSink.FilterInstance = mdl.Instance;

            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                _listView.BeginUpdate();

                _listView.Items.Clear();
                _listView.Columns.Clear();

                string[] headers = new string[] { "Client"
                };

                for (int i = 0; i < headers.Length; i++)
                {
                    ColumnHeader col = new ColumnHeader();
                    col.Text = headers[i];

                    _listView.Columns.Add(headers[i]);
                }

                List<IDataDrivenAttributeModel> criticalAttributes = new List<IDataDrivenAttributeModel>();
                if (mdl  != null)
                {
                    criticalAttributes = CriticalAttributesController.Instance.CriticalAttributesByModelId(mdl.ID);
                }

                foreach (var attribute in criticalAttributes)
                {
                    ColumnHeader col;
                    string column;
                    col = new ColumnHeader();
                    col.Text = column = attribute.Name;
                    col.Tag = column;

                    _listView.Columns.Add(col);
                }

                List<String> additionalColumns = CriticalAttributesController.GetAdditionalPartiesColumns(mdl);

                foreach (var item in additionalColumns)
                {
                    string[] parts = item.Split(new char[] { ':' });
                    if (parts.Length != 2)
                    {
                        CMSLogger.Logger.WarnFormat("Wills and Deeds Register unable to parse additional column: {0}", item);
                        continue;
                    }

                    string additional = parts[0].Trim();

                    string[] roles = parts[1].Split(new char[] { ',' });
                    foreach (string role in roles)
                    {
                        string value = role.Trim();

                        string match = value;

                        string[] type = value.Split(new char[] { '[', ']' });
                        if (type.Length > 1)
                        {
                            value = type[0];
                            match = type[1];
                        }

                        ColumnHeader col;
                        string column;
                        col = new ColumnHeader();
                        col.Text = column = string.Format("{0} {1}", additional, match);
                        col.Tag = column;

                        _listView.Columns.Add(col);
                    }
                }

                LoadData();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
            finally
            {
                _listView.EndUpdate();
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Opens only on a right-click over a list that has rows. The print command is always
        /// offered. The properties command is added only when exactly one row is selected, and its
        /// int Tag is used to load the case descriptor. The menu is placed at the click point
        /// converted to screen coordinates.
        /// </summary>
        private void OnPopup(object sender, MouseEventArgs e)
        {
            if (_listView.Items.Count == 0 || e.Button != MouseButtons.Right)
            {
                return;
            }

             bool singleitem = false;

             if ((_listView.SelectedItems.Count == 1))
             {
                 singleitem = true;
             }


             PopupMenu ctxMenu = new PopupMenu();
             if (singleitem)
             {
                 ICaseInfoDescriptor cdes = DDCaseMgmtSession.Session.GetCaseDescriptorById((int)_listView.SelectedItems[0].Tag);
                 ctxMenu.MenuCommands.Add(new DataDrivenPropertiesCaseCommand(cdes));
             }
             ctxMenu.MenuCommands.Add(new PrintRegisterMenuCommand(_listView, Local.Instance.GetText(900011)));

             
            ctxMenu.TrackPopup(_listView, _listView.PointToScreen(new System.Drawing.Point(e.X, e.Y)));
        }

        /// <summary>
        /// Opens each selected row whose Tag is an int case ID. The accounts explorer command takes
        /// precedence when the factory has one. Otherwise closed cases open through
        /// ClosedObjectUiUtil and open cases through DataDrivenUiUtil. A null descriptor is
        /// skipped.
        /// </summary>
        private void OnCaseDoubleClicked(object sender, EventArgs e)
        {
            foreach (ListViewItem p in _listView.SelectedItems)
            {
                if (!(p.Tag is int))
                {
                    continue;
                }

                ICaseInfoDescriptor cdes = DDCaseMgmtSession.Session.GetCaseDescriptorById((int)p.Tag);
                if (cdes != null)
                {
                    if (AccountsExplorerMenuFactory.Instance.HasMenuCommand)
                    {
                        AccountsExplorerMenuFactory.Instance.GetAccountMenuCommand(cdes).OnForceClick();
                    }
                    else
                    {
                        if (cdes.Closed)
                        {
                            ClosedObjectUiUtil.OpenClosedCase(cdes);
                        }
                        else
                        {
                            DataDrivenUiUtil.OpenCase(cdes, null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The build runs on first entry only. _loaded is set even when the build throws, so a
        /// failed build is logged once and not retried.
        /// </summary>
        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            if (_loaded)
            {
                return;
            }

            try
            {
                CustomInitializeComponent();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("Failed to initialise RiskCriticalDatesRegisterTab.", ex);
            }
            _loaded = true;
        }

        /// <summary>
        /// Returns the index of the first column whose Tag string equals the attribute name,
        /// ignoring case. Columns without a string Tag are skipped; returns -1 when none matches.
        /// </summary>
        private int GetColumn(CriticalAttribute attribute)
        {
            foreach (ColumnHeader item in _listView.Columns)
            {
                string columnHeader = item.Tag as string;
                if (columnHeader == null)
                {
                    continue;
                }
                else if (string.Compare(columnHeader, attribute.name, true) == 0)
                {
                    return item.Index;
                }
            }

            return -1;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                // Stopping the sink unregisters it, so later case notifications no longer reach
                // this tab's list view.
                if (eventSink != null)
                {
                    eventSink.Stop();
                    eventSink = null;
                }
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Designer

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code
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
            // RiskDeedCriticalAttributesRegisterTab
            // 
            this.Controls.Add(this._centerPanel);
            this.Size = new System.Drawing.Size(660, 309);
            this.ResumeLayout(false);

        }

        #endregion
        #endregion
    }

    /// <summary>
    /// Tab that hosts a summary view for the "le.undertakings" model, built on first entry.
    /// </summary>
    public class RiskUndertakingsRegisterTab : ARiskTab
    {
        private System.Windows.Forms.Panel _centerPanel;
        private bool _loaded = false;
        private UndertakingListView _listView = null;

        public RiskUndertakingsRegisterTab() : base()
        {
            InitializeComponent();
        }

        public override bool Initialise()
        {
            return true;
        }

        public override string GetTabName()
        {
            return Local.Instance.GetText(200191);
        }

        public override string GetTabTooltip()
        {
            return Local.Instance.GetText(200192);
        }

        public override string GetTabDescription()
        {
            return Local.Instance.GetText(200192);
        }

        public override RiskTabType GetRiskTabType()
        {
            return RiskTabType.SecondaryCoreProduct;
        }

        /// <summary>
        /// Returns true straight away when nothing is dirty. Otherwise it only clears the dirty
        /// flag and reports success.
        /// </summary>
        public override bool SaveOptions()
        {
            if (!dirty)
            {
                return true;
            }

            try
            {
                dirty = false;
                return true;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return false;
            }
        }

        /// <summary>
        /// When the tab is dirty, asks a yes/no question captioned with the domain name and saves
        /// only on Yes.
        /// </summary>
        private void PerformSaveIfRequired()
        {
            if (IsDirty())
            {
                if (MessageBox.Show(this, "Would you like to save existing changes?", DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    SaveOptions();
                }
            }
        }

        /// <summary>
        /// Hidden when the "le.undertakings" model cannot be loaded, when the permission check
        /// throws, or when the logged-on user lacks READ on it. Otherwise it follows
        /// "cms.risk.undertakings.tab" (default true).
        /// </summary>
        public override bool Enabled()
        {
            try
            {
                IDataDrivenModel model = DDMdlCache.Instance.GetModel("le.undertakings");
                if (!RoleController.Instance.HasPermission(model.ModelName, new List<string> { "READ" }, Authentication.Instance.LoggedOnUser.ID)) // If no access to model, don't show tab
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(string.Format("Cannot load Undertakings tab as no model found for role {0}", "le.undertakings"), e);
                return false;
            }

            return CMSConfigurationSettings.GetConfigBoolean("cms.risk.undertakings.tab", true);
        }
        /// <summary>
        /// The list view is wrapped by the summary view. The controller is given that view before
        /// Initialise receives the model, and the view then fills the panel.
        /// </summary>
        private void CustomInitializeComponent()
        {
            _listView = new UndertakingListView();

            UndertakingSummaryView view = new UndertakingSummaryView(_listView);
            view.Dock = DockStyle.Fill;
            IDescriptorSummaryController controller = new DescriptorUndertakingSummaryController();
            controller.SetView(view);
            IDataDrivenModel mdl = DDMdlCache.Instance.GetModel("le.undertakings");
            controller.Initialise(mdl);
            _centerPanel.Controls.Add(view);
        }
        /// <summary>
        /// Same once-only pattern as the deeds tab: failures are logged and _loaded is still set.
        /// </summary>
        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            if (_loaded)
            {
                return;
            }

            try
            {
                CustomInitializeComponent();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("Failed to initialise RiskWatchedDocumentRegisterTab.", ex);
            }
            _loaded = true;
        }

        /// <summary>
        /// Saves only when the tab reports itself dirty.
        /// </summary>
        private void acceptButton_Click(object sender, EventArgs e)
        {
            if (IsDirty())
            {
                SaveOptions();
            }
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Designer

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code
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
            // RiskUndertakingsRegisterTab
            // 
            this.Controls.Add(this._centerPanel);
            this.Size = new System.Drawing.Size(660, 309);
            this.ResumeLayout(false);

        }

        #endregion
        #endregion
    }
}
