/*
 * Hosts a tab control whose pages come from ISearchPanel plugins discovered when the control
 * loads, and forwards clearing and the entity and attribute selections to whichever page is
 * currently selected. Initialise must run before the control loads, because OnLoad hands the
 * stored search box to each panel. After the tabs are built, OnLoad restores the saved size and
 * selected tab. SavePreferences and LoadPreferences share the Preferences dictionary.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using CMS.Business;
using CMS.Ui.Preference;
using CMS.Business.Util;
using CMS.Business.Plugin;
using CMS.Business.Search;
using DevExpress.XtraTab;
using DevExpress.XtraTab.ViewInfo;

namespace CMS.Ui.Forms
{
    public partial class AdvancedSearchControl : UserControl, IPreference
    {
        /// <summary>
        /// Set only by Initialise and passed to every enabled panel in OnLoad, so it is null there
        /// if Initialise was never called.
        /// </summary>
        private ISearchTextBox _searchTextBox = null;

        private const string PREFERENCE_KEY = "advsearchpanel.";
        private const string PREF_TAB_INDEX = "tabindex";
        Dictionary<string, object> _userPreferences = new Dictionary<string, object>();
        XtraTabControl _searchTabControl;

        public AdvancedSearchControl()
        {
            InitializeComponent();
        }

        public void Initialise( ISearchTextBox searchTextBox )
        {
            _searchTextBox = searchTextBox;
        }

        public void Clear()
        {
            // Only pages that implement ISearchPanel are cleared; any other selected page makes
            // this do nothing.
            if(_searchTabControl.SelectedTabPage is ISearchPanel)
            {
                (_searchTabControl.SelectedTabPage as ISearchPanel).Clear();
            }
        }

        public ICollection<SearchableEntityInfo> SelectedEntities
        {
            get
            {
                // A selected page that is not an ISearchPanel yields a new empty list rather than
                // null, so callers can enumerate without a null check.
                if(_searchTabControl.SelectedTabPage is ISearchPanel )
                {
                    return (_searchTabControl.SelectedTabPage as ISearchPanel).SelectedEntities;
                }
                else
                    return new List<SearchableEntityInfo>();
            }
        }

        public ICollection<SearchableAttributeInfo> SelectedAttributes
        {
            get
            {
                if(_searchTabControl.SelectedTabPage is ISearchPanel )
                {
                    return (_searchTabControl.SelectedTabPage as ISearchPanel).SelectedAttributes;
                }
                else
                    return new List<SearchableAttributeInfo>();
            }
        }

        protected override void OnLoad( EventArgs e )
        {
            base.OnLoad(e);

            // Counts only pages actually added, so skipped panels leave no gaps in the tab
            // indexes.
            int t = 0;
            var sp = new PluginManager<ISearchPanel>();
            sp.PluginType = typeof(ISearchPanel);
            sp.InterfacePlugin = true;
            var plugins = sp.GetPlugins();

            // Sorting before the loop fixes the tab order. Disabled panels and panels with no tab
            // page are skipped.
            plugins.Sort(new PluginTypeComparer<ISearchPanel>());
            foreach ( ISearchPanel panel in plugins )
            {
                if(!panel.PanelEnabled)
                {
                    continue;
                }
                panel.Initialise( _searchTextBox );

                XtraTabPage page = panel.GetTabPage();
                if(page == null)
                {
                     CMSLogger.Logger.Error("Failed to get tab page for Search form. Skipping...");
                     continue;
                }

                _searchTabControl.TabPages.Add( page );

                page.Padding = new Padding( 3 );
                page.TabIndex = t++;
                page.Text = panel.TabName;
                page.Tooltip = panel.TabTooltip;

                // A height of -1 is ignored. The control only grows and never shrinks: for
                // example, a page wanting 500 against a height of 426 sets the height to 500.
                Size s = page.PreferredSize;
                if(s.Height != -1 && s.Height > this.Height)
                {
                    this.Height = s.Height;
                }
            }
            // Runs after all pages exist, so a restored tab index can select one of them.
            LoadPreferences( PREFERENCE_KEY );
        }

        #region IPreference Members

        public bool SavePreferences( string instance )
        {
            try
            {
                // The stored keys always use this fixed prefix, whatever value is passed as the
                // argument.
                string preferenceKey = "oe.ui.form.advsearchpanel.";
                // Replaces the shared dictionary with a fresh case-insensitive one, so the three
                // keys added below cannot collide with earlier entries.
                Preferences = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

                Preferences.Add( preferenceKey + "Width", this.Width );
                Preferences.Add( preferenceKey + "Height", this.Height );
                Preferences.Add( preferenceKey + PREF_TAB_INDEX, _searchTabControl.SelectedTabPageIndex );

                // Any exception from building or saving is logged and reported as false.
                PreferenceController.Instance.SavePreferences( Preferences );

                return true;
            }
            catch(Exception e)
            {
                CMSLogger.Logger.Error("Error saving user preferences for advsearchpanel.", e);
                return false;
            }
        }

        public bool LoadPreferences( string instance )
        {
            string preferenceKey = "oe.ui.form.advsearchpanel.";
            Preferences = PreferenceController.Instance.ReadPreferences( preferenceKey );

            // Each entry has its own try block, so one unparsable value is logged and the
            // remaining entries are still applied.
            foreach ( KeyValuePair<string, object> pair in Preferences )
            {
                try
                {
                    // Keys are matched by substring, in this order. A value that is not a string
                    // becomes null through the as cast, and int.Parse(null) then throws into the
                    // catch below.
                    if (pair.Key.Contains("Width"))
                    {
                        int width = int.Parse(pair.Value as string);
                        this.Width = width;
                    }
                    else if (pair.Key.Contains("Height"))
                    {
                        int height = int.Parse(pair.Value as string);
                        this.Height = height;
                    }
                    else if( pair.Key.Contains(PREF_TAB_INDEX))
                    {
                        _searchTabControl.SelectedTabPageIndex = int.Parse(pair.Value as string);
                    }
                }
                catch ( Exception e )
                {
                    CMSLogger.Logger.Error("Failed to load list view user preferences for " + pair.Key, e);
                }
            }
            // Always returns true; failures appear only in the log.
            return true;
        }

        public Dictionary<string, object> Preferences
        {
            get
            {
                return _userPreferences;
            }
            set
            {
                _userPreferences = value;
            }
        }

        #endregion
    }
}
