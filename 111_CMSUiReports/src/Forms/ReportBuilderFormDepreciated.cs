/*
 * A dialog for building or editing a report definition: its name, category and description, the
 * data-driven models it reports on, the user roles allowed to see it, its filter criteria, output
 * columns and charts. OnLoad lists the models the logged-on user may report on and every user
 * role, then replays the assigned report through the private _Report setter to fill the controls;
 * reading Report copies the controls back into that same report object. Checking models runs
 * OnModelChanged, which uses CalculateAttributeModels, CommonAttributeModels and
 * CollectAttributeModels to find the attributes shared by all checked models. It then prunes
 * criteria, columns and charts that no longer fit and hands the new set to the column list and the
 * attribute tree. Most edits raise OnDirty, which enables Save and makes closing ask before
 * discarding; Save validates the fields and checks formula columns for cycles before closing with
 * OK.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using DevExpress.XtraTab;

using CMS.Business.Client;
using CMS.Business.Domain;
using CMS.Business.Reports;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.Security;
using CMS.Business.Tag.Language;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.Forms;
using CMS.Ui.Util;

namespace CMS.Ui.Reports.Forms
{
	[Obsolete]
	public class ReportBuilderFormDepreciated : CMSForm
	{
        #region Variables

		/// <summary>
		/// Configuration key read in CustomInitializeComponent to choose the model name that
		/// GenericCaseModel matches, falling back to KnownDataDrivenEntities.CASE.
		/// </summary>
		public const string CMS_GENERIC_CASE_MODEL_NAME = "cms.generic.case.model.name";

		private System.Windows.Forms.Panel southPanel;
		private Button acceptButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Panel fillPanel;
        private XtraTabControl reportTabControl;
        private XtraTabPage detailTabPage;
		private GroupBox userRolesGroupBox;
		private ListView userRoleListView;
		private Panel northPanel;
		private TextBox descriptionTextBox;
		private TextBox categoryTextBox;
		private TextBox nameTextBox;
		private Label descriptionLabel;
		private Label categoryLabel;
		private Label nameLabel;
		private Label modelLabel;
		/// <summary>
		/// Names of the checked models as last accepted by OnModelChanged, or as loaded from the
		/// report; passed to the criteria dialog.
		/// </summary>
		private List<string> models = null;
        private XtraTabPage criteriaTabPage;
        private GroupBox criteriaGroupBox;
        private DragAndDropRowReorderListView criteriaListView;
        private ColumnHeader attributeHeader;
        private ColumnHeader titleHeader;
        private ColumnHeader comparisonHeader;
        private ColumnHeader operatorHeader;
        private ColumnHeader defaultValueHeader;
        private Button addCriteriaButton;
        private XtraTabPage columnTabPage;
        private ReportColumnIndexListView reportColumnIndexListView;
        private Splitter splitter3;
        private ModelAttributesTreeView modelAttributesTreeView;
        private System.Windows.Forms.ListView modelListView;
        private XtraTabPage chartTabPage;
        private ReportChartListView reportChartListView = null;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Attribute set shared by the criteria dialog, the column list and the attribute tree,
        /// keyed by attribute path (dotted, such as "Client.Name", for attributes reached through a
        /// related model); null until a model has been processed by OnModelChanged.
        /// </summary>
        private Dictionary<string, IDataDrivenAttributeModel> attributeModels = null;

        /// <summary>
        /// Replaced by the configured value during construction; compared case-insensitively in
        /// GenericCaseModel.
        /// </summary>
        private string genericCaseModelName = "Case";
        private IDataDrivenModel timesheetModel = null;

        #endregion

        #region Properties

        /// <summary>
        /// The setter only stores the object, so it must be set to a non-null report before the
        /// form loads, because OnLoad replays it through _Report; the getter goes through _Report
        /// and so refreshes the object from the controls first.
        /// </summary>
        public IReportInfo Report
		{
			get
			{
				return _Report;
			}
			set {reportInfo = value;}
		}
		/// <summary>
		/// The getter writes into the stored reportInfo rather than a copy, so the object the
		/// caller passed in is the one that gets updated.
		/// </summary>
		private IReportInfo _Report
		{
			get
			{ 
				reportInfo.Name = nameTextBox.Text.Trim();
				reportInfo.Category = categoryTextBox.Text.Trim();
				reportInfo.Description = descriptionTextBox.Text.Trim();

				// Rebuilt from the currently checked items in the model list, not from the models
				// field.
				reportInfo.ModelIds = ModelIds;

				List<IReportCriteria> criteria = new List<IReportCriteria>();
				foreach( CriteriaListViewItem item in this.criteriaListView.Items )
				{
					criteria.Add( item.Criteria );
				}
				reportInfo.Criteria = criteria;

				List<string> userRoles = new List<string>();
				foreach( ListViewItem item in this.userRoleListView.CheckedItems )
				{
					userRoles.Add( item.Text );
				}
				reportInfo.UserRoles = userRoles;

				// Visible report columns and charts are taken straight from their controls; the
				// loop below then makes sure every attribute a chart needs also exists among the
				// report's columns.
				reportInfo.Columns = reportColumnIndexListView.Columns;
                reportInfo.Charts = reportChartListView.Charts;

                foreach (IReportChart chart in reportInfo.Charts)
                {
                    // Each chart's columns are put in ReportColumnComparer order before hidden
                    // entries are matched.
                    chart.Columns.Sort( new ReportColumnComparer() );
                    for (int i = 0; i < chart.Columns.Count; i++)
                    {
                        IReportColumn column = chart.Columns[i];
                        // A hidden chart column is swapped for the report column with the same
                        // attribute (case-insensitive), so a chart using "client.name" shares the
                        // visible "Client.Name" column object; if no report column matches, the
                        // hidden column is appended to the report's columns instead.
                        if (column.IsHidden)
                        {
                            bool foundMatch = false;
                            foreach (IReportColumn reportColumn in reportInfo.Columns)
                            {
                                if (!string.IsNullOrEmpty(reportColumn.Attribute) && string.Compare(reportColumn.Attribute, column.Attribute, true) == 0)
                                {
                                    chart.Columns[i] = reportColumn;
                                    foundMatch = true;
                                    break;
                                }
                            }
                            if (!foundMatch)
                            {
                                reportInfo.Columns.Add(column);
                            }
                        }
                    }
                }

				return reportInfo;
			}

			// Fills every control from the report; the finally block restores loaded even when the
			// method returns early.
			set
			{
				try
				{
					loaded = false;

					reportInfo = value;
					
					nameTextBox.Text = reportInfo.Name;
					categoryTextBox.Text = reportInfo.Category;
					descriptionTextBox.Text = reportInfo.Description;
					// Stored before OnModelChanged runs so the criteria dialog has model names
					// even if no attribute set is computed.
					models = reportInfo.ModelIds;
					
					// Each model id checks the first list item whose model name matches it exactly
					// (case-sensitive); empty ids and ids with no matching item are ignored.
					foreach( string modelId in reportInfo.ModelIds )
					{
						if( string.IsNullOrEmpty(modelId) )
						{
							continue;
						}
						for( int i = 0; i < modelListView.Items.Count; i++ )
						{
							ModelItem item = modelListView.Items[i].Tag as ModelItem;
							if( item != null && !string.IsNullOrEmpty(item.Model.ModelName) && item.Model.ModelName.Equals(modelId) )
							{
								modelListView.Items[i].Checked = true;
								break;
							}
						}
					}

					// On the first load attributeModels is still null, so OnModelChanged takes its
					// no-prompt branch and returns true; a false result (the user declined a later
					// change) stops the setter before charts, criteria, roles and columns are
					// loaded.
					if( modelListView.CheckedItems.Count > 0 )
					{
						//only repopulate the attributes if there is a selected model
						if( !this.OnModelChanged() ) return;
					}

					//Charts...
					reportChartListView.Clear();
					// Charts are replaced wholesale rather than merged.
					reportChartListView.Charts = reportInfo.Charts;									

					//Criteria...
					criteriaListView.Items.Clear();
					foreach( IReportCriteria criteria in reportInfo.Criteria )
					{
						criteriaListView.Items.Add( new CriteriaListViewItem(criteria) );
					}

					//User Roles...
					foreach( ListViewItem item in this.userRoleListView.Items )
					{
						item.Checked = false;
					}
					foreach( string userRole in reportInfo.UserRoles )
					{
						foreach( ListViewItem item in this.userRoleListView.Items )
						{
							if(item.Text.Equals(userRole))
							{
								item.Checked = true;
								break;
							}
						}
					}					

                    //Columns...
					List<IReportColumn> columns = new List<IReportColumn>();
					foreach( IReportColumn column in reportInfo.Columns )
					{
						if( !column.IsHidden )
						{
							columns.Add( column );
						}
					}
					reportColumnIndexListView.Columns = columns;


					//Hide any columns used in a chart...
                    if (attributeModels == null || attributeModels.Count == 0)
                        return;

					// Each column attribute already in use, whether hidden or shown, is taken out
					// of the attribute tree so it cannot be added as a column a second time.
					foreach( IReportColumn column in reportInfo.Columns )
					{
						if( string.IsNullOrEmpty(column.Attribute) || !attributeModels.ContainsKey(column.Attribute) )
						{
							continue;
						}
                        
						IDataDrivenAttributeModel ddAttribute = this.attributeModels[column.Attribute];
						if( ddAttribute == null )
							continue;

                        modelAttributesTreeView.Remove( column.Attribute, ddAttribute );
					}
				}
				finally
				{
					loaded = true;
				}
			}
		}
		/// <summary>
		/// Model names of the checked items in CheckedItems order, rebuilt on every read; items
		/// without a ModelItem tag are skipped.
		/// </summary>
		private List<string> ModelIds
		{
			get
			{
				List<string> modelIds = new List<string>();
				foreach( ListViewItem item in modelListView.CheckedItems )
				{
					ModelItem modelItem = item.Tag as ModelItem;
					if( modelItem != null )
					{
						modelIds.Add( modelItem.Model.ModelName );
					}
				}
				return modelIds;
			}
		}
		/// <summary>
		/// Set by OnDirty, cleared by OnLoad, Save and Cancel; while true, closing the form asks
		/// before discarding changes.
		/// </summary>
		private bool dirty = false;
		private bool loaded = false;
		private IReportInfo reportInfo = null;

        #endregion

        #region Public Properties


        /// <summary>
        /// Check which of the _process_models_ is the _case_ model
        /// </summary>
        public IDataDrivenModel GenericCaseModel
        {
            // Case-insensitive scan of every listed model, checked or not; returns null when none
            // matches genericCaseModelName.
            get
            {
                foreach (ListViewItem li in modelListView.Items)
                {
                    ModelItem mi = li.Tag as ModelItem;
                    if (mi != null && string.Compare(mi.Model.ModelName, genericCaseModelName, true) == 0)
                    {
                        return mi.Model;
                    }
                }

                return null;
            }
        }
        #endregion

		#region CONSTRUCTOR(s)
		public ReportBuilderFormDepreciated()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            
            // Must follow InitializeComponent because it attaches handlers to the controls that
            // method creates and adds the chart list to the chart tab.
            CustomInitializeComponent();
		}
		#endregion

		#region CUSTOM INIT
		/// <summary>
		/// Stuff to do when you are done InitializeComponent()... in this case,
		/// subscribing to textChanged events of various controls on the form
		/// </summary>
		private void CustomInitializeComponent()
		{
			nameTextBox.TextChanged +=new EventHandler(OnDirty);
			categoryTextBox.TextChanged +=new EventHandler(OnDirty);
			descriptionTextBox.TextChanged +=new EventHandler(OnDirty);


            genericCaseModelName = CMSConfigurationSettings.GetConfigString(CMS_GENERIC_CASE_MODEL_NAME, KnownDataDrivenEntities.CASE);

			criteriaListView.Columns.Clear();
			criteriaListView.Columns.AddRange(new ColumnHeader[]{attributeHeader, titleHeader, comparisonHeader, operatorHeader, defaultValueHeader});


            criteriaListView.DoubleClick += OnCriteriaDoubleClick;
			criteriaListView.MouseDown +=new MouseEventHandler(OnCriteriaMouseDown);

			reportColumnIndexListView.ColumnRemoved +=new ReportColumnIndexListView.ColumnEventHandler(OnColumnRemoved);
            reportColumnIndexListView.ColumnAttributeRemoved += OnColumnRemoved;
			reportColumnIndexListView.ColumnChanged +=new EventHandler(OnDirty);

			modelAttributesTreeView.AttributeSelected+=new ModelAttributesTreeView.AttributeSelectedHandler(OnAttributeSelected);

			userRoleListView.ItemCheck +=new ItemCheckEventHandler(OnSecurityRoleChecked);

            reportChartListView = new ReportChartListView();
            reportChartListView.Dock = DockStyle.Fill;
            this.reportChartListView.ReportColumns = reportColumnIndexListView;
            this.reportChartListView.ModelColumns = modelAttributesTreeView;
            this.reportChartListView.ChartChanged += OnDirty;
            this.chartTabPage.Controls.Add( reportChartListView );

		}
		#endregion

        #region MISC EVENT HANDLERS
        /// <summary>
        /// Shared handler for text, column, chart, role, criteria and model edits; once set, the
        /// flag stays true until Save, Cancel or OnLoad clears it.
        /// </summary>
        void OnDirty(object sender, EventArgs e)
		{
			dirty = true;
			acceptButton.Enabled = dirty;
		}
		#endregion

		#region Initialise
		/// <summary>
		/// The designer sets the title to "{0} - Report Builder", so for domain X this yields "X -
		/// Report Builder"; after the first call the placeholder is gone and later calls have no
		/// effect.
		/// </summary>
		public void Initialize()
		{
			this.Text = string.Format(this.Text, DomainManager.Instance.Domain);
		}
		#endregion

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// Models aggregated under the ENTITY entity; any of them counts as reportable below.
			List<IDataDrivenModel> reportable = EntityUtil.AggregateModels(KnownDataDrivenEntities.ENTITY, true);

			foreach (IDataDrivenModel v in DDMdlCache.Instance.GetModels(true).Values)
			{
				// A model is listed when it is flagged reportable, is a case, client or generic
				// case model, or is one of the aggregated models, and only if the security list
				// allows it for the logged-on user.
				if ((v.Attributes.GetBoolean(ReportConstants.REPORTABLE, false) || v is IDataDrivenCaseModel || v is IDataDrivenClientModel || v is IGenericCaseDataDrivenModel || reportable.Contains(v)) && SecurityListManager.Instance.Evaluate(v, Authentication.Instance.LoggedOnUser)) 
				{
					ListViewItem item = new ListViewItem(StringUtil.FixCapitalizedString(v.ModelName));
					item.Tag = new ModelItem(v);

					// The generic case model is shown as "All" plus the domain's plural case name
					// instead of its model name.
					if (v is IGenericCaseDataDrivenModel)
					{
						item.Text = string.Format("All {0}", DomainManager.Instance.CasePlural);
					}

					modelListView.Items.Add(item);
				}
			}

			// Every user role is listed with its info in the Tag; the Administrator and Report
			// Administrator roles start checked.
			ArrayList userRoleInfos = IteratorUtil.GetAllAndRelease(BusinessAdapter.Instance.User.GetAllUserRoles());
			foreach( UserRoleInfo userRoleInfo in userRoleInfos )
			{
				ListViewItem item = userRoleListView.Items.Add(userRoleInfo.Name);
				item.Tag = userRoleInfo;


				if (userRoleInfo.Name == "Administrator" || userRoleInfo.Name == "Report Administrator")
				{
					item.Checked = true;
				}
			}

			// Replays the report assigned through Report into the now-populated lists; requires
			// Report to have been set beforehand.
			this._Report = this.reportInfo; //useful for wiring stuff up after initialisation
			

			//Essential, as the user can potentially select a model, and return silently...
			modelListView.ItemChecked +=new ItemCheckedEventHandler(OnModelChecked);
			// Filling the text boxes fired TextChanged and OnDirty, so the flag and the Save
			// button are reset to reflect an unedited report.
			loaded = true;
			dirty = false;
			acceptButton.Enabled = false;
		}
		#region EVENT HANDLERS

        #region DIALOG EVENT HANDLERS
        ///<summary>
		/// Pop up the commit dialogue if the form is dirty, making sure the user does actually want to
		/// close the form before automatically discarding any pending changes.
		///</summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			// Answering No cancels the close. Save and Cancel clear dirty before calling Close, so
			// they never reach this prompt.
			if( dirty )
			{
				e.Cancel = MessageBox.Show( 
					"There are unsaved changes to this report, are you sure you want to cancel?", 
					string.Format("{0} - Discard Changes",DomainManager.Instance.Domain), 
					MessageBoxButtons.YesNo, 
					MessageBoxIcon.Question ) == DialogResult.No;
			}
		}

		/// <summary>
		/// Keeps roles blacklisted for a selected model unchecked and the administrator roles checked...
		/// </summary>
		private void OnSecurityRoleChecked(object sender, ItemCheckEventArgs e)
		{
			// The blacklist rule wins over the administrator rule: a role blacklisted for any
			// checked model is forced unchecked, even an administrator role. Otherwise the two
			// administrator roles are forced checked and cannot be cleared. Changes that pass
			// through unaltered mark the form dirty.
			ListViewItem li = userRoleListView.Items[e.Index];

			IUserRoleInfo userRoleInfo = li.Tag as IUserRoleInfo;
			if( userRoleInfo == null ) return;

			foreach (ListViewItem clientModelItem in modelListView.CheckedItems)
			{
				ModelItem modelItem = clientModelItem.Tag as ModelItem;
				if (modelItem == null)
				{
					continue;
				}

				if (SecurityListManager.Instance.Blacklisted(modelItem.Model, userRoleInfo.Name))
				{
					e.NewValue = CheckState.Unchecked;
					return;
				}
			}

			if (userRoleInfo.Name == "Administrator" || userRoleInfo.Name == "Report Administrator")
			{
				e.NewValue = CheckState.Checked;
				return;
			}

		    OnDirty(this, EventArgs.Empty);
		}
		#endregion

		#region CRITERIA EVENT HANDLERS
        /// <summary>
        /// No selection means the double click landed on the background, so a new criterion is
        /// added; exactly one selection opens it for editing.
        /// </summary>
        private void OnCriteriaDoubleClick(object sender, EventArgs e)
        {
            // if there's no criteria selected, we know that the user has double
            // clicked on the background of the listview - so we'll try to add a
            // new criteria.
            if (this.criteriaListView.SelectedItems.Count == 0)
            {
                this.OnAddCriteria(sender, e);
            }
                // otherwise, let's check the users selection actually has a selected item
                // and edit the selected criteria
            else if (this.criteriaListView.SelectedItems.Count == 1)
            {
                this.DoEditCriteria(this.criteriaListView.SelectedItems[0] as CriteriaListViewItem);
            }
        }

		/// <summary>
		/// If the user double clicks the background of the list view, they should be able to add a new criteria...
		/// </summary>
		private void OnCriteriaMouseDown( object sender, MouseEventArgs e )
		{
			// Catches a double click on the background through the mouse-down click count, which
			// adds a criterion when nothing is selected.
			if( e.Clicks == 2 && criteriaListView.SelectedItems.Count == 0 )
			{
				OnAddCriteria( sender, e );
			}
		}
		#endregion

		#region COLUMN EVENT HANDLERS
		/// <summary>
		/// Moves an attribute from the tree into the column list, so each attribute appears in only
		/// one of the two.
		/// </summary>
		private void OnAttributeSelected(string name, IDataDrivenAttributeModel attribute)
		{
			reportColumnIndexListView.Add( name, attribute );
			modelAttributesTreeView.Remove( name, attribute );
			OnDirty(this, EventArgs.Empty);
		}

		/// <summary>
		/// Puts a removed column's attribute back in the tree, but only when it belongs to the
		/// current attribute set and has a UI control class; formula columns with no attribute end
		/// here.
		/// </summary>
		private void OnColumnRemoved( string attribute )
		{
            if ( attributeModels == null || (attributeModels.Count == 0 || string.IsNullOrEmpty(attribute)) || !attributeModels.ContainsKey(attribute)) return;

			IDataDrivenAttributeModel ddAttribute = this.attributeModels[attribute];

			if( ddAttribute == null || ddAttribute.UiControl == null || string.IsNullOrEmpty(ddAttribute.UiControl.ClassName ) )
				return;

			modelAttributesTreeView.Add( attribute, ddAttribute );

			OnDirty(this, EventArgs.Empty);
		}

        /// <summary>
        /// Looks up the key by reference equality with the stored attribute models; when there is
        /// no attribute set at all, the attribute's own Name is used as the tree key.
        /// </summary>
        private void OnColumnRemoved(IDataDrivenAttributeModel ddAttribute)
		{
			if( ddAttribute == null || ddAttribute.UiControl == null || string.IsNullOrEmpty(ddAttribute.UiControl.ClassName ) )
				return;

            if (attributeModels == null)
            {
                modelAttributesTreeView.Add(ddAttribute.Name, ddAttribute);
            }
            else
            {
                foreach (string key in attributeModels.Keys)
                {
                    if (ddAttribute == attributeModels[key])
                    {
                        modelAttributesTreeView.Add(key, attributeModels[key]);
                        return;
                    }
                }
            }
		    
			OnDirty(this, EventArgs.Empty);
		}
		#endregion

		#region CLIENT MODEL EVENT HANDLERS
		/// <summary>
		/// Setting Checked on other model items inside OnModelChecked raises ItemChecked again;
		/// this flag makes those nested calls return at once.
		/// </summary>
		private bool respondingToCheck = false;
		private void OnModelChecked(object sender, ItemCheckedEventArgs e)
		{
			if(respondingToCheck) { return; }

			Cursor.Current = Cursors.WaitCursor;
			try
			{
				respondingToCheck = true;

				ModelItem checkedModel = e.Item.Tag as ModelItem;
				if( checkedModel == null )
				{
					return;
				}

				List<ListViewItem> checkedItems = new List<ListViewItem>();

				// Checking or unchecking the generic case model sets every case model to the same
				// state; only the items that actually changed are recorded so they can be rolled
				// back.
				if( checkedModel.Model is DataDrivenGenericCaseModel )
				{
					modelListView.SelectedItems.Clear();

					foreach( ListViewItem clientModelItem in modelListView.Items )
					{
						ModelItem modelItem = clientModelItem.Tag as ModelItem;
						if (modelItem == null)
						{
							continue;
						}

						if (modelItem.Model is IDataDrivenCaseModel)
						{
							if (clientModelItem.Checked != e.Item.Checked)
							{
								clientModelItem.Checked = e.Item.Checked;

								checkedItems.Add(clientModelItem);
							}
						}
					}
				}
                else
                {
                    //uncheck the user roles that are blacklisted for this model
                    if (e.Item.Checked)
                    {
                        // Roles are collected first and unchecked afterwards because unchecking
                        // changes CheckedItems while it is being enumerated.
                        List<ListViewItem> blacklistedRoleItems = new List<ListViewItem>();
                        foreach (ListViewItem clientRoleItem in this.userRoleListView.CheckedItems)
                        {
                            if (SecurityListManager.Instance.Blacklisted(checkedModel.Model, clientRoleItem.Text))
                            {
                                blacklistedRoleItems.Add(clientRoleItem);
                            }
                        }
                        foreach (ListViewItem item in blacklistedRoleItems)
                        {
                            item.Checked = false;
                        }
                    }
                }

				// If the user declines the change, the triggering item and every case model
				// changed along with it are set back to their earlier state. Roles that were
				// blacklisted and unchecked above are not restored.
				if( !OnModelChanged() )
				{
					// The handler runs after the change, so the earlier state is the opposite of
					// the current one.
					bool previousState = !e.Item.Checked;
					e.Item.Checked = previousState;
					foreach(ListViewItem clientModelItem in checkedItems )
					{
						clientModelItem.Checked = previousState;
					}
				}
			}
			finally
			{
				respondingToCheck = false;
			}

			OnDirty(this, EventArgs.Empty);
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// SAVE STUFF....
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnSaveClicked(object sender, EventArgs e)
		{
			// All problems are gathered and shown together rather than stopping at the first.
			List<string> errors = new List<string>();

			// Adds a message for each circular dependency among formula columns; its return value
			// is not used here.
			CheckFormulas(ref errors);

			if( userRoleListView.CheckedItems.Count == 0 )
			{
				errors.Add( "Please select at least one Security User Role for this Report." );
			}

			if( string.IsNullOrEmpty(nameTextBox.Text) )
			{
				errors.Add( "Please enter the Name of this Report." );
			}

			if( string.IsNullOrEmpty(categoryTextBox.Text) )
			{
				errors.Add( "Please enter a Category for this Report." );
			}

            if (ModelIds.Count == 0)
            {
                errors.Add("Please select at least one Model for this Report.");
            }

			if( reportColumnIndexListView.Columns.Count == 0 && reportChartListView.Charts.Count == 0 )
			{
				errors.Add( "Please add a Column or a Chart to this Report." );
			}

			// More than one order-by column is reported as an error; zero or one is accepted.
			int sortableColumns = 0;
			foreach( IReportColumn column in reportColumnIndexListView.Columns )
			{
				if( column.IsOrderByColumn )
				{
					sortableColumns ++;
				}
			}

			if( sortableColumns > 1 )
			{
				errors.Add( "Please select a single Column to sort the Report." );
			}

			if (errors.Count == 0)
			{
				// dirty is cleared before Close so OnClosing does not ask about discarding.
				this.DialogResult = DialogResult.OK;
				this.dirty = false;
				this.Close();
			}
			else
			{
				StringBuilder text = new StringBuilder();
				// With two errors this reads "Please fix the following '2' issue(s) …"; with one
				// it reads "issue".
				text.AppendFormat("Please fix the following '{0}' issue{1} before attempting to save this report.", 
					errors.Count, (errors.Count == 1 ? string.Empty : "(s)") );
				text.AppendLine();
				text.AppendLine();

				foreach (string issue in errors)
				{
					text.AppendLine( issue );
				}

				MessageBox.Show(  text.ToString(), 
					DomainManager.Instance.Domain, 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Asterisk );

			}
		}

		/// <summary>
		/// Just ask the user if they're sure they want to cancel...
		/// </summary>
		private void OnCancelledClicked(object sender, EventArgs e)
		{
			// Asks only when there are unsaved edits; answering No leaves the form open.
			if( dirty )
			{
				if( MessageBox.Show( 
					"There are unsaved changes to this report, are you sure you want to cancel?", 
					string.Format("{0} - Discard Changes",DomainManager.Instance.Domain), 
					MessageBoxButtons.YesNo, 
					MessageBoxIcon.Question ) == DialogResult.No )
				{
					return;
				}
			}

			this.DialogResult = DialogResult.Cancel;
			this.dirty = false;
			this.Close();
		}

		#region CRITERIA LISTVIEW HANDLERS
		private void OnCriteriaKeyDown(object sender, KeyEventArgs e)
		{
			// Delete or Backspace removes the single selected criterion; Enter opens it for
			// editing.
			if( (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back) && criteriaListView.SelectedItems.Count == 1 )
			{
				criteriaListView.SelectedItems[0].Remove();
				OnDirty(this, EventArgs.Empty);
			}
			else if( e.KeyCode == Keys.Return && criteriaListView.SelectedItems.Count == 1 )
			{
				DoEditCriteria(criteriaListView.SelectedItems[0] as CriteriaListViewItem);
			}
		}


		private void OnAddCriteria( object sender, EventArgs e )
		{
		    // Criteria need an attribute set, which exists only after a model has been checked.
		    if( this.attributeModels == null || this.attributeModels.Count == 0 )
		    {
		        MessageBox.Show( "Please select something to report on before attempting to add criteria.", 
		        DomainManager.Instance.Domain, 
		        MessageBoxButtons.OK, 
		        MessageBoxIcon.Asterisk );
		    }
		    else
		    {
                // The dialog gets the current attribute set and model names; its result is
                // appended only when it is not cancelled.
                var form = new ReportBuilderCriteriaForm
                {
                    AttributeModels = this.attributeModels,
                    Models = this.models,
                    StartPosition = FormStartPosition.CenterScreen
                };

                if (form.ShowDialog() == DialogResult.Cancel)
                {
                    return;
                }
		
				criteriaListView.Items.Add(new CriteriaListViewItem(form.Criteria));
				OnDirty(this, EventArgs.Empty);
            }
		}
		#endregion of CRITERIA LISTVIEW HANDLERS

		#endregion

		/// <summary>
		/// Update model info - the attributes shown on the report's columns tab, and (potentially) the
		/// filters applied...
		/// </summary>
		private bool OnModelChanged()
		{
			// The generic case model's name is kept in the id list but left out of the models used
			// to compute attributes; its case models are checked alongside it.
			List<IDataDrivenModel> selectedModels = new List<IDataDrivenModel>();
			List<string> selectedModelIds = new List<string>();
			foreach( ListViewItem item in modelListView.CheckedItems )
			{
				ModelItem modelItem = item.Tag as ModelItem;
				if (modelItem == null)
				{
					continue;
				}

                selectedModelIds.Add(modelItem.Model.ModelName);

				if (modelItem.Model is IGenericCaseDataDrivenModel) continue;

                selectedModels.Add(modelItem.Model);
			}

			Dictionary<string, IDataDrivenAttributeModel> attributeModels = CalculateAttributeModels( selectedModels );
			bool modelChanged = true;
			// First use, an empty previous set, or a single checked model: the new set is taken
			// without comparison or prompt, and modelChanged stays true so the pruning below runs.
			if (this.attributeModels == null || this.attributeModels.Count == 0 || this.models == null || this.models.Count == 0 || modelListView.CheckedItems.Count == 1)
			{
				this.attributeModels = attributeModels;
				this.models = selectedModelIds;
			}
			else
			{
				// The change counts as harmless only if every old key survives the intersection
				// and each old key still matches some common attribute through
				// EntityUtil.IsAttribute. Example: old {A, B} and new {A, B, C} give common {A,
				// B}, count 2 equals 2, so there is no prompt.
				Dictionary<string, IDataDrivenAttributeModel> commonAttributeModels = CommonAttributeModels(attributeModels, this.attributeModels);
				modelChanged = commonAttributeModels.Count != this.attributeModels.Count;
				if (!modelChanged)
				{
					foreach (string key in this.attributeModels.Keys)
					{
						bool thisKeyOk = false;
						foreach (IDataDrivenAttributeModel value in commonAttributeModels.Values)
						{
							if (EntityUtil.IsAttribute(key, value, false))
							{
								thisKeyOk = true;
								break;
							}
						}
						if (!thisKeyOk)
						{
							modelChanged = true;
						}
					}
				}

				// The user is asked only when something could actually be removed; answering No
				// returns false so the caller can undo the check.
				if( modelChanged 
				 && ( criteriaListView.Items.Count > 0 
				   || reportColumnIndexListView.Columns.Count > 0 ) )
				{
					if( MessageBox.Show( "Changing what's reported on may cause existing columns and filters on this report to be removed. Do you want to continue?", 
						DomainManager.Instance.Domain, 
						MessageBoxButtons.YesNo, 
						MessageBoxIcon.Question ) == DialogResult.No )
					{
						return false;
					}
				}

				// The new set replaces the old one even when modelChanged is false; the pruning
				// below is then skipped.
				this.attributeModels = attributeModels;
				this.models = selectedModelIds;
			}

			if( modelChanged )
			{
                // Charts are cleared on every real change; criteria whose attribute left the set
                // are removed, as are columns whose attribute left it, while formula columns with
                // no attribute are kept.
                reportChartListView.Clear();

                if(criteriaListView.Items.Count > 0)
				{
					List<ListViewItem> itemsToBeRemoved = new List<ListViewItem>();
					foreach( CriteriaListViewItem item in criteriaListView.Items )
					{
						if( !this.attributeModels.ContainsKey(item.Criteria.Attribute) )
						{
							itemsToBeRemoved.Add( item );
						}
					}

					foreach( ListViewItem item in itemsToBeRemoved )
					{
						criteriaListView.Items.Remove( item );
					}
				}

				if(reportColumnIndexListView.Columns.Count > 0)
				{
					List<IReportColumn> columnsToBeRemoved = new List<IReportColumn>();
					foreach( IReportColumn column in reportColumnIndexListView.Columns )
					{
						if( !string.IsNullOrEmpty(column.Attribute) && !this.attributeModels.ContainsKey(column.Attribute) )
						{
							columnsToBeRemoved.Add( column );
						}
					}

					foreach( IReportColumn column in columnsToBeRemoved )
					{
						reportColumnIndexListView.Remove( column );
					}
				}

				// Both views are given the new set so the columns and the tree offer the same
				// attributes.
				reportColumnIndexListView.AttributeModels = this.attributeModels;
				this.modelAttributesTreeView.AttributeModels = this.attributeModels;
			}

			return true;
		}

        /// <summary>
        /// Resolves names through the model cache; names with no cached model are skipped.
        /// </summary>
        public static Dictionary<string, IDataDrivenAttributeModel> CalculateAttributeModels(List<string> modelIds)
        {
            List<IDataDrivenModel> models = new List<IDataDrivenModel>();
            foreach (string modelName in modelIds)
            {
                IDataDrivenModel model = DDMdlCache.Instance.GetModel(modelName);
                if (model != null)
                {
                    models.Add(model);
                }
            }

            return CalculateAttributeModels(models);
        }

        /// <summary>
        /// Client, timesheet and case model attributes are collected under prefixes (the client
        /// model name, the timesheet model name, the domain's singular case name) and added to
        /// every case model's own attributes. The first model's attributes that have a UI control
        /// class seed the result, and each later model narrows it to the keys common to both. The
        /// loop stops once the set is empty; an empty model list gives an empty dictionary.
        /// Example: a case model and a non-case model keep only their own shared attributes, since
        /// the prefixed client keys exist only for the case model.
        /// </summary>
        public static Dictionary<string, IDataDrivenAttributeModel> CalculateAttributeModels(List<IDataDrivenModel> models)
        {
            Dictionary<string, IDataDrivenAttributeModel> attributeModels = new Dictionary<string, IDataDrivenAttributeModel>();
            Dictionary<string, IDataDrivenAttributeModel> clientModels = new Dictionary<string, IDataDrivenAttributeModel>();

            IDataDrivenModel clientModel = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.CLIENT);

            CollectAttributeModels(ref clientModels, clientModel.AttributeModels, clientModel.ModelName);

            IDataDrivenModel timesheetModel = DDMdlCache.Instance.GetModel("timesheet");

            if (timesheetModel != null) CollectAttributeModels(ref clientModels, timesheetModel.AttributeModels, timesheetModel.ModelName);

            IDataDrivenModel caseModel = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.CASE);
            if (caseModel != null)
            {
                CollectAttributeModels(ref clientModels, caseModel.AttributeModels, DomainManager.Instance.CaseSingular);
            }

            foreach (IDataDrivenModel model in models)
            {
                Dictionary<string, IDataDrivenAttributeModel> list = new Dictionary<string, IDataDrivenAttributeModel>();

                CollectAttributeModels(ref list, model.AttributeModels, string.Empty);

                if (model is IDataDrivenCaseModel)
                {
                    foreach (string key in clientModels.Keys)
                    {
                        list[key] = clientModels[key];
                    }
                }

                if (attributeModels.Count == 0)
                {
                    attributeModels = new Dictionary<string, IDataDrivenAttributeModel>();
                    foreach (string key in list.Keys)
                    {
                        IDataDrivenAttributeModel attribute = list[key];
                        if (attribute.UiControl == null || string.IsNullOrEmpty(attribute.UiControl.ClassName))
                        {
                            continue;
                        }

                        attributeModels[key] = attribute;
                    }
                }
                else
                {
                    attributeModels = CommonAttributeModels(attributeModels, list);
                }

                if (attributeModels.Count == 0) break;
            }

            return attributeModels;
        }

		/// <summary>
		/// A null side yields the other dictionary, and two nulls yield an empty one. The smaller
		/// dictionary is iterated, and a key is kept only if both entries have a UI control class
		/// and the same Name ignoring case; the kept value comes from the smaller dictionary, or
		/// from alist when the counts are equal.
		/// </summary>
		private static Dictionary<string, IDataDrivenAttributeModel> CommonAttributeModels(Dictionary<string, IDataDrivenAttributeModel> alist, Dictionary<string, IDataDrivenAttributeModel> blist)
		{
			if (alist == null && blist == null)
			{
				return new Dictionary<string, IDataDrivenAttributeModel>();
			}

			if (alist == null && blist != null)
			{
				return blist;
			}

			if (alist != null && blist == null)
			{
				return alist;
			}

			if (alist.Count > blist.Count)
			{
				Dictionary<string, IDataDrivenAttributeModel> temp = alist;
				alist = blist;
				blist = temp;
			}

			Dictionary<string, IDataDrivenAttributeModel> attributeModels = new Dictionary<string, IDataDrivenAttributeModel>();
			foreach (string key in alist.Keys)
			{
				IDataDrivenAttributeModel attribute = alist[key];
				if (attribute.UiControl == null || string.IsNullOrEmpty(attribute.UiControl.ClassName))
				{
					continue;
				}

				if (blist.ContainsKey(key))
				{
					IDataDrivenAttributeModel attribute2 = blist[key];
					if (attribute2.UiControl == null || string.IsNullOrEmpty(attribute2.UiControl.ClassName))
					{
						continue;
					}

					if (string.Compare(attribute.Name, attribute2.Name, true) == 0)
					{
						attributeModels[key] = attribute;
					}
				}
			}

			return attributeModels;
		}

        /// <summary>
        /// Adds the attributes of one model to the dictionary under prefixed keys, recursing into
        /// related models.
        /// </summary>
        private static void CollectAttributeModels(ref Dictionary<string, IDataDrivenAttributeModel> attributeModels, ICollection models, string prefix)
		{
			foreach (IDataDrivenAttributeModel ddAttribute in models)
			{
                // Attributes lacking a UI control class or an SQL class are skipped unless their
                // role is Name or Reference, which are kept regardless.
                if ((ddAttribute.UiControl == null || string.IsNullOrEmpty(ddAttribute.UiControl.ClassName) || ddAttribute.SqlClass == null || string.IsNullOrEmpty(ddAttribute.SqlClass.ClassName)) && string.Compare(ddAttribute.Attributes.GetString("role"), "Name", true) != 0 && string.Compare(ddAttribute.Attributes.GetString("role"), "Reference", true) != 0)
                {
                    continue;
                }
						
				if (!SecurityListManager.Instance.Evaluate(ddAttribute, Authentication.Instance.LoggedOnUser))
				{
					continue;
				}

                // Skips an attribute whose name already appears as a segment of the prefix, which
                // stops recursion from looping through models that refer back to each other; for
                // example, with prefix "Client.Case" an attribute named "Case" is skipped.
                if (prefix.EndsWith(string.Format(".{0}", ddAttribute.Name), StringComparison.CurrentCultureIgnoreCase) || prefix.IndexOf(string.Format(".{0}.", ddAttribute.Name)) != -1)
                {
                    continue;
                }

                // With prefix "Client" and attribute "Name" the key is "Client.Name"; with an
                // empty prefix it is just "Name".
                string key = (!string.IsNullOrEmpty(prefix)) ? string.Format("{0}.{1}", prefix, ddAttribute.Name) : ddAttribute.Name;
                // A one-to-many or one-to-one attribute recurses into its target model under the
                // extended prefix and is then also added itself, so "Contacts" and
                // "Contacts.Phone" both appear; other attributes that name a model are skipped.
                if (ddAttribute.Attributes.GetBoolean(OneToManyConstants.ONE_TO_MANY) || ddAttribute.Attributes.GetBoolean(OneToManyConstants.ONE_TO_ONE))
                {
                    if (ddAttribute.UiControl != null && ddAttribute.UiControl.Attributes.Contains(OneToManyConstants.MODEL))
                    {
                        IDataDrivenModel subModel = DDMdlCache.Instance.GetModel((string)ddAttribute.UiControl.Attributes[OneToManyConstants.MODEL]);
                        if (subModel != null)
                        {
                            string subModelPrefix = (string.IsNullOrEmpty(prefix)) ? ddAttribute.Name : string.Format("{0}.{1}", prefix, ddAttribute.Name);
                            CollectAttributeModels(ref attributeModels, subModel.AttributeModels, subModelPrefix);
                        }
                    }
                }
                else if (ddAttribute.UiControl != null && ddAttribute.UiControl.Attributes != null && ddAttribute.UiControl.Attributes.ContainsKey(OneToManyConstants.MODEL))
                {
                    continue;
                }

                attributeModels[key] = ddAttribute;
			}
		}

		private void DoEditCriteria( CriteriaListViewItem criteriaItem )
		{
	        // The dialog opens prefilled with the selected criterion; on OK the returned criterion
	        // replaces it, which also refreshes the row's text.
	        var form = new ReportBuilderCriteriaForm
	        {
	            AttributeModels = this.attributeModels,
	            Models = this.models,
	            Criteria = criteriaItem.Criteria,
	            StartPosition = FormStartPosition.CenterScreen
	        };

	        if (form.ShowDialog() == DialogResult.Cancel)
	        {
	            return;
	        }
		
			criteriaItem.Criteria = form.Criteria;

			OnDirty(this, EventArgs.Empty);
		}

		/// <summary>
		/// Determines if any of the formulae introduce a cyclic dependency
		/// </summary>
		private bool CheckFormulas(ref List<string> errors)
		{
			// Formula columns are those with a formula but no attribute; with none there is
			// nothing to check.
			List<IReportColumn> columns = this.reportColumnIndexListView.Columns;
			List<IReportColumn> calcs = new List<IReportColumn>();
			foreach( IReportColumn column in columns )
			{
				if( string.IsNullOrEmpty(column.Attribute) && !string.IsNullOrEmpty(column.Formula) )
				{
					calcs.Add( column );
				}
			}

			if( calcs.Count == 0 )
			{
				return true;
			}
			
			StringBuilder chars = new StringBuilder();
			for( int i = 0; i < SpecialTagConstants.QUOTATIONS.Length; i ++ )
			{
				chars.Append( SpecialTagConstants.QUOTATIONS[i] );
			}

			// Builds a character class from every quotation character in
			// SpecialTagConstants.QUOTATIONS, so a reference is a quoted run of letters, digits,
			// spaces, underscores, dots and colons; the opening and closing characters may be any
			// two from that set.
			string regexString = string.Format("[{0}][a-z0-9 _\\.:]+[{0}]", chars.ToString());
			Regex regex = new Regex( regexString, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout );

			List<CalculationChain.Formula> formulae = new List<CalculationChain.Formula>();
			foreach( IReportColumn calc in calcs )
			{
				// Each formula is named by its column title, and its dependencies are the quoted
				// names with the surrounding characters stripped.
				CalculationChain.Formula formula = new CalculationChain.Formula(calc.Title);

				MatchCollection matches = regex.Matches(calc.Formula);
				foreach( Match match in matches )
				{
					formula.Dependencies.Add(match.Value.Substring(1,match.Value.Length-2));
				}

				formulae.Add( formula );
			}

			List<string> calulations = null;
			try
			{
				// Order throws CircularDependencyException when formulas depend on each other in a
				// loop, for example Total quoting Sub while Sub quotes Total; its message becomes
				// a save error.
				CalculationChain chain = new CalculationChain();
				calulations = chain.Order( formulae );
				return true;
			}
			catch( CalculationChain.CircularDependencyException ex )
			{
				errors.Add( ex.Message );
				return false;
			}
		}
		#endregion
		
		#region WINDOWS FORM DESIGNER
		/// <summary>
		/// Wraps a model so it can sit in a ListViewItem's Tag; ToString gives the model name.
		/// </summary>
		private class ModelItem
		{
			public IDataDrivenModel Model
			{
				get { return model; }
				set { model = value; }
			}
			private IDataDrivenModel model = null;
			public ModelItem( IDataDrivenModel model )
			{
				this.Model = model;
			}

			public override string ToString()
			{
				return Model.ModelName;
			}
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
            // Disposes the designer component container before the base form cleanup.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

			base.Dispose( disposing );
		}
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			CMS.Ui.Forms.CustomItemSorter customItemSorter1 = new CMS.Ui.Forms.CustomItemSorter();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportBuilderForm));
			this.southPanel = new System.Windows.Forms.Panel();
			this.acceptButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.fillPanel = new System.Windows.Forms.Panel();
			this.reportTabControl = new DevExpress.XtraTab.XtraTabControl();
			this.detailTabPage = new DevExpress.XtraTab.XtraTabPage();
			this.userRolesGroupBox = new System.Windows.Forms.GroupBox();
			this.userRoleListView = new System.Windows.Forms.ListView();
			this.northPanel = new System.Windows.Forms.Panel();
			this.modelListView = new System.Windows.Forms.ListView();
			this.descriptionTextBox = new System.Windows.Forms.TextBox();
			this.categoryTextBox = new System.Windows.Forms.TextBox();
			this.nameTextBox = new System.Windows.Forms.TextBox();
			this.descriptionLabel = new System.Windows.Forms.Label();
			this.categoryLabel = new System.Windows.Forms.Label();
			this.nameLabel = new System.Windows.Forms.Label();
			this.modelLabel = new System.Windows.Forms.Label();
			this.criteriaTabPage = new DevExpress.XtraTab.XtraTabPage();
			this.criteriaGroupBox = new System.Windows.Forms.GroupBox();
			this.criteriaListView = new CMS.Ui.Forms.DragAndDropRowReorderListView();
			this.attributeHeader = new System.Windows.Forms.ColumnHeader();
			this.titleHeader = new System.Windows.Forms.ColumnHeader();
			this.comparisonHeader = new System.Windows.Forms.ColumnHeader();
			this.operatorHeader = new System.Windows.Forms.ColumnHeader();
			this.defaultValueHeader = new System.Windows.Forms.ColumnHeader();
			this.addCriteriaButton = new System.Windows.Forms.Button();
			this.columnTabPage = new DevExpress.XtraTab.XtraTabPage();
			this.reportColumnIndexListView = new CMS.Ui.Reports.Forms.ReportColumnIndexListView();
			this.splitter3 = new System.Windows.Forms.Splitter();
			this.modelAttributesTreeView = new CMS.Ui.Reports.Forms.ModelAttributesTreeView();
			this.chartTabPage = new DevExpress.XtraTab.XtraTabPage();
			this.southPanel.SuspendLayout();
			this.fillPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.reportTabControl)).BeginInit();
            this.reportTabControl.SuspendLayout();
			this.detailTabPage.SuspendLayout();
			this.userRolesGroupBox.SuspendLayout();
			this.northPanel.SuspendLayout();
			this.criteriaTabPage.SuspendLayout();
			this.criteriaGroupBox.SuspendLayout();
			this.columnTabPage.SuspendLayout();
			this.SuspendLayout();
			// 
			// southPanel
			// 
			this.southPanel.Controls.Add(this.acceptButton);
			this.southPanel.Controls.Add(this.cancelButton);
			this.southPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.southPanel.Location = new System.Drawing.Point(0, 389);
			this.southPanel.Name = "southPanel";
			this.southPanel.Size = new System.Drawing.Size(755, 43);
			this.southPanel.TabIndex = 0;
			// 
			// acceptButton
			// 
			this.acceptButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.acceptButton.Location = new System.Drawing.Point(587, 3);
			this.acceptButton.Name = "acceptButton";
			this.acceptButton.Size = new System.Drawing.Size(75, 23);
			this.acceptButton.TabIndex = 0;
			this.acceptButton.Text = "Save";
			this.acceptButton.UseVisualStyleBackColor = true;
			this.acceptButton.Click += new System.EventHandler(this.OnSaveClicked);
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.cancelButton.Location = new System.Drawing.Point(668, 3);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 1;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.UseVisualStyleBackColor = true;
			this.cancelButton.Click += new System.EventHandler(this.OnCancelledClicked);
			// 
			// fillPanel
			// 
			this.fillPanel.Controls.Add(this.reportTabControl);
			this.fillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fillPanel.Location = new System.Drawing.Point(0, 0);
			this.fillPanel.Name = "fillPanel";
			this.fillPanel.Size = new System.Drawing.Size(755, 389);
			this.fillPanel.TabIndex = 3;
			// 
			// reportTabControl
			// 
			this.reportTabControl.Appearance.BackColor = System.Drawing.SystemColors.Control;
			this.reportTabControl.Appearance.BackColor2 = System.Drawing.SystemColors.Control;
			this.reportTabControl.Appearance.Options.UseBackColor = true;
			this.reportTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.reportTabControl.HeaderLocation = DevExpress.XtraTab.TabHeaderLocation.Top;
			this.reportTabControl.HeaderOrientation = DevExpress.XtraTab.TabOrientation.Horizontal;
			this.reportTabControl.Location = new System.Drawing.Point(0, 0);
			this.reportTabControl.LookAndFeel.SkinName = CMS.Ui.Forms.LookAndFeel.SkinName;
			this.reportTabControl.LookAndFeel.UseDefaultLookAndFeel = CMS.Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
			this.reportTabControl.LookAndFeel.UseWindowsXPTheme = CMS.Ui.Forms.LookAndFeel.UseWindowsXPTheme;
			this.reportTabControl.Name = "reportTabControl";
			this.reportTabControl.SelectedTabPage = this.detailTabPage;
			this.reportTabControl.Size = new System.Drawing.Size(755, 389);
			this.reportTabControl.TabIndex = 0;
			this.reportTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.detailTabPage,
            this.criteriaTabPage,
            this.columnTabPage,
            this.chartTabPage});
			// 
			// detailTabPage
			// 
			this.detailTabPage.Controls.Add(this.userRolesGroupBox);
			this.detailTabPage.Controls.Add(this.northPanel);
			this.detailTabPage.Enabled = true;
			this.detailTabPage.Name = "detailTabPage";
			this.detailTabPage.Size = new System.Drawing.Size(689, 380);
			this.detailTabPage.Text = "Properties";
			// 
			// userRolesGroupBox
			// 
			this.userRolesGroupBox.Controls.Add(this.userRoleListView);
			this.userRolesGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.userRolesGroupBox.Location = new System.Drawing.Point(0, 178);
			this.userRolesGroupBox.Name = "userRolesGroupBox";
			this.userRolesGroupBox.Size = new System.Drawing.Size(689, 202);
			this.userRolesGroupBox.TabIndex = 2;
			this.userRolesGroupBox.TabStop = false;
			this.userRolesGroupBox.Text = "Security Access";
			// 
			// userRoleListView
			// 
			this.userRoleListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.userRoleListView.CheckBoxes = true;
			this.userRoleListView.Location = new System.Drawing.Point(6, 19);
			this.userRoleListView.Name = "userRoleListView";
			this.userRoleListView.Size = new System.Drawing.Size(677, 177);
			this.userRoleListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.userRoleListView.TabIndex = 0;
			this.userRoleListView.UseCompatibleStateImageBehavior = false;
			this.userRoleListView.View = System.Windows.Forms.View.List;
			// 
			// northPanel
			// 
			this.northPanel.Controls.Add(this.modelListView);
			this.northPanel.Controls.Add(this.descriptionTextBox);
			this.northPanel.Controls.Add(this.categoryTextBox);
			this.northPanel.Controls.Add(this.nameTextBox);
			this.northPanel.Controls.Add(this.descriptionLabel);
			this.northPanel.Controls.Add(this.categoryLabel);
			this.northPanel.Controls.Add(this.nameLabel);
			this.northPanel.Controls.Add(this.modelLabel);
			this.northPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.northPanel.Location = new System.Drawing.Point(0, 0);
			this.northPanel.Name = "northPanel";
			this.northPanel.Size = new System.Drawing.Size(689, 178);
			this.northPanel.TabIndex = 0;
			// 
			// modelListView
			// 
			this.modelListView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.modelListView.CheckBoxes = true;
			this.modelListView.Location = new System.Drawing.Point(310, 8);
			this.modelListView.Name = "modelListView";
			this.modelListView.Size = new System.Drawing.Size(373, 164);
			this.modelListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.modelListView.TabIndex = 2;
			this.modelListView.UseCompatibleStateImageBehavior = false;
			this.modelListView.View = System.Windows.Forms.View.List;
			// 
			// descriptionTextBox
			// 
			this.descriptionTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.descriptionTextBox.Location = new System.Drawing.Point(68, 62);
			this.descriptionTextBox.MaxLength = 500;
			this.descriptionTextBox.Multiline = true;
			this.descriptionTextBox.Name = "descriptionTextBox";
			this.descriptionTextBox.Size = new System.Drawing.Size(236, 110);
			this.descriptionTextBox.TabIndex = 3;
			// 
			// categoryTextBox
			// 
			this.categoryTextBox.Location = new System.Drawing.Point(68, 36);
			this.categoryTextBox.MaxLength = 75;
			this.categoryTextBox.Name = "categoryTextBox";
			this.categoryTextBox.Size = new System.Drawing.Size(161, 20);
			this.categoryTextBox.TabIndex = 1;
			// 
			// nameTextBox
			// 
			this.nameTextBox.Location = new System.Drawing.Point(68, 8);
			this.nameTextBox.MaxLength = 75;
			this.nameTextBox.Name = "nameTextBox";
			this.nameTextBox.Size = new System.Drawing.Size(161, 20);
			this.nameTextBox.TabIndex = 0;
			// 
			// descriptionLabel
			// 
			this.descriptionLabel.Location = new System.Drawing.Point(3, 62);
			this.descriptionLabel.Name = "descriptionLabel";
			this.descriptionLabel.Size = new System.Drawing.Size(69, 23);
			this.descriptionLabel.TabIndex = 7;
			this.descriptionLabel.Text = "Description:";
			this.descriptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// categoryLabel
			// 
			this.categoryLabel.Location = new System.Drawing.Point(5, 32);
			this.categoryLabel.Name = "categoryLabel";
			this.categoryLabel.Size = new System.Drawing.Size(57, 23);
			this.categoryLabel.TabIndex = 6;
			this.categoryLabel.Text = "Category:";
			this.categoryLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// nameLabel
			// 
			this.nameLabel.Location = new System.Drawing.Point(5, 6);
			this.nameLabel.Name = "nameLabel";
			this.nameLabel.Size = new System.Drawing.Size(57, 23);
			this.nameLabel.TabIndex = 5;
			this.nameLabel.Text = "Name:";
			this.nameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// modelLabel
			// 
			this.modelLabel.Location = new System.Drawing.Point(244, 6);
			this.modelLabel.Name = "modelLabel";
			this.modelLabel.Size = new System.Drawing.Size(60, 23);
			this.modelLabel.TabIndex = 3;
			this.modelLabel.Text = "Report On:";
			this.modelLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// criteriaTabPage
			// 
			this.criteriaTabPage.Controls.Add(this.criteriaGroupBox);
			this.criteriaTabPage.Enabled = true;
			this.criteriaTabPage.Name = "criteriaTabPage";
			this.criteriaTabPage.Size = new System.Drawing.Size(689, 380);
			this.criteriaTabPage.Text = "Filter";
			// 
			// criteriaGroupBox
			// 
			this.criteriaGroupBox.Controls.Add(this.criteriaListView);
			this.criteriaGroupBox.Controls.Add(this.addCriteriaButton);
			this.criteriaGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.criteriaGroupBox.Location = new System.Drawing.Point(0, 0);
			this.criteriaGroupBox.Name = "criteriaGroupBox";
			this.criteriaGroupBox.Size = new System.Drawing.Size(689, 380);
			this.criteriaGroupBox.TabIndex = 1;
			this.criteriaGroupBox.TabStop = false;
			this.criteriaGroupBox.Text = "Filters";
			// 
			// criteriaListView
			// 
			this.criteriaListView.AllowDrop = true;
			this.criteriaListView.AllowRowReorder = true;
			this.criteriaListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.criteriaListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.attributeHeader,
            this.titleHeader,
            this.comparisonHeader,
            this.operatorHeader,
            this.defaultValueHeader});
			customItemSorter1.Column = 0;
			customItemSorter1.Order = System.Windows.Forms.SortOrder.None;
			this.criteriaListView.CustomListItemComparer = customItemSorter1;
			this.criteriaListView.FullRowSelect = true;
			this.criteriaListView.GridLines = true;
			this.criteriaListView.HideSelection = false;
			this.criteriaListView.Location = new System.Drawing.Point(12, 19);
			this.criteriaListView.MenuCommandsDisplayed = false;
			this.criteriaListView.MultiSelect = false;
			this.criteriaListView.Name = "criteriaListView";
			this.criteriaListView.PaintSortedColumnBackground = false;
			this.criteriaListView.Preferences = null;
			this.criteriaListView.Size = new System.Drawing.Size(622, 355);
			this.criteriaListView.Sorting = System.Windows.Forms.SortOrder.Descending;
			this.criteriaListView.SortingEnabled = true;
			this.criteriaListView.SortOrder = System.Windows.Forms.SortOrder.None;
			this.criteriaListView.TabIndex = 0;
			this.criteriaListView.UseColumnMenuCommands = false;
			this.criteriaListView.UseCompatibleStateImageBehavior = false;
			this.criteriaListView.View = System.Windows.Forms.View.Details;
			this.criteriaListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnCriteriaKeyDown);
			// 
			// attributeHeader
			// 
			this.attributeHeader.Text = "Attribute";
			this.attributeHeader.Width = 124;
			// 
			// titleHeader
			// 
			this.titleHeader.Text = "Title";
			this.titleHeader.Width = 75;
			// 
			// comparisonHeader
			// 
			this.comparisonHeader.Text = "Comparison";
			this.comparisonHeader.Width = 70;
			// 
			// operatorHeader
			// 
			this.operatorHeader.Text = "Operator";
			// 
			// defaultValueHeader
			// 
			this.defaultValueHeader.Text = "Default";
			// 
			// addCriteriaButton
			// 
			this.addCriteriaButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.addCriteriaButton.Location = new System.Drawing.Point(639, 19);
			this.addCriteriaButton.Name = "addCriteriaButton";
			this.addCriteriaButton.Size = new System.Drawing.Size(43, 23);
			this.addCriteriaButton.TabIndex = 1;
			this.addCriteriaButton.Text = "Add";
			this.addCriteriaButton.UseVisualStyleBackColor = true;
			this.addCriteriaButton.Click += new System.EventHandler(this.OnAddCriteria);
			// 
			// columnTabPage
			// 
			this.columnTabPage.Controls.Add(this.reportColumnIndexListView);
			this.columnTabPage.Controls.Add(this.splitter3);
			this.columnTabPage.Controls.Add(this.modelAttributesTreeView);
			this.columnTabPage.Enabled = true;
			this.columnTabPage.Name = "columnTabPage";
			this.columnTabPage.Size = new System.Drawing.Size(689, 380);
			this.columnTabPage.Text = "Columns";
			// 
			// reportColumnIndexListView
			// 
			this.reportColumnIndexListView.AttributeModels = null;
			this.reportColumnIndexListView.CheckBoxes = false;
			this.reportColumnIndexListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.reportColumnIndexListView.Location = new System.Drawing.Point(0, 0);
			this.reportColumnIndexListView.Name = "reportColumnIndexListView";
			this.reportColumnIndexListView.ReadOnly = false;
			this.reportColumnIndexListView.Size = new System.Drawing.Size(496, 380);
			this.reportColumnIndexListView.TabIndex = 0;
			// 
			// splitter3
			// 
			this.splitter3.Dock = System.Windows.Forms.DockStyle.Right;
			this.splitter3.Location = new System.Drawing.Point(496, 0);
			this.splitter3.Name = "splitter3";
			this.splitter3.Size = new System.Drawing.Size(3, 380);
			this.splitter3.TabIndex = 1;
			this.splitter3.TabStop = false;
			// 
			// modelAttributesTreeView
			// 
			this.modelAttributesTreeView.Dock = System.Windows.Forms.DockStyle.Right;
			this.modelAttributesTreeView.Location = new System.Drawing.Point(499, 0);
			this.modelAttributesTreeView.Name = "modelAttributesTreeView";
			this.modelAttributesTreeView.Selected = null;
			this.modelAttributesTreeView.Size = new System.Drawing.Size(190, 380);
			this.modelAttributesTreeView.TabIndex = 1;
			// 
			// chartTabPage
			// 
			this.chartTabPage.Enabled = true;
			this.chartTabPage.Name = "chartTabPage";
			this.chartTabPage.Size = new System.Drawing.Size(689, 380);
			this.chartTabPage.Text = "Charts";
			// 
			// ReportBuilderFormDepreciated
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(755, 432);
			this.Controls.Add(this.fillPanel);
			this.Controls.Add(this.southPanel);
			this.Name = "ReportBuilderFormDepreciated";
			this.Text = "{0} - Report Builder";
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.southPanel.ResumeLayout(false);
			this.fillPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.reportTabControl)).EndInit();
			this.reportTabControl.ResumeLayout(false);
			this.detailTabPage.ResumeLayout(false);
			this.userRolesGroupBox.ResumeLayout(false);
			this.northPanel.ResumeLayout(false);
			this.northPanel.PerformLayout();
			this.criteriaTabPage.ResumeLayout(false);
			this.criteriaGroupBox.ResumeLayout(false);
			this.columnTabPage.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion OF WINDOWS FORM DESIGNER

        #region CRITERIA LISTVIEW ITEM HELPER CLASS
        /// <summary>
        /// A criteria row whose Tag holds the criterion; its five cells follow the attribute,
        /// title, comparison, operator and default headers.
        /// </summary>
        private class CriteriaListViewItem : ListViewItem
        {
            public IReportCriteria Criteria
            {
                get { return this.Tag as IReportCriteria; }
                set
                {
                    // Assigning a criterion also rewrites all five cells, so editing only needs to
                    // set this property; the Default cell shows "Yes" whenever a default value is
                    // present.
                    this.Tag = value;

                    this.SubItems[0].Text = value.Attribute;
                    this.SubItems[1].Text = value.Title;
                    this.SubItems[2].Text = ReportsUtil.Instance.ToString(value.Comparison);
                    this.SubItems[3].Text = ReportsUtil.Instance.ToString(value.Operator);
                    this.SubItems[4].Text = ( value.DefaultValue == null ) ? "No" : "Yes";    
                }
            }
            public CriteriaListViewItem( IReportCriteria criteria )
            {
                // A new ListViewItem starts with one sub-item, so four more are added to make
                // cells 0 to 4 exist before the Criteria setter writes them.
                this.SubItems.Add( string.Empty );
                this.SubItems.Add( string.Empty );
                this.SubItems.Add( string.Empty );
                this.SubItems.Add( string.Empty );

                this.Criteria = criteria;
            }

            /// <summary>
            /// The clone gets a fresh row but shares the same criterion object.
            /// </summary>
            public override object Clone()
            {
                return new CriteriaListViewItem( this.Criteria );
            }
        }
        #endregion of CRITERIA LISTVIEW ITEM HELPER CLASS
	}
}
