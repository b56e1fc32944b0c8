/*
 * Lets a user view and edit HotDocs-to-PE tag mappings per matter category in a DevExpress grid,
 * import them from a spreadsheet, save them through an IHotDocsMgmtSession and request a refresh
 * of answer files. Picking a category in the combo loads that category's stored mappings, merged
 * with the " All Matters" defaults, into a BindingList that is cached in inProgressTagMappings and
 * bound to the grid. Edits, deletes and imports change those cached lists and raise Dirty, which
 * enables Save and Cancel. Save writes every cached list under its category key and reloads;
 * Cancel drops the cache and reloads from the store.
 */
namespace CMS.Ui.Forms.HotDocs
{
    using CMS.Business.DataDriven;
    using CMS.Business.DataDriven.Case;
    using CMS.Business.Util;
    using CMS.Hotdocs.Shared;
    using CMS.Hotdocs.Shared.DataType;
    using Aspose.Cells;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Columns;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// HotDocs tag map grid view.
    /// </summary>
    public class HotDocsTagMappingControl : UserControl
    {
        #region Events and event handlers

        /// <summary>
        /// The dirty event.
        /// </summary>
        [field: NonSerializedAttribute()]
        public event EventHandler Dirty;

        #endregion

        #region Fields

        /// <summary>
        /// The grid and its single view are built in the constructor, not in InitializeComponent,
        /// and are hosted inside panel1.
        /// </summary>
        private GridControl control = null;
        private DevExpress.XtraGrid.Views.Grid.GridView view = null;
        /// <summary>
        /// Session used for loading and saving mappings; refreshAnswerFilesButton_Click resolves
        /// its own session instead of using this one.
        /// </summary>
        private IHotDocsMgmtSession HotDocsMgmtSession = null;
        private Panel panel1;
        private Label labelMatterType;
        private ComboBox comboMatterType;
        private DevExpress.XtraEditors.SimpleButton cancelButton;
        private DevExpress.XtraEditors.SimpleButton saveButton;
        private DevExpress.XtraEditors.SimpleButton loadFromTemplateButton;
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.SimpleButton refreshAnswerFilesButton;
        /// <summary>
        /// Maps a category to the list bound for it. Lists stay here across combo changes, so
        /// unsaved edits in several categories accumulate until Save writes them or Cancel discards
        /// the whole cache.
        /// </summary>
        private Dictionary<string, BindingList<HotDocsTagMap>> inProgressTagMappings = new Dictionary<string, BindingList<HotDocsTagMap>>();

        #endregion

        #region Constructors

        /// <summary>
        /// HotDocs tag map grid view.
        /// </summary>
        public HotDocsTagMappingControl(IHotDocsMgmtSession HotDocsMgmtSession)
        {
            // InitializeComponent must run first because panel1 and comboMatterType are used
            // below.
            this.InitializeComponent();
            this.HotDocsMgmtSession = HotDocsMgmtSession;

            this.control = new GridControl();
            this.view = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.control.Dock = DockStyle.Fill;
            this.control.MainView = this.view;
            this.control.Name = "control";
            this.control.Size = new Size(575, 377);
            this.control.TabIndex = 0;
            this.control.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
                this.view});
            this.control.ContextMenu = new ContextMenu();
            this.control.ContextMenu.Popup += new EventHandler(this.OnContextMenuPopup);
            this.view.GridControl = this.control;
            this.view.OptionsView.ShowGroupPanel = false;
            this.view.Name = "view";

            // Each of the four columns gets its own editor whose EditValueChanged raises Dirty, so
            // any cell edit marks the control unsaved. Column field names bind to the
            // HotDocsTagMap properties of the same name.
            var templateEdit = new RepositoryItemTextEdit();
            templateEdit.EditValueChanged += new EventHandler(OnEditValueChanged);
            this.control.RepositoryItems.Add(templateEdit);
            var templateColumn = this.view.Columns.AddField("HotDocsTagName");
            templateColumn.Caption = "HotDocs Tag";
            templateColumn.Visible = true;
            templateColumn.ColumnEdit = templateEdit;
            templateColumn.UnboundType = DevExpress.Data.UnboundColumnType.Object;

            this.panel1.Controls.Add(this.control);



            var peEdit = new RepositoryItemTextEdit();
            peEdit.EditValueChanged += new EventHandler(OnEditValueChanged);
            this.control.RepositoryItems.Add(peEdit);
            var peColumn = this.view.Columns.AddField("PETagName");
            peColumn.Caption = "PE Tag";
            peColumn.Visible = true;
            peColumn.ColumnEdit = peEdit;
            peColumn.UnboundType = DevExpress.Data.UnboundColumnType.Object;

            var descEdit = new RepositoryItemTextEdit();
            descEdit.EditValueChanged += new EventHandler(OnEditValueChanged);
            this.control.RepositoryItems.Add(descEdit);
            var descColumn = this.view.Columns.AddField("Description");
            descColumn.Visible = true;
            descColumn.ColumnEdit = descEdit;
            descColumn.UnboundType = DevExpress.Data.UnboundColumnType.Object;

            var dataTypeEdit = new RepositoryItemComboBox();
            dataTypeEdit.Items.AddRange(new List<string>() { "TextValue", "NumValue", "DateValue" });
            dataTypeEdit.EditValueChanged += new EventHandler(OnEditValueChanged);
            // Empty type cells display TextValue, which matches the default that Save, the loader
            // and the import apply to an empty DataType.
            dataTypeEdit.NullText = "TextValue";
            this.control.RepositoryItems.Add(dataTypeEdit);
            var dataTypeColumn = this.view.Columns.AddField("DataType");
            dataTypeColumn.Caption = "Type";
            dataTypeColumn.Visible = true;
            dataTypeColumn.ColumnEdit = dataTypeEdit;
            dataTypeColumn.UnboundType = DevExpress.Data.UnboundColumnType.Object;

            // The new-item row at the bottom lets users append mappings straight into the bound
            // list.
            this.view.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;

            // Each distinct model category becomes one combo item.
            this.comboMatterType.Sorted = true;
            foreach (string category in DDMdlCache.Instance.GetModels<IDataDrivenCaseModel>(true).Values.Select(v => v.Category).Distinct())
            {
                this.comboMatterType.Items.Add(new MatterTypeComboItem(category));
            }

            // Items.Add returns the sorted position of " All Matters". It is selected before the
            // change handler is attached, so no load runs yet.
            this.comboMatterType.SelectedIndex = this.comboMatterType.Items.Add(new MatterTypeComboItem(" All Matters"));
            this.comboMatterType.SelectedIndexChanged += new EventHandler(this.OnMatterTypeChanged);
            // Index 0 may already be selected, and then setting it raises no change event; the
            // direct call below makes sure the grid is loaded once.
            this.comboMatterType.SelectedIndex = 0;
            this.OnMatterTypeChanged(this, null);
            // Subscribed last; the internal handler and any outside subscribers all receive each
            // Dirty raise.
            this.Dirty += HotDocsTagMappingControl_Dirty;
        }

        /// <summary>
        /// Marks the control unsaved and enables Save and Cancel; saveButtonClick or
        /// cancelButtonClick disable them again.
        /// </summary>
        private void HotDocsTagMappingControl_Dirty(object sender, EventArgs e)
        {
            IsDirty = true;
            this.saveButton.Enabled = this.cancelButton.Enabled = true;
        }

        /// <summary>
        /// Deletes the given row handles one by one from the main view, then raises Dirty once,
        /// even when the list is empty.
        /// </summary>
        public void RemoveItems(List<int> rows)
        {
            foreach (var row in rows)
            {
                (this.control.MainView as DevExpress.XtraGrid.Views.Grid.GridView).DeleteRow(row);
            }

            this.Dirty?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Selected rows to be deleted.
        /// </summary>
        private List<int> SelectedRows
        {
            // Row handles of the currently selected grid rows, as the view returns them.
            get
            {
                GridControl grid = this.control;

                return (grid.MainView as DevExpress.XtraGrid.Views.Grid.GridView).GetSelectedRows().ToList();
            }
        }

        #endregion

        /// <summary>
        /// Context-menu entry that passes the current selection to RemoveItems when clicked.
        /// </summary>
        private class DeleteMenuCommand : MenuItem
        {
            private HotDocsTagMappingControl control = null;

            public DeleteMenuCommand(HotDocsTagMappingControl control)
            {
                this.Text = "Delete...";
                this.control = control;
            }

            protected override void OnClick(EventArgs e)
            {
                this.control.RemoveItems(this.control.SelectedRows);
            }
        }

        /// <summary>
        /// The menu is rebuilt on every popup, so exactly one Delete item is shown each time.
        /// </summary>
        private void OnContextMenuPopup(object sender, EventArgs e)
        {
            this.control.ContextMenu.MenuItems.Clear();
            this.control.ContextMenu.MenuItems.Add(new DeleteMenuCommand(this));
        }

        /// <summary>
        /// Set by the Dirty handler and cleared only by saveButtonClick and cancelButtonClick, not
        /// by Save itself.
        /// </summary>
        public bool IsDirty { get; private set; }


        /// <summary>
        /// Saves the grid values to the data store.
        /// </summary>
        public void Save()
        {
            this.view.ShowLoadingPanel();
            this.control.BeginUpdate();
            // Every cached category list is written, not just the visible one. Each row's Category
            // is overwritten with the list's key, so default rows merged in from " All Matters"
            // are stored as rows of the category they were shown under; for example, a default tag
            // shown under category X is saved with Category X.
            foreach (var list in this.inProgressTagMappings)
            {
                List<HotDocsTagMap> mappings = list.Value.ToList();
                mappings.ForEach(hdtm =>
                {
                    hdtm.Category = list.Key;

                    // An empty DataType becomes TextValue and a null Description becomes empty,
                    // the same defaults used when loading and importing.
                    if (string.IsNullOrEmpty(hdtm.DataType))
                        hdtm.DataType = "TextValue";

                    if (hdtm.Description == null)
                        hdtm.Description = string.Empty;
                });
                HotDocsMgmtSession.SaveTagMapping(mappings, list.Key);
            }

            // The cache is cleared and the current category reloaded, so the grid then shows what
            // the store returns.
            this.inProgressTagMappings.Clear();
            this.control.EndUpdate();
            this.view.HideLoadingPanel();
            this.OnMatterTypeChanged(this, null);
        }

        #region Event handlers

        /// <summary>
        /// Called when a value is changed on a row.
        /// </summary>
        /// <param name="sender">Parameter is not used.</param>
        /// <param name="e">Parameter is not used.</param>
        private void OnEditValueChanged(object sender, EventArgs e)
        {
            // Shared by all four column editors.
            this.Dirty?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Called when the matter type is changed in the combo box.
        /// </summary>
        /// <param name="sender">Parameter is not used.</param>
        /// <param name="e">Parameter is not used.</param>
        private void OnMatterTypeChanged(object sender, EventArgs e)
        {
            this.view.ShowLoadingPanel();
            this.control.BeginUpdate();
            // Builds the list for the selected category: the cached list if one exists, otherwise
            // the stored mappings for that category. Defaults are then appended to it as described
            // below.
            var matterType = this.comboMatterType.SelectedItem as MatterTypeComboItem;
            // Defaults are fetched on every call, including when " All Matters" itself is
            // selected.
            List<HotDocsTagMap> defaultList = this.HotDocsMgmtSession.GetTagMapping(" All Matters");
            BindingList<HotDocsTagMap> maps = new BindingList<HotDocsTagMap>();

            // For " All Matters" with no cached list, maps stays empty and is filled below from the
            // stored defaults. A cached list for that key is kept.
            if (matterType.Category != " All Matters" || this.inProgressTagMappings.ContainsKey(matterType.Category))
            {
                if (!this.inProgressTagMappings.ContainsKey(matterType.Category))
                {
                    maps = new BindingList<HotDocsTagMap>();
                    maps.AllowEdit = true;
                    maps.AllowNew = true;
                    maps.AllowRemove = true;
                    this.HotDocsMgmtSession.GetTagMapping(matterType.Category).ForEach(hdtm => maps.Add(hdtm));
                }
                else
                {
                    maps = this.inProgressTagMappings[matterType.Category];
                }
            }

            // The Category check keeps defaults from being appended twice to a cached list that
            // already received them. Tag names are compared with ==, which is case-sensitive, so a
            // default that differs from an existing row only in case is still added. Example:
            // stored rows A and B with defaults B and C give A, B, C, with C marked " All
            // Matters".
            if (defaultList.Count > 0 && !maps.Any(hdtm => hdtm.Category == " All Matters"))
            {
                foreach (var defaultMap in defaultList)
                {
                    if (!maps.Any(hdtm => hdtm.HotDocsTagName == defaultMap.HotDocsTagName))
                    {
                        maps.Add(new HotDocsTagMap
                        {
                            Category = " All Matters",
                            HotDocsTagName = defaultMap.HotDocsTagName,
                            PETagName = defaultMap.PETagName,
                            Description = defaultMap.Description,
                            DataType = string.IsNullOrEmpty(defaultMap.DataType) ? "TextValue" : defaultMap.DataType
                        });
                    }
                }
            }

            // The same list object is bound and cached, so grid edits land directly in
            // inProgressTagMappings.
            this.control.DataSource = maps;
            this.inProgressTagMappings[matterType.Category] = maps;
            this.control.RefreshDataSource();
            this.control.EndUpdate();
            this.view.HideLoadingPanel();
        }

        /// <summary>
        /// Save button is clicked.
        /// </summary>
        /// <param name="sender">Parameter not used.</param>
        /// <param name="e">Parameter not used.</param>
        private void saveButtonClick(object sender, EventArgs e)
        {
            // Save runs before the buttons and IsDirty are reset.
            this.Save();

            this.saveButton.Enabled = this.cancelButton.Enabled = false;
            this.IsDirty = false;
        }

        /// <summary>
        /// Cancel button is clicked.
        /// </summary>
        /// <param name="sender">Parameter not used.</param>
        /// <param name="e">Parameter not used.</param>
        private void cancelButtonClick(object sender, EventArgs e)
        {
            // The prompt appears only when there are unsaved changes; answering No leaves
            // everything as it is.
            if (this.IsDirty && MessageBox.Show("You have unsaved changes, do you wish to revert these changes?", "Warning", MessageBoxButtons.YesNo) == DialogResult.No) return;

            this.saveButton.Enabled = this.cancelButton.Enabled = false;
            this.IsDirty = false;
            // Replacing the cache discards unsaved edits in every category, not only the visible
            // one; the reload then reads from the store.
            this.inProgressTagMappings = new Dictionary<string, BindingList<HotDocsTagMap>>();
            this.OnMatterTypeChanged(this, null);
        }

        /// <summary>
        /// Loads a spreadsheet from file.
        /// </summary>
        /// <param name="sender">Parameter not used.</param>
        /// <param name="e">Parameter not used.</param>
        private void loadFromTemplateButton_Click(object sender, EventArgs e)
        {
            // Imports rows from the first worksheet of a chosen .csv, .xls or .xlsx file into the
            // grid's current list. The try/finally pairs EndUpdate and HideLoadingPanel with the
            // calls above even if opening or reading the workbook throws.
            this.view.ShowLoadingPanel();
            this.control.BeginUpdate();
            try
            {

            var matterType = this.comboMatterType.SelectedItem as MatterTypeComboItem;

            // If the grid is not bound to a BindingList, a new one is bound and cached under the
            // current category so the imported rows are saved with it.
            BindingList<HotDocsTagMap> maps = this.control.DataSource as BindingList<HotDocsTagMap>;
            if (maps == null)
            {
                maps = new BindingList<HotDocsTagMap>();
                this.control.DataSource = maps;

                this.inProgressTagMappings[matterType.Category] = maps;
                this.control.RefreshDataSource();
            }

            // Stays empty when the dialog is cancelled, and that skips the import.
            string file = string.Empty;

            using (OpenFileDialog diag = new OpenFileDialog())
            {
                diag.Filter = "Spreadsheets(*.csv;*.xls;*.xlsx)|*.csv;*.xls;*.xlsx";
                diag.Multiselect = false;
                if (diag.ShowDialog() == DialogResult.OK)
                {
                    file = diag.FileName;
                }
            }

            if (!string.IsNullOrEmpty(file))
            {
                // The file is opened with Aspose.Cells, and only its first worksheet is read.
                Workbook workbook = new Workbook(file);

                var Exit = true;
                var sheet = workbook.Worksheets[0];
                var rowN = 0;
                // Counts consecutive rows whose first cell is empty.
                var emptyCnt = 0;

                while (Exit)
                {
                    if (string.IsNullOrEmpty(sheet.Cells[rowN, 0].StringValue))
                    {
                        // Post-increment: the first empty row compares 0 > 0 and reading
                        // continues; the next consecutive empty row compares 1 > 0 and ends the
                        // loop. Example: tags A, blank, B, blank, blank read A and B and stop at
                        // the fifth row.
                        if (emptyCnt++ > 0)
                        {
                            Exit = false;
                        }
                    }
                    else
                    {
                        // Column 0 holds the HotDocs tag, 1 the PE tag, 2 the description and 3
                        // the data type. The tag itself is not trimmed.
                        var tag = sheet.Cells[rowN, 0].StringValue;
                        emptyCnt = 0;

                        // Skips a header row whose tag is "hotdocs" in any case, and any tag
                        // already in the list ignoring case, so repeated imports add no
                        // duplicates.
                        if (string.Compare(tag, "hotdocs", true) != 0 && !maps.Any(hdtm => string.Compare(hdtm.HotDocsTagName, tag, true) == 0))
                        {
                            // A blank or missing type falls back to TextValue.
                            string dataType = sheet.Cells[rowN, 3].StringValue?.Trim();

                            maps.Add(new HotDocsTagMap
                            {
                                HotDocsTagName = tag,
                                PETagName = sheet.Cells[rowN, 1].StringValue.Trim(),
                                Description = sheet.Cells[rowN, 2].StringValue?.Trim() ?? string.Empty,
                                DataType = string.IsNullOrEmpty(dataType) ? "TextValue" : dataType,
                                Category = matterType.Category
                            });

                            // Dirty is raised for each added row, so a file that adds nothing
                            // leaves the control clean.
                            this.Dirty?.Invoke(this, new EventArgs());
                        }
                    }

                    ++rowN;
                }
            }

            }
            finally
            {
                this.control.EndUpdate();
                this.view.HideLoadingPanel();
            }
        }

        /// <summary>
        /// Button to call refresh answer file endpoint with given category
        /// </summary>
        /// <param name="sender">Parameter not used.</param>
        /// <param name="e">Parameter not used.</param>
        private void refreshAnswerFilesButton_Click(object sender, EventArgs e)
        {
            // The message names the selected category, or all active matters for " All Matters",
            // and warns that unsaved grid edits are not part of the refresh.
            string confirmationMsg = "Do you want to refresh answer files for all active matters?";
            var matterType = this.comboMatterType.SelectedItem as MatterTypeComboItem;
            if (matterType.Category != " All Matters")
            {
                confirmationMsg = $"Do you want to refresh answer files for all active {matterType.Category} matters?";
            }
            if (IsDirty)
            {
                confirmationMsg = $"You have unsaved changes. {confirmationMsg} Your unsaved changes will not be included";
            }

            if (MessageBox.Show(confirmationMsg, "Question", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // A session is resolved here instead of using the one passed to the constructor.
                IHotDocsMgmtSession hotDocsMgmtSession = SessionResolver.Resolve(typeof(IHotDocsMgmtSession), "HotDocsMgmtSession") as IHotDocsMgmtSession;
                // An empty category string is sent for " All Matters".
                var result = hotDocsMgmtSession.RefreshAnswerFiles(matterType.Category != " All Matters"? matterType.Category : string.Empty);
                // The result's Started flag picks the box caption, and its Message is shown as
                // returned.
                MessageBox.Show(result.Message, result.Started? "Refresh started" : "Refresh not started");
            }
        }

        #endregion

        /// <summary>
        /// Disposes the designer container before the base control is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: Save and Cancel start disabled, panel1 fills the middle area and
        /// receives the grid in the constructor, and the button clicks are wired to the handlers
        /// above.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.labelMatterType = new Label();
            this.comboMatterType = new ComboBox();
            this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.saveButton = new DevExpress.XtraEditors.SimpleButton();
            this.loadFromTemplateButton = new DevExpress.XtraEditors.SimpleButton();
            this.refreshAnswerFilesButton = new DevExpress.XtraEditors.SimpleButton();
            this.SuspendLayout();
            this.panel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panel1.Location = new Point(4, 65);
            this.panel1.Margin = new Padding(4, 5, 4, 5);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(636, 345);
            this.panel1.TabIndex = 4;
            this.labelMatterType.AutoSize = true;
            this.labelMatterType.Location = new Point(4, 25);
            this.labelMatterType.Margin = new Padding(4, 0, 4, 0);
            this.labelMatterType.Name = "labelMatterType";
            this.labelMatterType.Size = new Size(93, 20);
            this.labelMatterType.TabIndex = 5;
            this.labelMatterType.Text = "Matter Type";
            this.comboMatterType.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.comboMatterType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboMatterType.FormattingEnabled = true;
            this.comboMatterType.Location = new Point(110, 20);
            this.comboMatterType.Margin = new Padding(4, 5, 4, 5);
            this.comboMatterType.Name = "comboMatterType";
            this.comboMatterType.Size = new Size(408, 28);
            this.comboMatterType.TabIndex = 6;
            this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cancelButton.Enabled = false;
            this.cancelButton.Location = new Point(528, 417);
            this.cancelButton.Margin = new Padding(4, 5, 4, 5);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(112, 35);
            this.cancelButton.TabIndex = 7;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.Click += new EventHandler(this.cancelButtonClick);
            this.saveButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.saveButton.Enabled = false;
            this.saveButton.Location = new Point(406, 417);
            this.saveButton.Margin = new Padding(4, 5, 4, 5);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new Size(112, 35);
            this.saveButton.TabIndex = 8;
            this.saveButton.Text = "Save";
            this.saveButton.Click += new EventHandler(this.saveButtonClick);
            this.loadFromTemplateButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.loadFromTemplateButton.Location = new Point(528, 17);
            this.loadFromTemplateButton.Margin = new Padding(4, 5, 4, 5);
            this.loadFromTemplateButton.Name = "loadFromTemplateButton";
            this.loadFromTemplateButton.Size = new Size(112, 35);
            this.loadFromTemplateButton.TabIndex = 9;
            this.loadFromTemplateButton.Text = "Import";
            this.loadFromTemplateButton.Click += new EventHandler(this.loadFromTemplateButton_Click);
            this.refreshAnswerFilesButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.refreshAnswerFilesButton.Location = new Point(8, 417);
            this.refreshAnswerFilesButton.Margin = new Padding(4, 5, 4, 5);
            this.refreshAnswerFilesButton.Name = "refreshAnswerFilesButton";
            this.refreshAnswerFilesButton.Size = new Size(148, 35);
            this.refreshAnswerFilesButton.TabIndex = 25;
            this.refreshAnswerFilesButton.Text = "Refresh Answers";
            this.refreshAnswerFilesButton.Click += new EventHandler(this.refreshAnswerFilesButton_Click);
            this.AutoScaleDimensions = new SizeF(9F, 20F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.refreshAnswerFilesButton);
            this.Controls.Add(this.loadFromTemplateButton);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.comboMatterType);
            this.Controls.Add(this.labelMatterType);
            this.Controls.Add(this.panel1);
            this.Margin = new Padding(4, 5, 4, 5);
            this.Name = "HotDocsTagMappingControl";
            this.Size = new Size(651, 457);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Combo item that wraps a category; ToString supplies the text the combo shows and sorts
        /// by.
        /// </summary>
        private class MatterTypeComboItem
        {
            public string Category { get; private set; }

            public MatterTypeComboItem(string category)
            {
                this.Category = category;
            }

            public override string ToString()
            {
                return this.Category;
            }
        }
    }
}
