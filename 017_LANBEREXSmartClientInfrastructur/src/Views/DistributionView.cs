/*
 * Lists the available distributors in a checked list and shows the configuration control of the
 * selected one in the panel beside it. Distributors set through the Distributors property are
 * wrapped in UIDistributor so the list can show their channel name. Each wrapper's config control
 * is created on first need, cached in _configUiMap and reused after that. InitView stores the
 * arguments used to create later controls and passes them to the controls already built.
 * GetSelectedDistributors collects a config from every checked distributor whose control
 * validates, and on dispose the cached controls are removed from the work item's smart parts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Forms;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Configuration;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.Views;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace LANBEREX.SmartClient.Infrastructure.Module.Views
{
    [SmartPart]
    public partial class DistributionView : Infrastructure.Library.Views.BaseView, IDistributionView
    {
        #region UIDistributor
        /// <summary>
        /// Exposes ChannelName as DisplayName, the list's display member. It does not override
        /// equality, so _configUiMap entries are keyed by wrapper instance.
        /// </summary>
        private class UIDistributor
        {
            IDistributor _inner;

            public UIDistributor(IDistributor inner)
            {
                _inner = inner;
            }

            public IDistributor Inner
            {
                get { return _inner; }
            }
            public string DisplayName
            {
                get { return _inner.ChannelName; }
            }
        }

        #endregion

        #region DistroMethodUIConfig
        [DataContract]
        class DistributionViewConfig : BaseConfig
        {
            public DistributionViewConfig()
            {
                // The default export path is the user's personal documents folder.
                PdfExportPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }

            [DataMember]
            public string PdfExportPath { get; set; }
        }

        #endregion

        #region Private Fields
        private DistributionViewPresenter _presenter;

        #endregion

        #region Constructor

        public DistributionView()
        {
            InitializeComponent();
            _allDistributors = new BindingList<UIDistributor>();
            _configUiMap = new Dictionary<UIDistributor, IDistributorConfigUI>();
        }
        #endregion

        private bool _disposed = false;
        protected override void Dispose(bool disposing)
        {
            // Prevents a second Dispose call from running the smart part removal again.
            if (_disposed)
                return;
            _disposed = true;

            // Make sure we explicitly remove all configUI from the smartpart collection!
            foreach (IDistributorConfigUI configUi in _configUiMap.Values)
            {
                // Removal errors are ignored, so one failing control does not stop the others or
                // the base dispose.
                try { WorkItem.SmartParts.Remove(configUi); }
                catch { }
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Properties
        /// <summary>
        /// [CreateNew] makes the builder create a presenter and set it here. The setter links the
        /// presenter back to this view.
        /// </summary>
        [CreateNew]
        public DistributionViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        #endregion

        #region Overriden Methods
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Skipped in design mode, so the designer neither binds data nor calls the presenter.
            if (this.DesignMode == false)
            {
                distroMethodBindingSource.DataSource = _allDistributors;
                _presenter.OnViewReady();
            }
        }

        #endregion
        #region Implementation of IDistributionView
        /// <summary>
        /// Save current view setting into local settingdb
        /// </summary>
        protected override void OnSaveSettings()
        {
            base.OnSaveSettings();
        }

        /// <summary>
        /// Retrieve view setting from local settingdb and put on the View controls
        /// </summary>
        protected override void OnApplySettings()
        {
            base.OnApplySettings();
        }
        private void distroMethodCheckedList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing first keeps at most one config control in the panel. Clear only detaches
            // the cached control and does not dispose it.
            this.configPanelControl.Controls.Clear();
            var selected = this.distroMethodCheckedList.SelectedItem as UIDistributor;
            if (selected != null)
            {
                IDistributorConfigUI selectedCfgUI = null;
                // The control is created with the current ItemsArgs, which is null if InitView has
                // not run yet.
                if (!_configUiMap.ContainsKey(selected))
                {
                    selectedCfgUI = selected.Inner.CreateConfigUI(WorkItem, ItemsArgs);
                    _configUiMap[selected] = selectedCfgUI;
                }
                else
                    selectedCfgUI = _configUiMap[selected];

                // Config UIs must derive from UserControl, or this cast throws
                // InvalidCastException.
                var userControl = (UserControl)selectedCfgUI;
                userControl.Dock = DockStyle.Fill;
                this.configPanelControl.Controls.Add(userControl);
            }
        }

        private BindingList<UIDistributor> _allDistributors;
        private IDictionary<UIDistributor, IDistributorConfigUI> _configUiMap;
        public void InitView(IDictionary<string,object> args)
        {
            ItemsArgs = args;
            // Only controls already built are updated here. Controls built later get the arguments
            // at creation through ItemsArgs.
            _configUiMap.Where(cm => cm.Value != null).ForEach(cm => cm.Value.InitView(args));
        }

        private IDictionary<string,object> ItemsArgs;

        public IList<IDistributor> Distributors
        {
            get
            {
                // Returns a new list, so changing it does not change the view.
                return _allDistributors.Select(d => d.Inner).ToList();
            }
            set
            {
                _allDistributors.Clear();
                foreach (var d in value)
                    _allDistributors.Add(new UIDistributor(d));
            }
        }

        public IDictionary<IDistributor, IDistributorConfig> GetSelectedDistributors()
        {
            var retval = new Dictionary<IDistributor, IDistributorConfig>();
            foreach (var selected in this.distroMethodCheckedList.CheckedItems.Cast<UIDistributor>())
            {
                // A checked item that was never selected has no config UI yet, so it is built here.
                IDistributorConfigUI ui;
                if (!_configUiMap.TryGetValue(selected, out ui))
                {
                    ui = selected.Inner.CreateConfigUI(WorkItem, ItemsArgs);
                    _configUiMap[selected] = ui;
                }
                // A checked distributor whose control fails validation is left out silently: with
                // three checked and one invalid, the result holds two entries.
                if (ui.Validate())
                {
                    var cfg = ui.GetConfig();
                    retval[selected.Inner] = cfg;
                }
            }
            return retval;
        }

        #endregion
    }
}
