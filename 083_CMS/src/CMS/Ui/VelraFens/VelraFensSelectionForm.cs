/*
 * Shows a list of precedents in a grid grouped by subgroup, lets the user narrow it by library and
 * search text, and tick the rows they want. The constructor builds the grid and its columns in
 * code inside the designer's docs panel. On load, LoadLibraries fills the library combo once, and
 * each library change or search edit rebuilds the grid's row list through OnSearchTextChanged.
 * SelectedForms maps ticked rows back to precedents by form name, and SaveMapping passes those to
 * the management session under the matter type given at construction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using CMS.Ui.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using CMS.Ui.Preference;
using CMS.Ui.Timesheet;
using CMS.VelraFens.Models;
using CMS.Business.Domain;

namespace CMS.Ui.VelraFens
{
    public partial class VelraFensSelectionForm : AutoTimesheetForm, ITimeTrackOrphan, ITimeTrackSource
    {
        /// <summary>
        /// Built fresh on each read from whatever rows the grid holds now, so it needs the grid to
        /// have been filled first. Every precedent whose FormName equals a ticked row's Name is
        /// added, so a shared form name yields several entries.
        /// </summary>
        public List<VelraFensPrecedent> SelectedForms
        {
            get
            {
                var results = new List<VelraFensPrecedent>();

                foreach(ListDetail details in (control.DataSource as BindingList<ListDetail>))
                {
                    if(details.Checked)
                    {
                        results.AddRange(precedents.Where(x => x.FormName == details.Name));
                    }
                }

                return results;
            }
        }

        /// <summary>
        /// Left empty when no matter type is passed, which makes SaveMapping return without saving.
        /// </summary>
        private string currentMatterType = "";
        private IVelraFensMgmtSession mgmtSession = null;

        private DevExpress.XtraGrid.GridControl control = null;
        private DevExpress.XtraGrid.Views.Grid.GridView view = null;
        private bool loaded = false;
        /// <summary>
        /// The full list every filter reads from; rows are rebuilt from it and never change it.
        /// </summary>
        private List<VelraFensPrecedent> precedents = null;

        /// <summary>
        /// Prefix put on combo items that stand for matter-mapping categories rather than precedent
        /// groups; it is cut off again before the session is queried.
        /// </summary>
        private readonly string PE_Matter_Type = "PEType_";

        public VelraFensSelectionForm(List<VelraFensPrecedent> precedents, IVelraFensMgmtSession velraFensMgmtSession, string matterType = "")
        {
            InitializeComponent();

            this.precedents = precedents;
            currentMatterType = matterType;
            this.mgmtSession = velraFensMgmtSession;

            // Configure the grid control & view
                control = new DevExpress.XtraGrid.GridControl();
                view = new DevExpress.XtraGrid.Views.Grid.GridView();
                control.Dock = DockStyle.Fill;
                control.MainView = view;
                control.Name = "control";
                control.Size = new System.Drawing.Size(575, 377);
                control.TabIndex = 0;
                // The view and control are linked both ways, as the grid needs a main view
                // registered in its view collection.
                control.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
                    this.view});
                view.GridControl = this.control;
                view.OptionsView.ShowGroupPanel = false;
                view.Name = "view";

                // create a check editor for the checked col
                RepositoryItemCheckEdit btn = new RepositoryItemCheckEdit();
                // The check editor is registered with the grid so the Checked column below can use
                // it as its cell editor.
                control.RepositoryItems.Add(btn);

                // configure the filename column
                GridColumn col = view.Columns.AddField("Name");
                // Each AddField name must match a ListDetail property, since rows are bound by
                // property name.
                col.Visible = true;
                col.Width = 20;
                col.SortMode = DevExpress.XtraGrid.ColumnSortMode.DisplayText;
                col.UnboundType = DevExpress.Data.UnboundColumnType.String;

                // Add the grid to the docs panel
                docsPanel.Controls.Add(control);

                // configure the file desc col
                col = view.Columns.AddField("Description");
                col.Visible = true;
                col.UnboundType = DevExpress.Data.UnboundColumnType.String;

                // configure the checked column
                col = view.Columns.AddField("Checked");
                col.Visible = true;
                col.UnboundType = DevExpress.Data.UnboundColumnType.Boolean;
                col.ColumnEdit = btn;

                col = view.Columns.AddField("Subgroup");
                col.Visible = true;
                // GroupIndex 0 makes Subgroup the grouping column, so rows appear under subgroup
                // headers.
                col.GroupIndex = 0;
                col.UnboundType = DevExpress.Data.UnboundColumnType.String;

            // Add the domain to the title
            Text = string.Format(Text, DomainManager.Instance.Domain);

            // Group rows show only the group value, without the column caption.
            view.GroupFormat = "{1}";
            searchTextBox.TextChanged += OnSearchTextChanged;
        }

        #region overides
        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            // Libraries are loaded before the combo's own preferences are applied, so its items
            // exist when those preferences run.
            base.LoadPreferences(Name);
            LoadLibraries();

            libraryComboBox.LoadPreferences(libraryComboBox.Name);
        }
        #endregion


        /// <summary>
        /// Clearing the text raises TextChanged, which rebuilds the list unfiltered for the current
        /// library.
        /// </summary>
        private void OnSearchKeyUp(object sender, KeyEventArgs e)
        {
            if(e.KeyCode == Keys.Escape)
            {
                // The search is cleared
                searchTextBox.Text = string.Empty;
            }
        }

        /// <summary>
        /// Every call discards the old rows and any ticks on them. There are three library modes
        /// (All, a prefixed matter category, or a plain group), each with or without text matching.
        /// </summary>
        private void OnSearchTextChanged(object sender, EventArgs e)
        {
            BindingList<ListDetail> bl = new BindingList<ListDetail>();


            if(string.IsNullOrEmpty(searchTextBox.Text))
            {
                // If we have All selected, show everything
                string libType = libraryComboBox.SelectedItem as string;
                if (libType.Equals("All", StringComparison.OrdinalIgnoreCase))
                {
                    foreach (VelraFensPrecedent x in precedents)
                    {
                        bl.Add(new ListDetail(x.FormName, x.Description, x.SubGroup));
                    }
                }
                // Check if user has query content for PE matter type and see if any rec matter type form matches this
                else if (libType.StartsWith(PE_Matter_Type))
                {
                    // For example, "PEType_Residential" asks the session for the forms mapped to
                    // "Residential".
                    string matterMappingtype = libType.Substring(PE_Matter_Type.Length);
                    var formNames = mgmtSession.GetMatterMappingForms(matterMappingtype);
                    // Keeps precedents whose form name appears in the mapped list, in the order of
                    // the precedents list.
                    foreach (VelraFensPrecedent p in precedents.Where(x => formNames.Any(s => s == x.FormName)))
                    {
                        bl.Add(new ListDetail(p.FormName, p.Description, p.SubGroup));
                    }
                }
                // This is a regular filter by group
                else
                {
                    foreach (VelraFensPrecedent x in precedents.Where(x => x.Group == libraryComboBox.SelectedItem as string))
                    {
                        bl.Add(new ListDetail(x.FormName, x.Description, x.SubGroup));
                    }
                }
            }

            // Otherwise we filter by description and formname
            else
            {
                // If we have All selected, show everything
                string libType = libraryComboBox.SelectedItem as string;
                if (libType.Equals("All", StringComparison.OrdinalIgnoreCase))
                {
                    // Text matching is a case-insensitive substring test on description or form
                    // name; searching "lease" keeps a precedent described as "Commercial Lease".
                    foreach (VelraFensPrecedent x in precedents.Where(x => x.Description.IndexOf(searchTextBox.Text, StringComparison.CurrentCultureIgnoreCase) != -1 || x.FormName.IndexOf(searchTextBox.Text, StringComparison.CurrentCultureIgnoreCase) != -1))
                    {
                        bl.Add(new ListDetail(x.FormName, x.Description, x.SubGroup));
                    }
                }
                // Check if user has query content for PE matter type and see if any rec matter type form matches this
                else if (libType.StartsWith(PE_Matter_Type))
                {
                    string matterMappingtype = libType.Substring(PE_Matter_Type.Length);
                    var formNames = mgmtSession.GetMatterMappingForms(matterMappingtype);
                    foreach (VelraFensPrecedent p in precedents.Where(x => formNames.Any(s => s == x.FormName)))
                    {
                        // Same mapped-form filter as above, with the text match applied to each
                        // survivor.
                        if (p.Description.IndexOf(searchTextBox.Text, StringComparison.CurrentCultureIgnoreCase) != -1 || p.FormName.IndexOf(searchTextBox.Text, StringComparison.CurrentCultureIgnoreCase) != -1)
                            bl.Add(new ListDetail(p.FormName, p.Description, p.SubGroup));
                    }
                }
                // This is a regular filter by group
                else
                {
                    // Group must match exactly; only the text test ignores case.
                    foreach (VelraFensPrecedent x in precedents.Where(x =>
                        x.Group == libraryComboBox.SelectedItem as string &&
                        (x.Description.IndexOf(searchTextBox.Text, StringComparison.CurrentCultureIgnoreCase) != -1 || x.FormName.IndexOf(searchTextBox.Text, StringComparison.CurrentCultureIgnoreCase) != -1)
                        ))
                    {
                        bl.Add(new ListDetail(x.FormName, x.Description, x.SubGroup));
                    }
                }
            }

            // Rebinding, refreshing and then expanding makes every matching row visible rather
            // than hidden under collapsed groups.
            control.DataSource = bl;
            control.RefreshDataSource();
            view.ExpandAllGroups();
        }

        /// <summary>
        /// The loaded flag keeps items from being added twice if this runs again. Groups come
        /// first, then prefixed matter categories, then "All" only if anything was added.
        /// </summary>
        public void LoadLibraries()
        {
            if(!loaded)
            {
                loaded = true;
                foreach (string distinct in precedents.Select(x => x.Group).Distinct())
                {
                    libraryComboBox.Items.Add(distinct);
                }
                // Get recommend maplist on matter type and add to drop-down list
                var matterCategories = mgmtSession.GetMatterMappingMatterCategories();

                foreach (var mc in matterCategories)
                {
                    string item = PE_Matter_Type + mc;
                    libraryComboBox.Items.Add(item);
                }

                if (libraryComboBox.Items.Count > 0)
                {
                    libraryComboBox.Items.Add("All");
                }

                // The handler is attached before the first selection, so selecting index 0 builds
                // the initial list. Because the combo is sorted, index 0 is the alphabetically
                // first item, not necessarily the first one added.
                libraryComboBox.SelectedIndexChanged += OnSelectedLibraryChanged;
                if (libraryComboBox.Items.Count > 0)
                    libraryComboBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Changing library reruns the same filtering with the current search text.
        /// </summary>
        private void OnSelectedLibraryChanged(object sender, EventArgs e)
        {
            OnSearchTextChanged(sender, e);
        }

        #region Overrides
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // Form and combo preferences are saved on close, matching what OnLoad restores.
            base.SavePreferences(Name);

            // Save sort and Library preferences
            libraryComboBox.SavePreferences(libraryComboBox.Name);
        }
        #endregion

        /// <summary>
        /// Only clears ticks on the rows currently bound; the refresh makes the grid redraw them.
        /// </summary>
        private void OnToggleAllClicked(object sender, EventArgs e)
        {
            foreach (ListDetail l in view.DataSource as BindingList<ListDetail>)
            {
                l.Checked = false;
            }

            control.RefreshDataSource();
        }

        private void OnAcceptClicked(object sender, EventArgs e)
        {
            // The dialog result is set before closing so the caller sees OK.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Makes one session call per selected precedent, using the rows ticked at the time of the
        /// call.
        /// </summary>
        public void SaveMapping()
        {
            if (string.IsNullOrEmpty(currentMatterType)) return;
            foreach(var form in SelectedForms)
            {
                mgmtSession.SaveMapping(currentMatterType, form.FormName);
            }
        }

        /// <summary>
        /// The button's designer DialogResult is also Cancel; here it is set explicitly before
        /// closing.
        /// </summary>
        private void OnCancelClicked(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// One grid row. Checked is the only property the grid can change, through the check
        /// editor.
        /// </summary>
        private class ListDetail
        {
            public string Name { get; private set; }
            public bool Checked { get; set; }
            public string Description { get; private set; }
            public string Subgroup { get; private set; }

            public ListDetail(string name, string description, string subGroup)
            {
                Name = name;
                Description = description;
                Subgroup = subGroup;
            }
        }
    }
}
