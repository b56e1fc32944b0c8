/*
 * A WinForms list view for work item entries that wires its designer controls to a shared entry
 * binding source and stores its grid layout in a per-view configuration object. Detail group boxes
 * are shown or hidden from the current entry's WorkItemTypeID, and the duration text boxes show
 * and accept time spans as hours:minutes:seconds. Available time entries come from the first
 * IAvailableTimeSource registered on the root work item, queried over MinDate to MaxDate each time
 * the property is read. Settings are loaded in OnApplySettings and written back in OnSaveSettings,
 * which assumes config has already been set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface;
using LANBEREX.Accounting.Interface.Services;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Configurations;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList.Columns;
using Microsoft.Practices.CompositeUI.SmartParts;


namespace LANBEREX.SmartClient.Accounting.Views {

    [SmartPart]
    public partial class WorkItemEntryListView : BaseView, IWorkItemEntryListView, IItemListView, IRibbonTabPageView, IAvailableTimeEntryView {

        #region "fields"

        /// <summary>
        /// Set on the first Dispose call so that later calls do nothing.
        /// </summary>
        private bool disposed = false;

        private IList<FormattedTaskType> taskTypes;
        private IList<LANBEREX.Accounting.Interface.Constants.WorkItemTypeInfo> workItemTypes;
        private ItemTrackingList<FormattedEmployee> employees;
        private IList<FormattedWorkItemTag> workItemTags;
        private WorkItemEntryListViewConfig config;
        private string dictionaryCulture;
        private bool _inQuickCommit;
        private bool finalising;
        private ItemTrackingList<FormattedWorkItemEntry> workItems;
        private WorkItemEntryLoadArgs loadArgs;
        private RepositoryItemMemoButtonEdit memoButtonEdit;
        private MatterSelector matterSelector;
        private MatterSelector popupMatterSelector;
        private DateTime selectedDate;
        private AutoCorrector taskTypeAutoCorrector;
        private bool isMatterSpecificMode;
        private bool isViewDataUpdating;
        private readonly object updateViewLock = new object();
        private DevExpress.XtraEditors.BaseEdit checkedEditor;
        private bool hasLoaded;
        private LANBEREX.SmartClient.Infrastructure.Interface.Constants.ListViewModes _listViewMode;
        private WorkItemEntryListViewPresenter _presenter;
        /// <summary>
        /// Evaluated when the instance is constructed, so it holds the date of that moment, not of
        /// later use.
        /// </summary>
        private DateTime? dateSpecificDate = DateTime.Today;

        private bool timeEntryPermission = true;

        private AccountingUserConfig _userConfig;

        #endregion

        #region "designer fields"

        private System.Windows.Forms.ErrorProvider errorProvider;
        internal DevExpress.XtraEditors.FormatConditionRuleDataUpdate formatConditionRuleDataUpdate1;

        #endregion

        #region "public properties"

        /// <summary>
        /// Gets or sets the minimum date.
        /// </summary>
        /// <value>
        /// The minimum date.
        /// </value>
        public DateTime? MinDate { get; set; }

        /// <summary>
        /// Gets or sets the maximum date.
        /// </summary>
        /// <value>
        /// The maximum date.
        /// </value>
        public DateTime? MaxDate { get; set; }

        /// <summary>
        /// Reads straight through to the presenter, so _presenter must be assigned before this is
        /// used.
        /// </summary>
        private IDictionary<FormattedWorkItemEntry, DateTime> TimedEntries
        {
            get
            {
                return _presenter.TimedEntries;
            }
        }

        public WorkItemSchedulerForm RecordedTimeSchedulerForm { get; set; }

        public WorkItemSchedulerForm AvailableTimeSchedulerForm { get; set; }

        /// <summary>
        /// Notes the user time source currently we are using.
        /// </summary>
        /// <value>
        /// The current available time source.
        /// </value>
        public IAvailableTimeSource CurrentAvailableTimeSource { get; set; }

        /// <summary>
        /// Gets the available time entries.
        /// </summary>
        /// <value>
        /// The available time entries.
        /// </value>
        public IList<IAvailableTimeEntry> AvailableTimeEntries
        {

            // Each read queries the source again and also overwrites CurrentAvailableTimeSource,
            // including setting it to null when no source is registered.
            get
            {

                // Only the first registered source is used; any others are ignored.
                IAvailableTimeSource item = AvailableTimeSources.FirstOrDefault();
                CurrentAvailableTimeSource = item;

                if (item != null)
                {
                    // Without a MinDate no query runs, and the list from an earlier successful
                    // read is returned, or null if there was none.
                    if (MinDate.HasValue)
                    {
                        try
                        {
                            // MaxDate is passed as it is, so a null upper bound goes to the source
                            // unchanged.
                            _availableTimeEntries = item.GetTimeEntries(MinDate.Value, MaxDate);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                // If GetTimeEntries throws, the exception is swallowed and the previous list is
                // returned.
                return _availableTimeEntries;
            }
        }

        #endregion

        #region "private properties"
        private IList<IAvailableTimeEntry> _availableTimeEntries;

        /// <summary>
        /// Gets the available time sources.
        /// </summary>
        /// <value>
        /// The available time sources.
        /// </value>
        private IList<IAvailableTimeSource> AvailableTimeSources
        {
            get
            {
                // An empty cached result counts as not found, so the lookup runs again on every
                // read until at least one source is registered.
                if (_availableTimeSource == null || !_availableTimeSource.Any())
                {
                    _availableTimeSource = WorkItem.RootWorkItem.Items.FindByType<IAvailableTimeSource>().ToList();
                }
                return _availableTimeSource;
            }
        }
        private IList<IAvailableTimeSource> _availableTimeSource;

        #endregion
        public static string[] activityCodes;
        /// <summary>
        /// Runs once per type, and the resulting array is shared by every instance of the view.
        /// </summary>
        static WorkItemEntryListView()
        {
            // The resource bytes are decoded as UTF-8 and split on commas only, with no trimming,
            // so each code keeps any surrounding whitespace.
            activityCodes = Encoding.UTF8.GetString(ResourceActivityCodes.UTBMScodes).Split(',');
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WorkItemEntryListView"/> class.
        /// </summary>
        public WorkItemEntryListView()
        {
            // Must come first, because every control used below is created by the designer code.
            InitializeComponent();

            // The memo editor reuses the task type popup's Closed and Popup handlers, and it is
            // added to the grid's repository so grid columns can use it as an in-place editor.
            memoButtonEdit = new RepositoryItemMemoButtonEdit();
            memoButtonEdit.PopupControl = narrationPopupContainer;

            memoButtonEdit.Closed += new ClosedEventHandler(taskTypeComboBox_Closed);
            memoButtonEdit.Popup += new EventHandler(taskTypePopupContainerEdit_Popup);
            entryListDataGridControl.RepositoryItems.Add(memoButtonEdit);

            // Relies on the designer having already added "Text" bindings to both duration edits,
            // since CreateBindings looks them up by name.
            CreateBindings();

            // Add the UTBMS ActivityCode Codes

            utbmsRepositoryItemComboBox.Items.AddRange(activityCodes);
            // The auto-save timer begins as soon as the view is constructed, before any data is
            // loaded.
            autoSaveTimer.Start();
        }



        #region "protected methods"
        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">
        /// true to release both managed and unmanaged resources; 
        /// false to release only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (!disposed)
            {
                // Marking this as disposed.
                disposed = true;
                // The finally block makes sure base.Dispose still runs if disposing the presenter
                // or components throws.
                try
                {
                    // Managed objects are released only on an explicit Dispose, not from a
                    // finalizer.
                    if (disposing)
                    {
                        if (_presenter != null)
                        {
                            _presenter.Dispose();
                        }

                        if (components != null)
                        {
                            components.Dispose();
                        }
                    }
                }
                finally
                {
                    // Allow the base class to clean up.
                    base.Dispose(disposing);
                }
            }
        }
        #endregion

        #region "private methods"
        private void CreateBindings()
        {
            // DataSourceUpdateMode.Never stops the bool written to Visible from going back into
            // WorkItemTypeID, and OnPropertyChanged re-evaluates visibility when the entry's type
            // changes.
            var timedBinding = timedDetailsGroupBox.DataBindings.Add("Visible", workItemEntryBindingSource, "WorkItemTypeID");
            timedBinding.DataSourceUpdateMode = DataSourceUpdateMode.Never;
            timedBinding.ControlUpdateMode = ControlUpdateMode.OnPropertyChanged;

            timedBinding.Format += (sender, e) =>
            {
                // The bound value must be a boxed Int16, otherwise the cast throws; a null value
                // hides the box.
                bool visible = (e.Value != null) && ((System.Int16)e.Value == (Int16)WorkItemType.TimedFee);
                e.Value = visible;
            };

            var leaveBinding = leaveDetailsGroupBox.DataBindings.Add("Visible", workItemEntryBindingSource, "WorkItemTypeID");
            leaveBinding.DataSourceUpdateMode = DataSourceUpdateMode.Never;
            leaveBinding.ControlUpdateMode = ControlUpdateMode.OnPropertyChanged;

            leaveBinding.Format += (sender, e) =>
            {
                bool visible = (e.Value != null) && ((System.Int16)e.Value == (Int16)WorkItemType.Leave);
                e.Value = visible;
            };

            var nonTimedBinding = nonTimedDetailsGroupBox.DataBindings.Add("Visible", workItemEntryBindingSource, "WorkItemTypeID");
            nonTimedBinding.DataSourceUpdateMode = DataSourceUpdateMode.Never;
            nonTimedBinding.ControlUpdateMode = ControlUpdateMode.OnPropertyChanged;

            nonTimedBinding.Format += (sender, e) =>
            {
                // Itemised fees and cost recoveries share one detail box, so either type shows it.
                bool visible = (e.Value != null) && (
                        ((System.Int16)e.Value == (Int16)WorkItemType.ItemisedFee)
                        || ((System.Int16)e.Value == (Int16)WorkItemType.CostRecovery)
                );
                e.Value = visible;
            };

            // Add some additional Binding to convert time values to readable formats in these fields:
            Action<object, ConvertEventArgs> convertFormat = (sender, e) =>
            {
                if (e.Value is TimeSpan)
                {
                    var timespan = (TimeSpan)e.Value;
                    // Total hours are floored rather than limited to a day, e.g. a span of 1 day
                    // 2:03:04 has TotalHours 26.05, which is shown as "26:03:04".
                    e.Value = string.Format("{0:00}:{1:00}:{2:00}", Math.Floor(timespan.TotalHours), timespan.Minutes, timespan.Seconds);
                }
            };

            Action<object, ConvertEventArgs> convertParse = (sender, e) =>
            {
                TimeSpan timespan;
                // Text that TimeSpan.TryParse rejects is left as a string, so the binding gets the
                // raw text. Text in the "hours:minutes:seconds" form of the format above is read as
                // total hours, so hours of 24 or more round-trip.
                var text = e.Value as string;
                // "26:03:04" splits into 26, 3 and 4, giving new TimeSpan(26,3,4) = 1.02:03:04,
                // which matches the formatted value. The constructor also normalises values, so
                // "1:90:00" becomes 2:30:00.
                var parts = text == null ? null : text.Split(':');
                int hours, minutes, seconds;
                if (parts != null && parts.Length == 3 && int.TryParse(parts[0], out hours)
                    && int.TryParse(parts[1], out minutes) && int.TryParse(parts[2], out seconds))
                {
                    e.Value = new TimeSpan(hours, minutes, seconds);
                }
                else if (e.Value is string && TimeSpan.TryParse((string)e.Value, out timespan))
                {
                    e.Value = timespan;
                }
            };

            var durationBinding1 = durationTextEdit.DataBindings["Text"];
            // The same two lambdas are wrapped as handlers for both duration boxes, so the two
            // boxes format and parse identically.
            durationBinding1.Format += new ConvertEventHandler(convertFormat.Invoke);
            durationBinding1.Parse += new ConvertEventHandler(convertParse.Invoke);

            var durationBinding2 = duration1TextEdit.DataBindings["Text"];
            durationBinding2.Format += new ConvertEventHandler(convertFormat.Invoke);
            durationBinding2.Parse += new ConvertEventHandler(convertParse.Invoke);

            // The stage lookup's tree shows the StageName and Description fields of the bound
            // stage items.
            stageTreeLookUpEdit.TreeList.Columns.AddRange(new TreeListColumn[]{
                new TreeListColumn(){
                    Name = "Name",
                    Caption = "Name",
                    FieldName = "StageName",
                    Visible = true
                },
                new TreeListColumn(){
                    Name = "Description",
                    Caption = "Description",
                    FieldName = "Description",
                    Visible = true
                }

            });
        }

        /// <summary>
        /// Applies configuration settings for the view.
        /// </summary>
        protected override void OnApplySettings()
        {
            // When no stored configuration exists, a default one is created so that OnSaveSettings
            // always has an object to write to.
            config = GetViewConfig<WorkItemEntryListViewConfig>();

            // set default config if not available
            if (config == null)
            {
                config = new WorkItemEntryListViewConfig();
            }
        }

        /// <summary>
        /// Saves configuration settings for the view.
        /// </summary>
        protected override void OnSaveSettings()
        {
            // save the grid view layout
            MemoryStream layoutStream = new MemoryStream();
            // The layout is serialised to memory first so that it can be stored as a byte array in
            // the config.
            entryListDataGridView.SaveLayoutToStream(layoutStream);
            // Matter and employee modes keep separate layouts, and the value of
            // isMatterSpecificMode at save time decides which slot is overwritten.
            if (isMatterSpecificMode)
            {
                config.MatterViewLayout = layoutStream.ToArray();
            }
            else
            {
                config.EmployeeViewLayout = layoutStream.ToArray();
            }
            
            // Persists the whole config object, including the layout slot that was not changed in
            // this call.
            SaveViewConfig(config);
        }
        #endregion

    }
}
