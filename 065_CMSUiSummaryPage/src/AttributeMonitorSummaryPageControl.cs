/*
 * Shows attribute monitors as DevExpress pie charts, one tab per model and attribute pair.
 * LoadComponent pings the monitor service, then builds the tab control on the UI thread and fills
 * it from every monitor, grouped first by model and then by attribute. During that build the
 * controller singleton gets a reference to this control, and it later calls UpdateAttributeMonitor
 * when a notification arrives; that call finds or creates the matching tab and replaces its chart.
 * These calls can come from more than one thread, so tab lookup locks the tab control and chart
 * building locks the page.
 */
using CMS.Business.DataDriven;
using CMS.Business.Util;
using DevExpress.XtraCharts;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace CMS.Ui.SummaryPage
{
    /// <summary>
    /// Implements the summary-page component contract so the summary list can load it, and the
    /// preference contract, whose save and load report success without storing anything.
    /// </summary>
    public class AttributeMonitorSummaryPageControl : UserControl, ISummaryPageComponent, Ui.Preference.IPreference
    {
        /// <summary>
        /// Set true only after a successful load, and read through IsInitialized.
        /// </summary>
        private bool _isInitialised = false;
        private Dictionary<string, Object> _preferences = null;
        private SummaryPageComponentPriority _priority = SummaryPageComponentPriority.LOW;
        /// <summary>
        /// Null until ThreadSafeInitialize runs, and GetAttributePage locks on it, so
        /// UpdateAttributeMonitor must not run before a load has created it.
        /// </summary>
        private TabControl tabControl = null;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Wraps methods passed to Invoke; each takes its arguments packed in one object array,
        /// which is why callers nest an array inside the Invoke argument array.
        /// </summary>
        private delegate void ThreadSafeMethod(object[] args);

        #region Constructor/Disposer
        public AttributeMonitorSummaryPageControl()
        {
            InitializeComponent();
            AutoScroll = true;
        }
        #endregion

        /// <summary>
        /// The chart data comes from a fresh FindByAttribute query on the session for this model
        /// and attribute, not from the ams list.
        /// </summary>
        public void UpdateAttributeMonitor(string model, string attribute, List<IAttributeMonitorInfo> ams)
        {
            AddChart(GetAttributePage(model, attribute), AttributeMonitorUtil.Instance.Session.FindByAttribute(model, attribute));
        }


        #region INotificationSink Members
        [field: NonSerialized]
        public event ComponentLoading ComponentLoading;    // Notify main summary list UI that a component begins loading
        [field: NonSerialized]
        public event ComponentLoaded Loaded;               // Notify main summary list UI that a component has loaded

        public void OnNameHeaderClick(object sender, EventArgs e)
        { }

        public string ComponentName { get { return "Monitors"; } }

        /// <summary>
        /// If Ping fails it returns without raising either event. Otherwise it raises
        /// ComponentLoading, builds the page, raises Loaded and marks the component initialized. An
        /// exception from the build is logged by the inner catch and leaves IsInitialized false,
        /// and the outer catch logs anything thrown before that.
        /// </summary>
        public void LoadComponent(object threadState)
        {
            try
            {
                if (!AttributeMonitorUtil.Instance.Ping()) { return;  }

                ComponentLoading(this);
                try
                {
                    // Controls must be created on the thread that owns this control, so a
                    // background caller marshals the build through Invoke; the inner array becomes
                    // the single args parameter of ThreadSafeInitialize.
                    if (InvokeRequired)
						Invoke(new ThreadSafeMethod(ThreadSafeInitialize), new object[] { new object[] { } });
                    else
                        ThreadSafeInitialize(new object[] { });

                    Loaded(this);
                    IsInitialized = true;
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error(ex);                    
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("Failed to load Attribute Monitor Summary Page Control", ex);
            }
        }

        /// <summary>
        /// Creates the tab control, registers this control with the controller so later
        /// notifications reach it, then adds one tab with its chart per model and attribute pair.
        /// </summary>
        private void ThreadSafeInitialize(object[] args)
        {
            tabControl = new TabControl();
            tabControl.Dock = DockStyle.Fill;
            Controls.Add(tabControl);
            // Assigned after tabControl exists, so a notification handled by the controller from
            // here on can reach UpdateAttributeMonitor without hitting a null tab control.
            AttributeMonitorSummaryPageController.Instance.AttributeMonitorControl = this;
            //
            // Get the current data
            List<IAttributeMonitorInfo> ams = AttributeMonitorUtil.Instance.Session.FindAll();
            // Monitors are grouped by model, and each group is split again by attribute, so a
            // model with attributes A and B yields two tabs.
            Dictionary<string, List<IAttributeMonitorInfo>> models = AttributeMonitorUtil.Instance.SortByModel(ams);
            foreach (string model in models.Keys)
            {
                Dictionary<string, List<IAttributeMonitorInfo>> attributes = AttributeMonitorUtil.Instance.SortByAttribute(models[model]);
                foreach (string attribute in attributes.Keys)
                {
                    AddChart(GetAttributePage(model, attribute), attributes[attribute]);
                }
            }
        }

        public bool CloseComponent()
        {
            return true;
        }

        public void UpdateComponent(object threadData)
        { }

        public bool IsInitialized
        {
            get { return _isInitialised; }
            set { _isInitialised = value; }
        }

        public SummaryPageComponentPriority Priority
		{
			get { return _priority; }
			set { _priority = value; }
		}

		public Control ComponentContainer
		{
			get { return this; }
		}
        #endregion

        #region Preference Members
        public bool SavePreferences(string instance)
		{
			return true;
		}

		public bool LoadPreferences(string instance)
		{
			return true;
		}

		public Dictionary<string, Object> Preferences
		{
			get { return _preferences; }
			set { _preferences = value; }
		}
		#endregion

        /// <summary>
        /// Returns the tab whose Tag holds this model and attribute, compared case-insensitively,
        /// and creates and adds one if none matches. Tabs without a two-element string array Tag
        /// are skipped. It returns null if adding the new tab throws, and AddChart treats a null
        /// page as nothing to do.
        /// </summary>
        private TabPage GetAttributePage(string model, string attribute)
        {
            TabPage page = null;
            lock (tabControl)
            {
                foreach (TabPage tab in tabControl.TabPages)
                {
                    if (!(tab.Tag is string[])) { continue; }
                    
                    string[] pagetag = tab.Tag as string[];
                    if (pagetag == null || pagetag.Length != 2) { continue; }

                    if (System.Collections.CaseInsensitiveComparer.Default.Compare(pagetag[0], model) == 0 &&
                        System.Collections.CaseInsensitiveComparer.Default.Compare(pagetag[1], attribute) == 0)
                    {
                        page = tab;
                        break;
                    }
                }

                if (page == null)
                {
                    // Create a new tab
                    page = new TabPage();
                    // The title joins model and attribute with a space, e.g. model Printer and
                    // attribute Status give "Printer Status".
                    page.Text = String.Format("{0} {1}", model, attribute);
                    // This two-element Tag is what the lookup loop above matches on.
                    page.Tag = new string[] { model, attribute };
                    try
                    {
                        // A tab page has to be added on the thread that owns tabControl.
                        if (tabControl.InvokeRequired)
                            tabControl.Invoke(new ThreadSafeMethod(ThreadSafeAddPage), new object[] { new object[] { page } });
                        else
                            ThreadSafeAddPage(new object[] { page });
                    }
                    catch (Exception ex)
                    {
                        CMSLogger.Logger.Error(ex);
                        return null;
                    }
                }
            }
            return page;
        }

        private void ThreadSafeAddPage(object[] args)
        {
            tabControl.TabPages.Add(args[0] as TabPage);
        }

        /// <summary>
        /// Builds a pie series with one point per monitor. Each point is labelled by the monitor's
        /// value, or "Undefined" when that is null or empty, and sized by its count. Any existing
        /// chart on the page is then replaced by a new chart holding that series. Returns without
        /// change if page or ams is null.
        /// </summary>
        private void AddChart(TabPage page, List<IAttributeMonitorInfo> ams)
        {
            if (page == null || ams == null) { return; }
            //
            // Multiple threads call this function to update the GUI
            // We seem to be adding the chart to the components' tab before the previous chart is removed 
            // - causing a crash in VisualStudio since the child of the page already contains something
            // To prevent this, I am simply locking the page. 
            lock (page)
            {
                Series series = new Series();
                PieSeriesView view = new PieSeriesView();
                view.Rotation = 90;
                view.RuntimeExploding = true;
                series.View = view;
                series.PointOptions.PointView = PointView.ArgumentAndValues;
                foreach (IAttributeMonitorInfo ami in ams)
                {
                    SeriesPoint point = new SeriesPoint(
                        String.IsNullOrEmpty(ami.Value) ? "Undefined" : ami.Value,
                        new double[] { ami.Count });
                    // Keeping the monitor object on the point lets the old and new points be
                    // compared by Tag below.
                    point.Tag = ami;
                    series.Points.Add(point);
                }

                ChartControl chart = null;

                // An existing chart is recognized only when the page holds exactly one control and
                // that control is a ChartControl; otherwise a new chart is added next to whatever
                // the page already holds.
                if (page.Controls.Count == 1 && (page.Controls[0] is ChartControl))
                {
                    //
                    // Check if it needs updated. If it needs updated, remove from the page and continue.
                    // Update needed if
                    //  # Points new/different than the points in the old chart
                    chart = page.Controls[0] as ChartControl;
                    bool equal = false;
                    // Each old point's Tag is checked with Equals against the Tags of the new
                    // points, and the scan stops at the first old point with no match.
                    foreach (SeriesPoint point in chart.Series[0].Points)
                    {
                        bool exists = false;
                        foreach (SeriesPoint mypoint in series.Points)
                        {
                            if (mypoint.Tag.Equals(point.Tag))
                            {
                                exists = true;
                                break;
                            }
                        }
                        if (!exists)
                        {
                            equal = false;
                            break;
                        }
                    }
                    if (equal) { return; }
                    // Remove the existing chart. It needs updated.
                    WinFormsUitl.RemoveControlFromParent(page, chart);
                }
                //
                // Build the chart
                chart = new ChartControl();
                chart.Dock = DockStyle.Fill;
                chart.Legend.AlignmentHorizontal = LegendAlignmentHorizontal.Right;
                WinFormsUitl.AddControlToParent(page, chart);
                chart.Series.Add(series);
            }
        }

        #region IDispose
        /// <summary>
        /// Shutting the controller down unregisters its notification sink and clears the singleton,
        /// so a later Instance access creates a fresh controller that registers again.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                AttributeMonitorSummaryPageController.Instance.Shutdown();                
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Initialize GUI
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion
    }
}
