/*
 * Wraps a DevExpress grid that lists search results in three read-only columns, Type, Name and
 * Value, and turns user actions into its own events. The grid is bound to a BindingList of
 * SearchResultRow wrappers. The column values are unbound and are filled on demand by asking each
 * wrapper for the field named by the column. Double-click and Enter raise ResultDoubleClicked and
 * focus changes raise ResultClicked, each with the first selected ISearchResult as sender, while
 * Escape raises CancelClicked with the control itself as sender. Setting Results replaces the
 * whole binding list; reading it copies the results back out.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using System.Data;
using System.ComponentModel;
using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business.Doc;
using CMS.Business.DataDriven;
using CMS.Business.Search;
using CMS.Business.User;
using DevExpress.Data;
using DevExpress.XtraGrid.Views.Base;
using CMS.Business.Domain;
using CMS.Business;

namespace CMS.Ui.Forms.Search
{
    /// <summary>
    /// Encapsulates the search result view and the components utilised
    /// </summary>
    public class SearchResultGridView : UserControl
    {
        /// <summary>
        /// The field target applies the attribute to the event's backing field, so subscribers are
        /// left out of serialization.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler ResultDoubleClicked;
        [field: NonSerialized]
        public event EventHandler ResultClicked;
        [field: NonSerialized]
        public event EventHandler CancelClicked;

        #region SearchResultGridView Variables

        private DevExpress.XtraGrid.GridControl gridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView;

        #endregion

        #region Constructors
        public SearchResultGridView ()
        {
            // Setup the grid control
            gridControl = new DevExpress.XtraGrid.GridControl();
            gridView = new DevExpress.XtraGrid.Views.Grid.GridView();

            gridView.GridControl = gridControl;
            gridView.Name = "gridView";

            gridView.DoubleClick += new EventHandler(OnResultDoubleClick);
            // Every focused row change fires ResultClicked with the first selected row.
            gridView.FocusedRowChanged += delegate(object s, FocusedRowChangedEventArgs fe) { this.OnResultClick(s, null); };
            gridView.KeyDown += new KeyEventHandler(OnResultKeyDown);
            gridView.CustomUnboundColumnData += new CustomColumnDataEventHandler(OnCustomUnboundColumnData);
            gridView.OptionsSelection.EnableAppearanceFocusedCell = false;


            // Setup the columns
            // 
            // gridControl
            // 
            this.gridControl.Dock = DockStyle.Fill;
            this.gridControl.Location = new System.Drawing.Point(0, 0);
            this.gridControl.MainView = this.gridView;
            this.gridControl.Name = "gridControl";
            this.gridControl.Size = new System.Drawing.Size(575, 377);
            this.gridControl.TabIndex = 0;
            this.gridControl.ViewCollection.AddRange(new BaseView[] {
            this.gridView});
            // The grid starts with an empty binding list, so the handlers find a list of the
            // expected type even before Results is set.
            this.gridControl.DataSource = new BindingList<SearchResultRow>();

            // All three columns are unbound strings; their values come from
            // OnCustomUnboundColumnData, not from properties of the bound rows.
            Dictionary<string, UnboundColumnType> columns = new Dictionary<string, UnboundColumnType>()
            {
                {"Type", UnboundColumnType.String}
                , {"Name", UnboundColumnType.String}
                , {"Value", UnboundColumnType.String}
            };

            foreach (string columnName in columns.Keys)
            {
                GridColumn col = this.gridView.Columns.AddField(columnName);
                // Turns off multi-select on the shared view; this runs once for each column.
                col.View.OptionsSelection.MultiSelect = false;
                col.Caption = columnName;
                col.UnboundType = columns[columnName];
                col.Visible = true;
                col.OptionsColumn.AllowEdit = false;
            }
            this.Controls.Add(gridControl);
        }
        #endregion

        #region SearchResultGridView Methods
        #region Grid Control Events

        /// <summary>
        /// Handles getting data for the unbound columns
        /// </summary>
        /// <param name="sender">The DataGridView</param>
        /// <param name="e">containing of the urrent datarow</param>
        private void OnCustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
        {
            BindingList<SearchResultRow> list = gridControl.DataSource as BindingList<SearchResultRow>;

            // ListSourceRowIndex is the position in the bound list, not the row on screen, so
            // sorting the grid does not mix up the values.
            SearchResultRow row = list[e.ListSourceRowIndex];

            if (row != null)
                e.Value = row.GetFieldValue(e.Column.FieldName);
        }

        #endregion


        #region Widget Events
        /// <summary>
        /// Handles submitting the form if enter is hit
        /// </summary>
        /// <param name="sender">The ResultsDetailForm</param>
        /// <param name="e">Key Event a rgs</param>
        private void OnResultKeyDown(
            object sender,
            KeyEventArgs e)
        {
            // Enter acts like a double-click: only the first selected row is sent, and nothing
            // happens without a subscriber or a bound list.
            if (e.KeyCode == Keys.Return)
            {
                if (ResultDoubleClicked == null) return;
                if (gridControl.DataSource as BindingList<SearchResultRow> == null) return;
                BindingList<SearchResultRow> list = gridControl.DataSource as BindingList<SearchResultRow>;

                foreach (int row in gridView.GetSelectedRows())
                {
                    // GetSelectedRows returns view row handles; GetDataSourceRowIndex maps each
                    // one back to its index in the binding list, so the right result is sent after
                    // sorting.
                    ResultDoubleClicked(list[gridView.GetDataSourceRowIndex(row)].result, EventArgs.Empty);
                    break;
                }

            }
            if (e.KeyCode == Keys.Escape && CancelClicked != null)
            {
                // SearchBrowserForm handles this event by closing with Cancel.
                CancelClicked(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Raises the ResultClicked event if there is a result selected
        /// </summary>
        /// <param name="sender">The DataGridView</param>
        /// <param name="e">null</param>
        private void OnResultClick(
            object sender,
            SelectionChangedEventArgs e)
        {
            // Called from FocusedRowChanged with null arguments; the e parameter is not read.
            if (ResultClicked == null) return;

            if (gridControl.DataSource as BindingList<SearchResultRow> == null) return;
            BindingList<SearchResultRow> list = gridControl.DataSource as BindingList<SearchResultRow>;

            foreach (int row in gridView.GetSelectedRows())
            {
                ResultClicked(list[gridView.GetDataSourceRowIndex(row)].result, EventArgs.Empty);
                break;
            }
        }

        /// <summary>
        /// Raises the ResultDoubleClicked event if there is a result selected
        /// </summary>
        /// <param name="sender">The DataGridView</param>
        /// <param name="e">null</param>
        private void OnResultDoubleClick(object sender, EventArgs e)
        {
            if (ResultDoubleClicked == null) return;

            if (gridControl.DataSource as BindingList<SearchResultRow> == null) return;
            BindingList<SearchResultRow> list = gridControl.DataSource as BindingList<SearchResultRow>;

            foreach (int row in gridView.GetSelectedRows())
            {
                ResultDoubleClicked(list[gridView.GetDataSourceRowIndex(row)].result, EventArgs.Empty);
                break;
            }
        }
        #endregion
        #endregion
        
        #region SearchResultGridView Properties

        
        /// <summary>
        /// Sets a ssearch result set into grid
        /// </summary>
        public List<ISearchResult> Results
        {
            get
            {
                // Builds a new list on each call, so changing the returned list does not change
                // the grid.
                List<ISearchResult> list = new List<ISearchResult>();

                if (gridControl.DataSource as BindingList<SearchResultRow> != null)
                {
                    foreach (SearchResultRow item in (gridControl.DataSource as BindingList<SearchResultRow>))
                    {
                        list.Add (item.result);
                    }
                }

                return list;
            }
            set
            {
                // A fresh list is built and bound, replacing the old rows rather than adding to
                // them; for this reason SearchBrowserForm passes the combined list when it appends
                // a batch.
                BindingList<SearchResultRow> data = new BindingList<SearchResultRow>();
                foreach (ISearchResult r in value)
                {
                    SearchResultRow row = new SearchResultRow(r);
                    data.Add(row);
                }
                gridControl.DataSource = data;
            }
        }

        #endregion

        /// <summary>
        /// Pairs one ISearchResult with the lookup of its column values; result is public so the
        /// event handlers can pass it on as the sender.
        /// </summary>
        private class SearchResultRow
        {
            public SearchResultRow(ISearchResult result)
            {
                this.result = result;
            }

            public ISearchResult result = null;

            public object GetFieldValue(string fieldname)
            {
                switch (fieldname)
                {
                    case "Type":
                        // Cases show the domain's singular case label, clients and documents a
                        // fixed word, and any other kind the name of its data model, looked up by
                        // ModelId.
                        if (result.InfoDes is ICaseInfoDescriptor) return DomainManager.Instance.CaseSingular;
                        if (result.InfoDes is IClientInfoDescriptor) return "Client";
                        if (result.InfoDes is IDocumentInfoDescriptor) return "Document";
                        return DDMdlCache.Instance.GetModel(result.InfoDes.ModelId).ModelName;
                    case "Name":
                        return result.InfoDes.Name;
                    case "Value":
                        return result.Abstract;
                    default:
                        break;
                }
                // Column names other than the three known ones give an empty string.
                return string.Empty;
            }
        }
    }
}
