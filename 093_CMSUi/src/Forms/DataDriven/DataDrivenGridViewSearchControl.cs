/*
 * Lets the user build a search from parameter tiles and raises Search with the collected query
 * parameters and the current page size. Tiles live in a TileControl inside fillPanel, and each
 * tile is given the model and wired back to OnSearchClicked before it is added, whether the user
 * adds it or LoadPreferences rebuilds it. The Enter key, the search button, a tile's own search
 * request and a page-size change all end in OnSearchClicked. Preferences store the control's size
 * and its tiles' attribute names under keys built from PREFERENCE_CONTROL plus an instance name.
 */
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Ui.Forms.Search;
using CMS.Ui.Preference;
using DevExpress.XtraEditors.Repository;
using log4net;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace CMS.Ui.Forms.DataDriven
{
    public class DataDrivenGridViewSearchControl : GridViewSearchControl, IPreference
    {
        #region event handlers
        /// <summary>
        /// The attribute applies to the event's backing delegate field, which keeps subscribers out
        /// of any serialization of the control.
        /// </summary>
        [field: NonSerialized]
        public override event SearchHandler Search;
        #endregion

        #region accessors
        public override IDataDrivenModel Model
        {
            get
            {
                return model;
            }
            set
            {
                model = value;
            }
        }


        #endregion

        #region constructor(s)
        /// <summary>
        /// base.Initialize runs inside InitializeComponent, before CustomInitializeComponent places
        /// the tile control in fillPanel.
        /// </summary>
        public DataDrivenGridViewSearchControl() : base()
        {
            InitializeComponent();
            CustomInitializeComponent();
        }
        #endregion

        #region initalization

        private void InitializeComponent()
        {
            base.Initialize();
            this.searchTextBox.KeyPress += new KeyPressEventHandler(searchTextBox_KeyPress);
            this.ippComboBox.SelectedIndexChanged += new EventHandler(OnItemsPerPageChanged);
            this.searchButton.Click += new EventHandler(OnSearchClicked);
        }

        /// <summary>
        /// The tile control is given the parameter tile type, and PreTileAdded lets each new tile
        /// be checked and wired before it joins. The page-size combo copies this control's skin
        /// settings so that it matches.
        /// </summary>
        private void CustomInitializeComponent()
        {
            this.tileControl = new TileControl();
            tileControl.Dock = DockStyle.Fill;
            this.fillPanel.Controls.Add(tileControl);
            this.tileControl.TileType = typeof(DataDrivenGridViewSearchParameterTileItem);
            this.tileControl.PreTileAdded += new CancelEventHandler(OnBeforeParameterTileAdded);

            this.ippComboBox.LookAndFeel.SkinName = LookAndFeel.SkinName;
            this.ippComboBox.LookAndFeel.UseDefaultLookAndFeel = LookAndFeel.UseDefaultLookAndFeel;
            this.ippComboBox.LookAndFeel.UseWindowsXPTheme = LookAndFeel.UseWindowsXPTheme;
        }

        /// <summary>
        /// The sender is the tile about to be added, not the tile control. Anything that is not a
        /// parameter tile is refused by cancelling; accepted tiles get the current model and report
        /// their search requests through OnSearchClicked.
        /// </summary>
        private void OnBeforeParameterTileAdded(object sender, CancelEventArgs e)
        {
            DataDrivenGridViewSearchParameterTileItem item = sender as DataDrivenGridViewSearchParameterTileItem;

            if (item == null)
            {
                e.Cancel = true;
                return;
            }

            item.Model = model;
            item.SearchClicked += new EventHandler(OnSearchClicked);
        }
        #endregion

        #region handlers
        /// <summary>
        /// Collects the DDQueryParameter held in each tile's Data in tile order, skipping tiles of
        /// other types and tiles whose Data is not a query parameter; with no usable tiles an empty
        /// list is raised.
        /// </summary>
        private void OnSearchClicked(object sender, EventArgs e)
        {
            List<DDQueryParameter> parameters = new List<DDQueryParameter>();
            foreach (TileItem item in this.tileControl.Items)
            {
                DataDrivenGridViewSearchParameterTileItem ddgvstileItem = item as DataDrivenGridViewSearchParameterTileItem;

                if (ddgvstileItem == null)
                {
                    continue;
                }

                DDQueryParameter ddqp = ddgvstileItem.Data as DDQueryParameter;
                if (ddqp == null)
                {
                    continue;
                }

                parameters.Add(ddqp);
            }

            this.Search(parameters, ItemsPerPage);
        }

        /// <summary>
        /// The combo value is parsed as an integer, so its entries must be numeric text; the search
        /// re-runs at once so the new page size takes effect.
        /// </summary>
        private void OnItemsPerPageChanged(object sender, EventArgs e)
        {
            this.ItemsPerPage = int.Parse(ippComboBox.EditValue.ToString());
            this.OnSearchClicked(this, EventArgs.Empty);
        }
        #endregion

        #region IPreference Members
        /// <summary>
        /// A new case-insensitive dictionary replaces the old one, so only the keys written here
        /// are saved. Any failure is logged as a warning and true is still returned.
        /// </summary>
        public override bool SavePreferences(string instance)
        {
            long ticks = DateTime.Now.Ticks;
            this.Preferences = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

            try
            {
                this.Preferences.Add(
                    GridViewSearchControl.PREFERENCE_CONTROL + instance + ".Height",
                    this.Height);
                this.Preferences.Add(
                    GridViewSearchControl.PREFERENCE_CONTROL + instance + ".Width",
                    this.Width);


                #region Parameters
                // Names are kept once each, ignoring case and keeping the first spelling; tiles
                // with no attribute or a blank name are skipped. Tiles Name, NAME and Date are
                // saved as "Name;Date".
                List<string> paramNames = new List<string>();
                foreach (TileItem item in this.tileControl.Items)
                {
                    DataDrivenGridViewSearchParameterTileItem ddgvspItem = item as DataDrivenGridViewSearchParameterTileItem;
                    if (ddgvspItem == null || ddgvspItem.Attribute == null || String.IsNullOrWhiteSpace(ddgvspItem.Attribute.Name) || paramNames.Contains(ddgvspItem.Attribute.Name, StringComparer.InvariantCultureIgnoreCase))
                    {
                        continue;
                    }

                    paramNames.Add(ddgvspItem.Attribute.Name);
                }

                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                foreach (string param in paramNames)
                {
                    if (sb.Length != 0)
                    {
                        sb.Append(';');
                    }

                    sb.Append(param);
                }
                this.Preferences.Add(GridViewSearchControl.PREFERENCE_CONTROL + instance + ".Parameters", sb.ToString());
                #endregion

                PreferenceController.Instance.SavePreferences(this.Preferences);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Warn("Failed to save preferences", e);
            }

            CMSLogger.Logger.Debug(string.Format("Saved user preferences for {0} in {1}", instance, new TimeSpan(DateTime.Now.Ticks - ticks)));
            return true;
        }

        /// <summary>
        /// Height and Width are applied whatever the state; Parameters needs a model, since names
        /// are resolved against it. Each entry has its own try, so one bad value is logged and the
        /// rest still load. Always returns true.
        /// </summary>
        public override bool LoadPreferences(string instance)
        {
            long ticks = DateTime.Now.Ticks;
            string propertyName = string.Empty;
            string prefix = GridViewSearchControl.PREFERENCE_CONTROL + instance;
            this.Preferences = PreferenceController.Instance.ReadPreferences(prefix);
            foreach (KeyValuePair<string, object> pref in Preferences)
            {
                try
                {
                    if (String.Compare(pref.Key, GridViewSearchControl.PREFERENCE_CONTROL + instance + ".Height", true) == 0)
                    {
                        this.Height = int.Parse(pref.Value.ToString());
                        continue;
                    }

                    if (String.Compare(pref.Key, GridViewSearchControl.PREFERENCE_CONTROL + instance + ".Width", true) == 0)
                    {
                        this.Width = int.Parse(pref.Value.ToString());
                        continue;
                    }

                    if (model == null)
                    {
                        continue;
                    }

                    if (String.Compare(pref.Key, GridViewSearchControl.PREFERENCE_CONTROL + instance + ".Parameters", true) == 0)
                    {
                        // Names that no longer resolve to an attribute are skipped. Each new tile
                        // goes through OnBeforeParameterTileAdded by hand for the model and search
                        // wiring, is added, and only then gets its attribute.
                        string[] parameters = pref.Value.ToString().Split(';');
                        foreach (string parameter in parameters)
                        {
                            IDataDrivenAttributeModel ddam = EntityUtil.GetAttribute(parameter, model, false);

                            if (ddam == null)
                            {
                                continue;
                            }

                            DataDrivenGridViewSearchParameterTileItem item = new DataDrivenGridViewSearchParameterTileItem();
                            OnBeforeParameterTileAdded(item, new CancelEventArgs());
                            this.tileControl.Add(item);
                            item.Attribute = ddam;
                        }
                        continue;
                    }
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Warn("Failed to load form preference setting: " + pref.Key, e);
                }
            }

            CMSLogger.Logger.Debug(string.Format("Loaded user preferences for {0} in {1}", instance, new TimeSpan(DateTime.Now.Ticks - ticks)));
            return true;
        }

        public Dictionary<string, object> Preferences
        {
            get
            {
                return this.preferences;
            }
            set
            {
                this.preferences = value;
            }
        }
        #endregion

        #region private functions
        /// <summary>
        /// The Enter key runs the same search as the button.
        /// </summary>
        private void searchTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                this.OnSearchClicked(this, new EventArgs());
            }
        }
        #endregion
    }
}
