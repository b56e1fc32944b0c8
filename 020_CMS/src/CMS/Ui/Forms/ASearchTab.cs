using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CMS.Business.Search;
using DevExpress.XtraTab;

namespace CMS.Ui.Forms
{
    /// <summary>
    /// The base of a search panel that shows as a tab of the advanced search (AdvancedSearchControl
    /// finds the ISearchPanel plug-ins): the panel itself is the content of its tab page, and it
    /// keeps the search text box it was initialised with.
    /// </summary>
    public abstract class ASearchTab : UserControl, ISearchPanel
    {
        protected ISearchTextBox _searchTextBox = null;

        private XtraTabPage _tabPage = null;

        public virtual PluginType PluginType
        {
            get { return PluginType.SecondaryCoreProduct; }
        }

        public abstract bool PanelEnabled { get; }

        public abstract string PluginId { get; }

        public abstract string TabName { get; }

        public abstract string TabTooltip { get; }

        public virtual bool CustomResultsDisplay
        {
            get { return false; }
        }

        public virtual ICollection<SearchableEntityInfo> SelectedEntities
        {
            get { return new List<SearchableEntityInfo>(); }
        }

        public virtual ICollection<SearchableAttributeInfo> SelectedAttributes
        {
            get { return new List<SearchableAttributeInfo>(); }
        }

        public new virtual Size PreferredSize
        {
            get { return base.PreferredSize; }
        }

        public virtual void Initialise(ISearchTextBox searchTextBox)
        {
            _searchTextBox = searchTextBox;
        }

        public abstract void SetSearch(string existingSearch);

        public abstract void Clear();

        /// <summary>
        /// The tab page that holds this panel, made on the first call.
        /// </summary>
        public XtraTabPage GetTabPage()
        {
            if (_tabPage == null)
            {
                _tabPage = new XtraTabPage();
                Dock = DockStyle.Fill;
                _tabPage.Controls.Add(this);
            }
            return _tabPage;
        }
    }
}
