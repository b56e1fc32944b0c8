/*
 * A risk tab that lists every case's critical attribute values in a sortable grid, with one row
 * per critical object and one column per distinct attribute name; deed and will models are always
 * left out. The grid is built only on the first OnEnter, which creates the filter panel, list and
 * event sink and then calls OnCategoryChanged. OnCategoryChanged fills the instance list, and
 * selecting an instance runs OnFilterChanged, which rebuilds all columns and rows from the
 * session. The row Tag holds the case id, which the double-click and right-click handlers use to
 * find the case. PrintRegisterMenuCommand exports whatever the grid currently shows to a temporary
 * Excel or PDF file and opens it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Mask;
using System.Drawing;
using System.Reflection;
using System.Text;
using System.Threading;
using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Localisation;
using CMS.Business.Risk;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.Case;
using CMS.Ui.DataDriven;
using CMS.Ui.MenuCommands;
using CMS.Ui.Images;
using CMS.Ui.Util;
using CMS.Ui.Forms.Doc;
using CMS.Ui.Reporting;
using Aspose.Pdf;
using Aspose.Cells;
using SortOrder = System.Windows.Forms.SortOrder;

namespace CMS.Ui.Forms.Risk.Audit
{
    /// <summary>
    /// The register tab; none of its controls beyond the center panel exist until OnEnter has run
    /// once.
    /// </summary>
    public class RiskCriticalAttributesRegisterTab : CMS.Ui.Risk.ARiskTab
    {
        /// <summary>
        /// Created by InitializeComponent; it later hosts the filter panel and the list.
        /// </summary>
        private Panel _centerPanel;
		/// <summary>
		/// Set after the first OnEnter so that the controls are built only once.
		/// </summary>
		private bool _loaded = false;
		
		/// <summary>
		/// Column 0 shows the matter and column 1 the client; each column after those is one
		/// critical attribute name.
		/// </summary>
		private ListView _listView = null;

        /// <summary>
        /// Receives the list, the UI synchronization context and the excluded models; it is stopped
        /// in Dispose.
        /// </summary>
        private EventSink eventSink = null;

        /// <summary>
        /// Resolved in the constructor; supplies the deed and will models and the critical objects
        /// for each filter.
        /// </summary>
        private ICriticalAttributesMgmtSession _criticalAttributesSession = null;

        /// <summary>
        /// Rows and categories matching this model or willModel are hidden from the register.
        /// </summary>
        private IDataDrivenModel deedModel = null;
        private IDataDrivenModel willModel = null;

        /// <summary>
        /// Model ids passed to CriticalAttributesController when the "All" category is shown.
        /// </summary>
        private List<string> _excludedModelIds = new List<string>();

        #region Dev02923
        /// <summary>
        /// The first item is "All", followed by every critical type key except the deed and will
        /// categories.
        /// </summary>
        private ComboBox categoryBox = null;
        private ComboBox instanceComboBox = null;
        /// <summary>
        /// Holds the three CriticalObjectCaseFilter choices, with Only_Registered selected by
        /// default.
        /// </summary>
        private ComboBox casesComboBox = null;
        #endregion

        private System.ComponentModel.IContainer components = null;

        #region constructor
        /// <summary>
        /// The session is resolved before InitializeComponent runs.
        /// </summary>
        public RiskCriticalAttributesRegisterTab()
            : base()
        {
            _criticalAttributesSession = SessionResolver.Resolve<ICriticalAttributesMgmtSession>("CriticalAttributesMgmtSession");

            this.InitializeComponent();
        }
        #endregion

        #region public bool Initialise()
        /// <summary>
        /// Does no work and always reports success; the real setup is deferred to OnEnter.
        /// </summary>
        public override bool Initialise()
        {
            bool done = true;

            return done;
        }
        #endregion
        #region public string GetTabName()
        /// <summary>
        /// The same localised text is used as the print title in OnPopup.
        /// </summary>
        public override string GetTabName()
        {
            return Local.Instance.GetText(900005);
        }
        #endregion
        #region public string GetTabTooltip()
        public override string GetTabTooltip()
        {
            return Local.Instance.GetText(900006);
        }
        #endregion
        #region public string GetTabDescription()
        public override string GetTabDescription()
        {
            return Local.Instance.GetText(900007);
        }
        #endregion
        #region public RiskTabType GetRiskTabType()
        public override CMS.Ui.Risk.RiskTabType GetRiskTabType()
        {
            return CMS.Ui.Risk.RiskTabType.SecondaryCoreProduct;
        }
        #endregion

        #region public bool Enabled() 
        /// <summary>
        /// The tab is shown only when the configuration flag (default true) is on and at least one
        /// critical attribute exists outside the excluded models.
        /// </summary>
        public override bool Enabled()
        {
            // Each call appends these ids to the shared list that OnFilterChanged also passes to
            // the controller.
            _excludedModelIds.Add("Deeds");
            _excludedModelIds.Add("Will");

            return CMSConfigurationSettings.GetConfigBoolean("cms.risk.criticaldates.tab", true) 
					&& CriticalAttributesController.Instance.CriticalAttributes(_excludedModelIds).Count != 0;
        }
        #endregion

        /// <summary>
        /// Builds the UI in order: the filter combos, the list with its sorter, and the event sink.
        /// Handlers are attached after the default selections are set, so those selections do not
        /// fire them. The closing direct call to OnCategoryChanged selects instance "All", which
        /// triggers OnInstanceChanged and so the first load. The cases handler is attached last,
        /// after that first load.
        /// </summary>
        private void CustomInitializeComponent()
        {
            deedModel = _criticalAttributesSession.DeedsModel;
            willModel = _criticalAttributesSession.WillsModel;

            // Panel for Filtering
            Panel filterPanel = new Panel();
            filterPanel.Dock = DockStyle.Top;
            filterPanel.Size = new System.Drawing.Size(100, 28);

            // Category Filter
            Label catLabel = new Label();
            catLabel.Text = "Category";
            catLabel.AutoSize = true;
            catLabel.Dock = DockStyle.None;
            catLabel.Location = new System.Drawing.Point(4, 4);
            catLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            filterPanel.Controls.Add(catLabel);
            categoryBox = new ComboBox();
            categoryBox.DropDownStyle = ComboBoxStyle.DropDownList;
            categoryBox.Dock = DockStyle.None;
            categoryBox.Location = new System.Drawing.Point(catLabel.Location.X + catLabel.Width + 1, catLabel.Location.Y);
            categoryBox.Size = new System.Drawing.Size(180, 20);
            categoryBox.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            categoryBox.Items.Add("All");

            // Instance Filter
            Label instanceLabel = new Label();
            instanceLabel.Text = "Instance";
            instanceLabel.Dock = DockStyle.None;
            instanceLabel.Location = new System.Drawing.Point(categoryBox.Location.X + categoryBox.Width + 5, catLabel.Location.Y);
            instanceLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            filterPanel.Controls.Add(instanceLabel);
            instanceComboBox = new ComboBox();
            instanceComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            instanceComboBox.Dock = DockStyle.None;
            instanceComboBox.Location = new System.Drawing.Point(instanceLabel.Location.X + instanceLabel.Width + 1, instanceLabel.Location.Y);
            instanceComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            filterPanel.Controls.Add(instanceComboBox);
            instanceComboBox.Items.Add("All");

            // Cases
            Label caseLabel = new Label();
            caseLabel.Text = "Cases";
            caseLabel.Dock = DockStyle.None;
            caseLabel.Location = new System.Drawing.Point(instanceComboBox.Location.X + instanceComboBox.Width + 5, instanceComboBox.Location.Y);
            caseLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            filterPanel.Controls.Add(caseLabel);
            casesComboBox = new ComboBox();
            casesComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            casesComboBox.Dock = DockStyle.None;
            casesComboBox.Location = new System.Drawing.Point(caseLabel.Location.X + caseLabel.Width + 1, caseLabel.Location.Y);
            casesComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            filterPanel.Controls.Add(casesComboBox);
            casesComboBox.Items.Add(new FilterComboItem(CriticalObjectCaseFilter.Registered_And_Unregistered));
            casesComboBox.Items.Add(new FilterComboItem(CriticalObjectCaseFilter.Only_Registered));
            casesComboBox.Items.Add(new FilterComboItem(CriticalObjectCaseFilter.Only_Unregistered));
            casesComboBox.SelectedIndex = 1;

            // Add Categories and default Instances
            foreach (KeyValuePair<string, List<string>> kvp in CriticalAttributesController.Instance.CriticalTypes)
            {
                if (string.Compare(kvp.Key, deedModel.Category, true) == 0 ||
                        string.Compare(kvp.Key, willModel.Category, true) == 0)
                {
                    continue;
                }

                categoryBox.Items.Add(kvp.Key);
            }

            categoryBox.SelectedIndex = 0;

            categoryBox.SelectedIndexChanged += new EventHandler(this.OnCategoryChanged);
            instanceComboBox.SelectedIndexChanged += new EventHandler(this.OnInstanceChanged);

            filterPanel.Controls.Add(categoryBox);

            _listView = new BaseListView();
            _listView.GridLines = true;
            _listView.FullRowSelect = true;
            _listView.MultiSelect = false;
            _listView.Dock = DockStyle.Fill;
            _listView.View = View.Details;
            _listView.DoubleClick += new EventHandler(OnCaseDoubleClicked);
            _listView.MouseUp += new MouseEventHandler(OnPopup);
            _listView.ListViewItemSorter = new RiskCriticalAttributesItemSorter(_listView);
            _centerPanel.Controls.Add(_listView);
            _centerPanel.Controls.Add(filterPanel);

            SynchronizationContext context = SynchronizationContext.Current;

            List<string> tempDates = new List<string>();
            tempDates.Add(string.Format("{0}\\{1}", deedModel.Category, deedModel.Instance));
            tempDates.Add(string.Format("{0}\\{1}", willModel.Category, willModel.Instance));

            eventSink = new EventSink(_listView, context);
            eventSink.ExcludeModels = tempDates;
            eventSink.Initialize();

            OnCategoryChanged(categoryBox, EventArgs.Empty);
            casesComboBox.SelectedIndexChanged += new System.EventHandler(this.OnFilterSelectedIndexChanged);
        }

        /// <summary>
        /// Changing the registered/unregistered case filter reloads the list with the current
        /// category and instance.
        /// </summary>
        private void OnFilterSelectedIndexChanged(object sender, EventArgs e)
        {
            this.OnFilterChanged();
        }

		/// <summary>
		/// Shows the context menu on right-click. Properties is offered only when exactly one row
		/// is selected; Print is offered whenever the list has rows.
		/// </summary>
		private void OnPopup(object sender, MouseEventArgs e)
		{
			// An empty list gets no menu at all, not even Print.
			if (_listView.Items.Count == 0)
			{
				return;
			}

			if (e.Button == MouseButtons.Right)
			{
				bool enabled = false;

                if (_listView.SelectedItems.Count == 1)
                {
					enabled = true;
				}

				PopupMenu popupMenu = new PopupMenu();

                if (enabled)
                {
					ICaseMgmtSession session = DDCaseMgmtSession.Session;

					// The row Tag holds the case id that OnFilterChanged stored.
					ICaseInfoDescriptor descriptor = session.GetCaseDescriptorById((int)_listView.SelectedItems[0].Tag);

					#region Properties
					popupMenu.MenuCommands.Add(new CMS.Ui.DataDriven.MenuCommands.DataDrivenPropertiesCaseCommand(descriptor));
					#endregion
				}

                #region Print Register
                // The print command reads the live list, so it exports the current filter and
                // sort.
                popupMenu.MenuCommands.Add(new PrintRegisterMenuCommand(_listView, CMS.Business.Localisation.Local.Instance.GetText(900005)));
                #endregion

                popupMenu.TrackPopup(_listView, _listView.PointToScreen(new System.Drawing.Point(e.X, e.Y)));
			}
		}

		/// <summary>
		/// Opens the case of each selected row; MultiSelect is off, so this is at most one.
		/// </summary>
		private void OnCaseDoubleClicked(object sender, EventArgs e)
		{
			foreach (ListViewItem item in _listView.SelectedItems)
			{
				// Rows without an int case id in the Tag are skipped.
				if (!(item.Tag is int))
                {
                    continue;
                }

				ICaseMgmtSession session = DDCaseMgmtSession.Session;

				ICaseInfoDescriptor descriptor = session.GetCaseDescriptorById((int)item.Tag);

				if (descriptor == null)
				{
					continue;
				}

				// When the accounts explorer provides a command, it opens the case; otherwise the
				// case opens as closed or open depending on its state.
				if (AccountsExplorerMenuFactory.Instance.HasMenuCommand)
				{
					AccountsExplorerMenuFactory.Instance.GetAccountMenuCommand(descriptor).OnForceClick();
				}
				else
				{
					if (descriptor.Closed)
					{
						ClosedObjectUiUtil.OpenClosedCase(descriptor);
					}
					else
					{
                        DataDrivenUiUtil.OpenCase(descriptor, null);
					}
				}
			}
		}


        #region private void OnFilterChanged()
        /// <summary>
        /// Rebuilds the whole list: fixed Type and Client columns, one column per distinct
        /// attribute name for the chosen scope, then one row per critical object. It also passes
        /// the category and instance to the event sink.
        /// </summary>
        private void OnFilterChanged()
        {
			string category = categoryBox.SelectedItem as string;

			string instance = instanceComboBox.SelectedItem as string;

			eventSink.FilterCategory = category;
			eventSink.FilterInstance = instance;

			try
			{
				// List is loaded when tab is entered(OnEnter method), or else when the Category filter is changed.
				Cursor.Current = Cursors.WaitCursor;

				_listView.BeginUpdate();
				_listView.Items.Clear();
				_listView.Columns.Clear();

                // These two columns get no RiskColumnType tag, so the sorter compares them as
                // text.
                string[] cols = { "Type", "Client" };

                foreach (string col in cols)
                {
                    ColumnHeader column = new ColumnHeader();
                    column.Tag = RiskColumnType.TEXT;
                    column.Text = col;
                    _listView.Columns.Add(col);
                }

                // The cases combo always holds FilterComboItem entries, so the cast gives the
                // selected case filter.
                CriticalObjectCaseFilter caseFilter = (casesComboBox.SelectedItem as FilterComboItem).CaseFilter;

                List<IDataDrivenAttributeModel> attributes = new List<IDataDrivenAttributeModel>();
                List<CriticalObject> criticalObjects = new List<CriticalObject>();

                // The scope narrows from all categories, to one category, to a single model chosen
                // by category and instance.
                if (string.Compare(category, "All", true) == 0)
                {
                    attributes = CriticalAttributesController.Instance.CriticalAttributes(_excludedModelIds);
                    criticalObjects = _criticalAttributesSession.FindAll(caseFilter);
                }
                else
                {
                    if (string.Compare(instance, "All", true) == 0)
                    {
                        attributes = CriticalAttributesController.Instance.CriticalAttributesByCategory(category);
                        criticalObjects = _criticalAttributesSession.FindAllByCategory(category, caseFilter);
                    }
                    else
                    {
                        // If no model matches, both lists stay empty, and only the Type and Client
                        // columns appear, with no rows.
                        IDataDrivenModel model = DDMdlCache.Instance.GetModelByCategoryAndInstance(category, instance);

                        if (model != null)
                        {
                            attributes = CriticalAttributesController.Instance.CriticalAttributesByModelId(model.ID);
                            criticalObjects = _criticalAttributesSession.FindAll(model.ID, caseFilter,new CriticalObjectAdditionalCriteria());
                        }
                    }
                }

                // Attributes with the same name share one column; GetColumn later places each
                // value by name.
                List<string> displayed = new List<string>();

                foreach (IDataDrivenAttributeModel attribute in attributes)
				{
                    if (displayed.Contains(attribute.Name))
                        continue;

                    ColumnHeader column = new ColumnHeader();
                    column.Text = attribute.Name;

					// A column is typed DATE when its SQL class name contains DATETIME or its UI
					// control class contains DATETYPE, checked case-insensitively; the sorter then
					// compares it as dates.
					column.Tag = (attribute.SqlClass != null && attribute.SqlClass.ClassName.ToUpper().Contains("DATETIME") ||
									attribute.UiControl != null && attribute.UiControl.ClassName.ToUpper().Contains("DATETYPE"))
									? RiskColumnType.DATE : RiskColumnType.TEXT;

					_listView.Columns.Add(column);

					displayed.Add(attribute.Name);
				}

				// Store the header widths of each column, so that no column ends up narrower than its header
				// once the column widths are refreshed.
				Dictionary<int, int> colWidthDict = new Dictionary<int, int>();
				foreach (ColumnHeader column in _listView.Columns)
				{
					// A width of -2 sizes the column to its header text. The measured width is
					// kept as the minimum for the content resize below.
					column.Width = -2;
					colWidthDict[column.Index] = column.Width;

				}

				foreach (CriticalObject criticalObject in criticalObjects)
				{
                    // Matter is compared case-insensitively with "Category\Instance" of the deed
                    // and will models to skip those objects.
                    if (string.Compare(criticalObject.Matter, string.Format("{0}\\{1}", deedModel.Category, deedModel.Instance), true) == 0 ||
                        string.Compare(criticalObject.Matter, string.Format("{0}\\{1}", willModel.Category, willModel.Instance), true) == 0)
                    {
                        continue;
                    }

					// create a list item for the critical dates
					ListViewItem item = new ListViewItem();

					item.Text = criticalObject.Matter;
                    item.SubItems.Add(criticalObject.ClientName);

                    // Every attribute cell starts as "-", so a case without a value in that column
                    // shows a dash.
                    for (int i = 2; i < _listView.Columns.Count; i++)
					{
						item.SubItems.Add("-");
					}

					foreach (CriticalAttribute criticalAttribute in criticalObject.Attributes)
					{
						// Attribute names are matched case-insensitively to header text; an
						// attribute with no column is ignored.
						int column = GetColumn(criticalAttribute);

						if (column == -1)
						{
							continue;
						}

						string _value = string.Empty;

						if (criticalAttribute.value is DateTime)
						{
                            // Dates only show when they fall strictly between
                            // DateTimeUtil.MIN_VALUE and MAX_VALUE; anything else gives an empty
                            // cell.
                            _value = ((DateTime)criticalAttribute.value).Ticks > DateTimeUtil.MIN_VALUE.Ticks &&
                            ((DateTime)criticalAttribute.value).Ticks < DateTimeUtil.MAX_VALUE.Ticks ?
                                ((DateTime)criticalAttribute.value).ToShortDateString() : String.Empty;
						}
						else
                        {
                            // A DevExpress TextEdit formats the non-date value. Numeric types get
                            // a numeric mask, and UseMaskAsDisplayFormat makes Text return the
                            // masked form.
                            TextEdit ctl = new TextEdit();
                            ctl.EditValue = criticalAttribute.value;
                            if (criticalAttribute.value is double ||                                
						        criticalAttribute.value is decimal ||
                                criticalAttribute.value is short ||
						        criticalAttribute.value is int ||
						        criticalAttribute.value is long ||
						        criticalAttribute.value is float ||
						        criticalAttribute.value is ushort ||
						        criticalAttribute.value is uint ||
						        criticalAttribute.value is ulong)
                            {
                                ctl.Properties.Mask.MaskType = MaskType.Numeric;
                            }
                            ctl.Properties.Mask.UseMaskAsDisplayFormat = true;
                            _value = ctl.Text;
                        }

						item.SubItems[column].Text = _value;
					}

                    // Used later by OnPopup and OnCaseDoubleClicked to fetch the case descriptor.
                    item.Tag = criticalObject.CaseId;

					_listView.Items.Add(item);
				}

				if (_listView.Items.Count == 0)
				{
					// The finally block still ends the update and restores the cursor.
					return; // no need in resizing columns
				}

				foreach (ColumnHeader column in _listView.Columns)
				{

					// A stored -2 means no header width was measured, so that column keeps its
					// header sizing.
					if (colWidthDict[column.Index] == -2)
					{
						continue;
					}

					// Autosize the column to the width of its content.
					column.Width = -1;

					// If the content is narrower than the header, the header width is restored;
					// e.g. a header of 80 and content of 50 gives 80.
					if (colWidthDict[column.Index] > column.Width) 
					{
						column.Width = colWidthDict[column.Index];
					}

				}
			}
			catch (Exception e)
			{
				// Errors are logged only; rows added before the failure stay in the list.
				CMSLogger.Logger.Error(e);
			}
			finally
			{
				// This pairs with BeginUpdate whatever happened above, so the list is redrawn
				// again.
				_listView.EndUpdate();
				Cursor.Current = Cursors.Default;
			}
		}
        #endregion

        #region private void OnInstanceChanged(object sender, EventArgs e)
        /// <summary>
        /// Any instance selection, including one set in code by OnCategoryChanged, reloads the
        /// list.
        /// </summary>
        private void OnInstanceChanged(object sender, EventArgs e)
        {
            this.OnFilterChanged();
        }
        #endregion
        #region private void OnCategoryChanged(object sender, EventArgs e)
        /// <summary>
        /// Refills the instance combo for the chosen category. Setting its SelectedIndex is what
        /// reloads the list, because the category change itself does not call OnFilterChanged.
        /// </summary>
        private void OnCategoryChanged(object sender, EventArgs e)
        {
            string category = ((sender as ComboBox).SelectedItem).ToString();

			// "All" categories allow only the "All" instance, so the instance box is disabled.
			if (string.Compare(category, "All", true) == 0)
			{
				this.instanceComboBox.Items.Clear();

				this.instanceComboBox.Items.Add("All");
				this.instanceComboBox.Enabled = false;
				this.instanceComboBox.SelectedIndex = 0;
			}
			else
			{
				this.instanceComboBox.Items.Clear();

				// A category not found in CriticalTypes leaves the instance box empty and enabled,
				// and no reload takes place.
				if (CriticalAttributesController.Instance.CriticalTypes.ContainsKey(category))
				{
					this.instanceComboBox.Items.Add("All");

					foreach (string instance in CriticalAttributesController.Instance.CriticalTypes[category])
					{
						this.instanceComboBox.Items.Add(instance);
					}

					this.instanceComboBox.SelectedIndex = 0;	// Will cause the Instances to be refreshed.
				}

				this.instanceComboBox.Enabled = true;
			}
        }
		#endregion

        #region protected override void OnEnter(EventArgs e)
		/// <summary>
		/// Builds the tab lazily the first time it gains focus.
		/// </summary>
		protected override void OnEnter(EventArgs e)
		{
			base.OnEnter (e);

            if (_loaded)
                return;

            try
			{
                // A failure here is logged, and the tab stays without a list.
                CustomInitializeComponent();
			}
			catch (Exception exception)
			{
				CMSLogger.Logger.Error("Failed to initialise RiskCriticalDatesRegisterTab.", exception);
			}

            // This is set even after a failed build, so later entries do not try again.
            _loaded = true;
		}
		#endregion


		#region private int GetColumn(CriticalAttribute attribute)
		/// <summary>
		/// Returns the index of the first column whose header equals the attribute name, ignoring
		/// case, or -1 if none does.
		/// </summary>
		private int GetColumn(CriticalAttribute attribute)
		{
			foreach (ColumnHeader column in _listView.Columns)
			{
				string text = column.Text;

				if (text == null)
				{
					continue;
				}

				if (string.Compare(text, attribute.name, true) == 0)
				{
					return column.Index;
				}
			}

			return -1;
		}
		#endregion
		

		#region Dispose
        /// <summary>
        /// The event sink is stopped before the components are disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if ( disposing )
                {
                if (eventSink != null)
                {
                    eventSink.Stop();
                    eventSink = null;
                }
                if( components != null )
                    components.Dispose();
                }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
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
            // RiskCriticalAttributesRegisterTab
            // 
            this.Controls.Add(this._centerPanel);
            this.Size = new System.Drawing.Size(660, 309);
            this.ResumeLayout(false);

        }
        #endregion

        #region private class RiskCriticalAttributesItemSorter : IListViewItemSorter
        /// <summary>
        /// Compares rows by the subitem text in Column. DATE-tagged columns are parsed as dates and
        /// all others use string comparison; any exception is logged and treated as equal.
        /// </summary>
        private class RiskCriticalAttributesItemSorter : IListViewItemSorter, IComparer
		{
			private ListView _listView = null;

			/// <summary>
			/// Defaults to the first (Type) column in ascending order.
			/// </summary>
			int column = 0;
            public int Column
            {
                get { return this.column; }
                set { this.column = value; }
            }

            SortOrder order = SortOrder.Ascending;
            public SortOrder Order
            {
                get { return this.order; }
                set { this.order = value; }
            }

            public RiskCriticalAttributesItemSorter(ListView listView)
            {
				this._listView = listView;
            }

            #region IListViewItemSorter Members
            public int Compare(object x, object y)
            {
                try
                {
                    // A null sorts before a non-null item, and two nulls are equal.
                    if (x == null && y == null)
                    {
                        return 0;
                    }
                    else if (x == null)
                    {
                        return -1;
                    }
                    else if (y == null)
                    {
                        return 1;
                    }

                    int result = 0;

                    ListViewItem itemX = x as ListViewItem;
                    ListViewItem itemY = y as ListViewItem;

                    // A column beyond a row's subitems makes the two rows compare as equal.
                    if (itemX.SubItems.Count < this.column || itemY.SubItems.Count < this.column)
                    {
                        return 0;
                    }

                    string strX = itemX.SubItems[this.column].Text;
                    string strY = itemY.SubItems[this.column].Text;

                    if (_listView.Columns[this.Column].Tag is RiskColumnType && (RiskColumnType)_listView.Columns[this.Column].Tag == RiskColumnType.DATE)
                    {
                        DateTime xDate = DateTimeUtil.MIN_VALUE;
                        // The text is parsed back from the short-date string written by
                        // OnFilterChanged. Blank or "-" cells fail to parse, become MIN_VALUE and
                        // sort first in ascending order.
                        if (!DateTime.TryParse(strX, out xDate))
                        {
                            xDate = DateTimeUtil.MIN_VALUE;
                        }
                        DateTime yDate = DateTimeUtil.MIN_VALUE;
                        if (!DateTime.TryParse(strY, out yDate))
                        {
                            yDate = DateTimeUtil.MIN_VALUE;
                        }
                        result = DateTime.Compare(xDate, yDate);
                    }
                    else
                    {
                        // Culture-sensitive string comparison, so "10" sorts before "9".
                        result = strX.CompareTo(strY);
                    }

                    // Descending simply negates the ascending result.
                    if (this.order == SortOrder.Descending)
                    {
                        result *= -1;
                    }
                    
                    return result;
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error(e);
                    return 0;
                }
            }
            #endregion
        }
        #endregion

        /// <summary>
        /// Tag value on column headers that selects text or date comparison in the sorter.
        /// </summary>
        private enum RiskColumnType
        {
            TEXT,
            DATE
        }
    }
    #region PrintRegisterMenuCommand
    /// <summary>
    /// Menu command that exports a ListView's headers and cell texts with a title, date and user.
    /// The export is a PDF when "cms.critical.attributes.pdf" is true and an Excel workbook
    /// otherwise.
    /// </summary>
    public class PrintRegisterMenuCommand : CMSMenuCommand
	{
		private ListView listView = null;
		private string title = string.Empty;

		/// <summary>
		/// The command keeps a reference to the list, so it exports the rows present at click time.
		/// </summary>
		public PrintRegisterMenuCommand(ListView listView, string title)
		{
			ImageIndex = CMSImageList.Instance.Print;
			Text = "Print...";

			this.listView = listView;
			this.title = title;
		}
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            if (CMSConfigurationSettings.GetConfigBoolean("cms.critical.attributes.pdf", false))
                InternalPrintActionPDF();
            else
                InternalPrintActionExcel();
        }

        private void InternalPrintActionExcel()
		{
            Workbook workbook = new Workbook();
			Worksheet sheet = workbook.Worksheets[0];

			// Layout: the title is in row 0, the date in row 1 and the user in row 2; row 3 is
			// blank, headers are in row 4 and data starts in row 5.
			sheet.Cells[0, 0].PutValue(title);

			//Report generation date
			sheet.Cells[1, 0].PutValue("Report generation date");
			sheet.Cells[1, 1].PutValue(DateTimeUtil.CurrentLocalTime.ToString());

			//User
			sheet.Cells[2, 0].PutValue("User");
			sheet.Cells[2, 1].PutValue(Authentication.Instance.LoggedOnUser.FriendlyName);

			int col = 0;
			foreach (ColumnHeader column in listView.Columns)
			{
				sheet.Cells[4, col].PutValue(column.Text);

				col++;
			}

			int row = 5;
			foreach (ListViewItem item in listView.Items)
			{
				foreach (ColumnHeader column in listView.Columns)
				{
					// Cells are placed by column index, which lines up with the header row written
					// with col.
					sheet.Cells[row, column.Index].PutValue(item.SubItems[column.Index].Text);
				}

				row++;
			}

			string path = FileSystemLayer.GetTempDocumentName(".xls");
			// Any earlier file at the temp path is removed before saving.
			FileSystemLayer.DeleteIfExists(path);
			workbook.Save(path);

			CMSLogger.Logger.Debug(this.GetType().Name + "." + MethodInfo.GetCurrentMethod().Name + " - Created temp file '" + path + "'");

			DocumentOpenHelper.OpenDocument(path);
        }

        /// <summary>
        /// Builds a landscape PDF with two tables: title, date and user first, then the list
        /// headers and rows.
        /// </summary>
        private void InternalPrintActionPDF()
        {
            Aspose.Pdf.Document pdfDoc = new Aspose.Pdf.Document();
            pdfDoc.PageInfo.IsLandscape = true;

            Aspose.Pdf.MarginInfo margin = new Aspose.Pdf.MarginInfo();
            margin.Top = 100;
            margin.Left = 50;
            margin.Right = 5;
            margin.Bottom = 50;

            Page pdfPage = pdfDoc.Pages.Add();
            pdfPage.PageInfo.Margin = margin;

            // Aspose replaces $p and $P with the current page number and the total page count.
            TextStamp textStamp = new TextStamp("page $p of $P", AsposeReportingHelper.Instance.CellText);
            textStamp.TopMargin = 12;
            textStamp.LeftMargin = 300;
            pdfPage.AddStamp(textStamp);

            Table table = new Table();
            // The details table has two columns of 165 and 585 points; the title row leaves the
            // second cell empty.
            table.ColumnWidths = "165 585";
            AsposeTableHelper.SetDefaultCellSettings(table);
            pdfPage.Paragraphs.Add(table);

            Aspose.Pdf.Row row = new Aspose.Pdf.Row();
            table.Rows.Add(row);
            Aspose.Pdf.Cell cell = row.Cells.Add(this.title, AsposeReportingHelper.Instance.CaptionText);
            cell.BackgroundColor = AsposeReportingHelper.Instance.BorderColor;
            cell = row.Cells.Add(string.Empty, AsposeReportingHelper.Instance.CaptionText);

            // The date and time are joined with " : " using the UI date and time-with-seconds
            // patterns.
            string report_date = DateTime.Now.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.DATE_UI)) + " : " +
            DateTime.Now.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.TIME_WITH_SECONDS_UI));

            var details_items = new[]{
                    new[]{
                        "Report generation date", report_date
                    },                    
                    new[]{
                        "User", Authentication.Instance.LoggedOnUser.FriendlyName
                    }
                };

            foreach (string[] details_item in details_items)
            {
                Aspose.Pdf.Row details_row = new Aspose.Pdf.Row();
                table.Rows.Add(details_row);
                details_row.Cells.Add(details_item[0], AsposeReportingHelper.Instance.CellText);
                details_row.Cells.Add(details_item[1], AsposeReportingHelper.Instance.CellText);
            }

            Table table1 = new Table();
            pdfPage.Paragraphs.Add(table1);
            table1.Margin.Top = 5;
            // Each column width in the list is reused as the width of the matching PDF column,
            // separated by spaces.
            StringBuilder columnWidths = new StringBuilder();
            foreach (ColumnHeader column in this.listView.Columns)
            {
                columnWidths.AppendFormat("{0} ", column.Width);
            }
            table1.ColumnWidths = columnWidths.ToString().Trim();
            AsposeTableHelper.SetDefaultCellSettings(table1);
            Aspose.Pdf.Row tableRow = table1.Rows.Add();
            foreach (ColumnHeader column in this.listView.Columns)
            {
                Aspose.Pdf.Cell columnHeaderCell = tableRow.Cells.Add(column.Text, AsposeReportingHelper.Instance.HeaderText);
                columnHeaderCell.BackgroundColor = AsposeReportingHelper.Instance.BorderColor;
            }

            foreach (ListViewItem item in this.listView.Items)
            {
                // Each list row becomes a table row with one cell per column, taken from the
                // matching subitem text.
                Aspose.Pdf.Row displayRow = table1.Rows.Add();
                foreach (ColumnHeader column in this.listView.Columns)
                {
                    displayRow.Cells.Add(item.SubItems[column.Index].Text, AsposeReportingHelper.Instance.CellText);
                }
            }


            string path = FileSystemLayer.GetTempDocumentName(".pdf");
            FileSystemLayer.DeleteIfExists(path);
            pdfDoc.Save(path);

            CMSLogger.Logger.Debug(this.GetType().Name + "." + MethodInfo.GetCurrentMethod().Name + " - Created temp file '" + path + "'");

            DocumentOpenHelper.OpenDocument(path);
            // The cursor is reset after the document has been handed to the opener.
            Cursor.Current = Cursors.Default;
        }
    }
	#endregion


}
