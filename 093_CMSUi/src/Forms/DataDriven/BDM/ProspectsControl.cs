/*
 * Searches prospects, lists the hits page by page in a grid, and sums them in three dashboard
 * charts. A search goes from OnSearchClicked to PageLoad, which runs an entity search and turns
 * the hits into infos held in prospectsList. It then filters probability and expected revenue in
 * memory, redraws the charts from the whole list and loads the first page into the grid. Later
 * pages are sliced from that same list by OnPageChanged, with pageRangeIndex marking where the
 * next slice starts. An EventSink registered for Prospect notifications applies updates to the
 * grid on its own thread and redraws the charts, and Dispose unregisters it by its cookie.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CMS.Config;
using CMS.Business;
using CMS.Business.Domain;
using CMS.Business.Notification;
using CMS.Ui;
using CMS.Ui.SnapIn;
using CMS.Business.Search;
using CMS.Business.DataDriven;
using CMS.Ui.DataDriven;
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.DataDriven.MenuCommands;
using CMS.Business.Exceptions;
using CMS.Ui.MenuCommands;
using CMS.Ui.Preference;
using CMS.Ui.Util;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraCharts;
using CMS.Ui.Forms.Search;
using CMS.Ui.Notification;
using CMS.Business.Util;
using CMS.Ui.Forms.DataDriven;
using CMS.Business.Security.Shared;
using CMS.Ui.Forms.Entity;

namespace CMS.Ui.Forms.DataDriven.BDM
{
	public class ProspectsControl : UserControl
	{

		#region Nested Classes

		/// <summary>
		/// Grid whose right-click menu is rebuilt from the current selection each time it opens.
		/// </summary>
		class ProspectDataDrivenGridView : DataDrivenGridView
		{
			public ProspectDataDrivenGridView() : base()
			{
				RightClickOptions = new ContextMenu();
				enableEmptyRowMenus = false;

				View.CustomDrawCell += OnCustomDrawCell;
			}

			/// <summary>
			/// The is-check also rejects null, because a null boxed value never matches a type
			/// pattern, so reading .Value cannot throw here.
			/// </summary>
			private void OnCustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
			{
				// suppress date values if it too early
				if(e.CellValue is DateTime? && ((DateTime?)e.CellValue).Value.Year == 1900) e.DisplayText = "";
			}

			/// <summary>
			/// The menu is rebuilt before every popup so its commands act on the rows selected at
			/// that moment.
			/// </summary>
			protected override void BeforeMenuPopup()
			{
				base.BeforeMenuPopup();

				SetMenuCommands();
			}

			/// <summary>
			/// Also called once from CustomInitializeComponent, when nothing is selected, so the
			/// first menu holds only New and, if permitted, Reports. With a selection the order is
			/// Open, Delete, New, then Convert to matter and Set stage, then Print, each group
			/// split by separators.
			/// </summary>
			public void SetMenuCommands()
			{
				// Create a list of dd info descriptors so we don't have to get the info each time we do the menus
				if(RightClickOptions == null) RightClickOptions = new ContextMenu();
				// Clearing first keeps repeated popups from piling up duplicate items.
				RightClickOptions.MenuItems.Clear();
				List<IDDInfoDescriptor> infoDescriptors = new List<IDDInfoDescriptor>();
				foreach(IDataDrivenInfo item in SelectedDataDrivenInfos)
					infoDescriptors.Add(new DataDrivenInfoDescriptor(item, false));

				#region single item context menu
				if(infoDescriptors.Count > 0)
				{
					// open
					RightClickOptions.MenuItems.Add(new WrapperMenuCommand(new OpenMenuCommand(infoDescriptors)));
					// delete
					RightClickOptions.MenuItems.Add(new WrapperMenuCommand(new DeleteMenuCommand(infoDescriptors)));
					// new
					RightClickOptions.MenuItems.Add(new WrapperMenuCommand(new NewMenuCommand()));
					// sep
					RightClickOptions.MenuItems.Add(new WrapperMenuCommand(new SeparatorMenuCommand()));
					// convert to matter
					RightClickOptions.MenuItems.Add(new WrapperMenuCommand(new ConvertToMatterMenuCommand(infoDescriptors)));
					// set stage
					RightClickOptions.MenuItems.Add(new WrapperMenuCommand(new SetStageMenuCommand(infoDescriptors)));
					// sep
					RightClickOptions.MenuItems.Add(new WrapperMenuCommand(new SeparatorMenuCommand()));
					// print
					RightClickOptions.MenuItems.Add(new WrapperMenuCommand(new PrintMenuCommand(this)));
					// sep
					RightClickOptions.MenuItems.Add(new WrapperMenuCommand(new SeparatorMenuCommand()));
				}
				else
				{
					// new
					RightClickOptions.MenuItems.Add(new WrapperMenuCommand(new NewMenuCommand()));
				}
				#endregion

				// reports command

				if(RoleController.Instance.HasPermission("Reports", new string[] { "READ" }, Authentication.Instance.LoggedOnUser.ID))
				{
					// Added whether or not rows are selected, but only when the logged-on user has
					// READ on Reports.
					RightClickOptions.MenuItems.Add(new WrapperMenuCommand(new ReportMenuCommand()));
				}

				#region snapin menu extensions
				// Snap-in commands are requested for a single descriptor, so they appear only when
				// exactly one row is selected.
				if(infoDescriptors.Count == 1)
				{
					foreach(CMSMenuCommand command in SnapInManager.Instance.GetSnapInMenuCommands(infoDescriptors[0]))
					{
						RightClickOptions.MenuItems.Add(new WrapperMenuCommand(command));
					}
				}
				#endregion                
			}
		}

		/// <summary>
		/// Receives Prospect notifications and applies each one to the grid, then recomputes the
		/// charts from the rows the grid holds.
		/// </summary>
		class EventSink : UiEventSink
		{
			private DataDrivenGridView view = null;
			private ProspectsControl parent = null;

			public EventSink(ProspectsControl parent, DataDrivenGridView view, SynchronizationContext context) : base(context)
			{
				this.view = view;
				this.parent = parent;
			}

			public override void OnUiEvent(ObjectEventArgs e)
			{
				// Control.Invoke runs the handler synchronously on the thread that owns the grid,
				// since notifications may arrive on another thread.
				view.Invoke(new ThreadSafeMethod(ThreadSafeOnEvent), e);
			}

			private void ThreadSafeOnEvent(ObjectEventArgs e)
			{
				List<IDataDrivenInfo> infos = view.DataDrivenInfos;

				// must be a prospect datadrivenInf
				int identifier = ((e.EventObject is IDataDrivenInfo) ? (e.EventObject as IDataDrivenInfo).ID : (e.EventObject is IDDInfoDescriptor ? (e.EventObject as IDDInfoDescriptor).ID : -1));
				// Only an info or a descriptor carries an ID; any other event object gives -1 and
				// the event is dropped.
				if(identifier == -1)
				{
					return;
				}

				// if its a local event with a client machine name then just refresh
				if(e is LocalObjectEventArgs && e.EventObject is IDataDrivenInfo && e.EventType == NotificationType.UPDATE)
				{
					// A local update is added to the grid even if that prospect was not shown.
					// Charts here are redrawn from the grid's rows only, not from the whole search
					// result used by PageLoad.
					view.AddDataDrivenInfos(new List<IDataDrivenInfo>() { e.EventObject as IDataDrivenInfo });
					parent.RefreshGraphData(view.DataDrivenInfos);
					return;
				}

				// else only refresh if the altered info is already in the view
				bool matchedId = false;
				foreach(IDataDrivenInfo info in infos)
				{
					if(info.ID == identifier)
					{
						matchedId = true;
						break;
					}
				}
				// Remote updates and other event types only touch prospects already loaded into
				// the grid.
				if(matchedId == false) return;

				// use the saved info or load it by its descriptor
				IDataDrivenInfo savedInfo = e.EventObject as IDataDrivenInfo;
				if(savedInfo == null)
				{
					// A descriptor-only event reloads the entity by model ID and ID; if nothing is
					// found, the grid is left unchanged.
					savedInfo = EntityUtil.Instance.Session.FindByPrimaryKey((e.EventObject as IDDInfoDescriptor).ModelId, (e.EventObject as IDDInfoDescriptor).ID);
					if(savedInfo == null)
					{
						return;
					}
				}

				view.UpdateDataDrivenInfos(new List<IDataDrivenInfo>() { savedInfo });
				parent.RefreshGraphData(view.DataDrivenInfos);
			}

			protected delegate void ThreadSafeMethod(ObjectEventArgs e);
		}
		#endregion

		private CMSPreferencePanel graphPanels;
		private Splitter splitterView;
		private IContainer components;
		private Splitter splitter;
		/// <summary>
		/// The three role names are read from configuration and used as fallbacks when an attribute
		/// is not found by its display name.
		/// </summary>
		private string expectedRevenueRole;
		private string probabilityRole;
		private string stageRole;

		private ProspectDataDrivenGridView view = null;
		private DataDrivenGridViewSearchControl searchControl = null;
		private PagingControl pagingControl = null;
		private CMSPreferencePanel searchPanel;
		private CMSPreferencePanel bottomPanel;
		private Splitter splitter1;
		private Panel viewPanel;
		private EventSink eventSink = null;
		/// <summary>
		/// -1 means no notification registration; Dispose unregisters only when it differs.
		/// </summary>
		private int cookie = -1;

		private ProspectChartControl stageChart = null;
		private ProspectChartControl probabilityChart = null;
		private ProspectChartControl revenueChart = null;
		private PreferenceGroupControl viewGroup = null;

		private const string SEARCH_TEXT_EXCEPTION = "The search text {0} is not formatted correctly. Please review your search text and try again.";
		private const string TOO_GENERAL_EXCEPTION = "The search term you entered was too general - please enter a more specific search.";

		private ISearchPagedResult result = null;
		/// <summary>
		/// Index in prospectsList of the first hit not yet added to the grid.
		/// </summary>
		private int pageRangeIndex = 0;
		/// <summary>
		/// Every hit of the last search after in-memory filtering; paging and the charts read from
		/// this list rather than searching again.
		/// </summary>
		private List<IDataDrivenInfo> prospectsList = new List<IDataDrivenInfo>();

		public ProspectsControl()
		{
			expectedRevenueRole = CMSConfigurationSettings.GetConfigString("cms.prospect.revenuerole","expectedrevenue");
			probabilityRole = CMSConfigurationSettings.GetConfigString("cms.prospect.probabilityrole", "probability");
			stageRole = CMSConfigurationSettings.GetConfigString("cms.prospect.stagerole", "stage");

			InitializeComponent();
			CustomInitializeComponent();
		}

		/// <summary>
		/// The Add order sets docking. WinForms docks the last-added control first, so graphPanels
		/// takes the right edge, the top and bottom panels take theirs, and viewPanel fills the
		/// rest.
		/// </summary>
		private void InitializeComponent()
		{
			this.graphPanels = new CMSPreferencePanel();
			this.splitterView = new System.Windows.Forms.Splitter();
			this.splitter = new System.Windows.Forms.Splitter();
			this.searchPanel = new CMSPreferencePanel();
			this.bottomPanel = new CMSPreferencePanel();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.viewPanel = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// graphPanels
			// 
			this.graphPanels.Dock = System.Windows.Forms.DockStyle.Right;
			this.graphPanels.Location = new System.Drawing.Point(671, 0);
			this.graphPanels.Name = "graphPanels";
			this.graphPanels.Preferences = null;
			this.graphPanels.Size = new System.Drawing.Size(200, 533);
			this.graphPanels.TabIndex = 2;
			// 
			// splitterView
			// 
			this.splitterView.Dock = System.Windows.Forms.DockStyle.Right;
			this.splitterView.Location = new System.Drawing.Point(668, 0);
			this.splitterView.Name = "splitterView";
			this.splitterView.Size = new System.Drawing.Size(3, 533);
			this.splitterView.TabIndex = 3;
			this.splitterView.TabStop = false;
			// 
			// splitter
			// 
			this.splitter.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter.Location = new System.Drawing.Point(0, 100);
			this.splitter.Name = "splitter";
			this.splitter.Size = new System.Drawing.Size(668, 3);
			this.splitter.TabIndex = 6;
			this.splitter.TabStop = false;
			// 
			// searchPanel
			// 
			this.searchPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.searchPanel.Location = new System.Drawing.Point(0, 0);
			this.searchPanel.Name = "searchPanel";
			this.searchPanel.Preferences = null;
			this.searchPanel.Size = new System.Drawing.Size(668, 100);
			this.searchPanel.TabIndex = 5;
			// 
			// bottomPanel
			// 
			this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.bottomPanel.Location = new System.Drawing.Point(0, 433);
			this.bottomPanel.Name = "bottomPanel";
			this.bottomPanel.Size = new System.Drawing.Size(668, 100);
			this.bottomPanel.TabIndex = 7;
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter1.Location = new System.Drawing.Point(0, 430);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(668, 3);
			this.splitter1.TabIndex = 8;
			this.splitter1.TabStop = false;
			// 
			// viewPanel
			// 
			this.viewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.viewPanel.Location = new System.Drawing.Point(0, 103);
			this.viewPanel.Name = "viewPanel";
			this.viewPanel.Size = new System.Drawing.Size(668, 327);
			this.viewPanel.TabIndex = 9;
			// 
			// ProspectsForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.ClientSize = new System.Drawing.Size(871, 533);
			this.Controls.Add(this.viewPanel);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.bottomPanel);
			this.Controls.Add(this.splitter);
			this.Controls.Add(this.searchPanel);
			this.Controls.Add(this.splitterView);
			this.Controls.Add(this.graphPanels);
			this.Name = "ProspectsForm";
			this.Text = "{0} - Prospects";
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Builds the search, grid, paging and chart areas, then registers for notifications and
		/// loads preferences. Inside the dashboard the last-added top charts dock first, so revenue
		/// sits on top, stage below it, and probability fills the remainder. Each top chart is one
		/// third of the panel's height. The paging control starts with first, last and previous
		/// disabled, so it only moves forward.
		/// </summary>
		private void CustomInitializeComponent()
		{
			// search panel

			PreferenceGroupControl gp = new PreferenceGroupControl();
			gp.Dock = DockStyle.Fill;
			gp.Text = "Search";

			searchPanel.Controls.Add(gp);

			searchControl = new DataDrivenGridViewSearchControl();
			searchControl.Model = DDMdlCache.Instance.GetModel("Prospect");
			searchControl.Dock = DockStyle.Fill;
			gp.Controls.Add(searchControl);
			searchControl.Search += OnSearchClicked;

			// prospects

			viewGroup = new PreferenceGroupControl();
			viewGroup.Dock = DockStyle.Fill;
			viewGroup.Text = "Prospects";
			viewPanel.Controls.Add(viewGroup);

			pagingControl = new PagingControl();
			pagingControl.Style = PagingControlStyle.Button;
			pagingControl.PageChange += OnPageLoad;
			pagingControl.FirstEnabled = pagingControl.LastEnabled = pagingControl.PrevEnabled = false;
			pagingControl.Dock = DockStyle.Bottom;
			viewPanel.Controls.Add(pagingControl);

			view = new ProspectDataDrivenGridView();
			view.Dock = DockStyle.Fill;
			view.RowDoubleClicked += OnSelectedProspectDoubleClicked;
			view.InitializeStandardColumns("Prospect");
			viewGroup.Controls.Add(view);

			// task panel
			bottomPanel.Visible = false;

			// graphs

			PreferenceGroupControl pg = new PreferenceGroupControl();
			pg.Dock = DockStyle.Fill;
			pg.Text = "Dashboard";

			graphPanels.Controls.Add(pg);

			probabilityChart = new ProspectChartControl();
			probabilityChart.Currency = true;
			probabilityChart.ChartType = ProspectChartType.Pie;
			probabilityChart.Dock = DockStyle.Fill;
			pg.Controls.Add(probabilityChart);

			Splitter s = new Splitter();
			s.Dock = DockStyle.Top;
			pg.Controls.Add(s);

			stageChart = new ProspectChartControl();
			stageChart.Dock = DockStyle.Top;
			stageChart.ChartType = ProspectChartType.Funnel;
			stageChart.Size = new Size(graphPanels.Width, graphPanels.Height / 3);
			pg.Controls.Add(stageChart);

			Splitter chartSplitter = new Splitter();
			chartSplitter.Dock = DockStyle.Top;
			pg.Controls.Add(chartSplitter);
		
			revenueChart = new ProspectChartControl();
			revenueChart.ChartType = ProspectChartType.Bar;
			revenueChart.Currency = true;
			revenueChart.Dock = DockStyle.Top;
			revenueChart.Size = new Size(graphPanels.Width, graphPanels.Height / 3);
			pg.Controls.Add(revenueChart);

			// events
			eventSink = new EventSink(this, view, System.Threading.SynchronizationContext.Current);
			cookie = BusinessAdapter.Instance.Notification.Register(eventSink, "Prospect", NotificationType.ALL);

			// form
			this.Text = string.Format(this.Text, DomainManager.Instance.Domain);
			searchPanel.LoadPreferences(string.Format("{0}search", this.Name));
			graphPanels.LoadPreferences(string.Format("{0}graph", this.Name));
			searchControl.LoadPreferences(string.Format("{0}parameter", this.Name));
			bottomPanel.LoadPreferences(String.Format("{0}taskpanel", this.Name));
			view.SetMenuCommands();
		}

		/// <summary>
		/// Uses the same keys as the load in CustomInitializeComponent, built from the control's
		/// Name; the control never calls this itself, so its owner must.
		/// </summary>
		public void SavePreferences()
		{
			searchPanel.SavePreferences(string.Format("{0}search", this.Name));
			graphPanels.SavePreferences(string.Format("{0}graph", this.Name));
			searchControl.SavePreferences(string.Format("{0}parameter", this.Name));
			bottomPanel.SavePreferences(String.Format("{0}taskpanel", this.Name));
		}

		/// <summary>
		/// Each chart reads its own attributes from the same list, so the order of the three calls
		/// does not matter.
		/// </summary>
		public void RefreshGraphData(List<IDataDrivenInfo> infos)
		{
			SetStageChart(infos);
			SetRevenueChart(infos);
			SetProbabilityChart(infos);
		}

		/// <summary>
		/// Only the first double-clicked info is opened; a failure is logged and the cursor is
		/// restored.
		/// </summary>
		private void OnSelectedProspectDoubleClicked(List<IDataDrivenInfo> infos)
		{
			if(infos == null || infos.Count == 0) return;

			try
			{
				Cursor.Current = Cursors.WaitCursor;
				DataDrivenUiUtil.OpenInfo(infos[0], string.Empty);
			}
			catch(Exception e)
			{
				CMSLogger.Logger.Error(e);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// A new search always starts at page 0; the page size is read from
		/// searchControl.ItemsPerPage inside PageLoad.
		/// </summary>
		private void OnSearchClicked(List<DDQueryParameter> parameters, int itemsPerPage)
		{
			PageLoad(parameters, 0);
		}

		/// <summary>
		/// Paging passes null parameters; PageLoad returns before touching them for any nonzero
		/// page.
		/// </summary>
		private void OnPageLoad(object sender, int page)
		{
			PageLoad(null, page);
		}

		/// <summary>
		/// Page 0 clears the grid and cache and runs a full search; any other page is served from
		/// prospectsList.
		/// </summary>
		private void PageLoad(List<DDQueryParameter> parameters, int page)
		{
			try
			{				
				if(page != 0)
				{
					OnPageChanged(page);
					return;
				}
				else if(page == 0)
				{
					view.Clear();
					prospectsList.Clear();
					pageRangeIndex = 0;
				}

				// Probability and expected revenue conditions are removed from the search and
				// applied afterwards by ApplyAfterSearchFilters; the remaining conditions go to
				// the search.
				var afterSearchFilter = parameters.Where(p => p.Column == "probability" || p.Column == "expectedrevenue").ToList();
				parameters = parameters.Where(p => p.Column != "probability" && p.Column != "expectedrevenue").ToList();

				EntitySearchControl entitySearch = new EntitySearchControl(false);

				string str = searchControl.SearchTextBox.Text;
				// All hits are gathered at once; later pages never query again.
				result = entitySearch.FindFirstLucene(str, KnownDataDrivenEntities.PROSPECT, new List<string>(), new List<string>(), parameters, Int32.MaxValue, null, null);

				List<ISearchResult> results = result.Results.ToList();
				foreach(SearchResult sr in results)
				{
					IDataDrivenInfo info = ConvertUtil.ToInfo(sr.InfoDes) as IDataDrivenInfo;
					prospectsList.Add(info);
				}

				// Filter the infos in memory because the search filters are not/able to be applied before search
				prospectsList = ApplyAfterSearchFilters(afterSearchFilter, prospectsList);

				Cursor.Current = Cursors.WaitCursor;
				
				viewGroup.Text = (prospectsList.Count == 0) ? "Prospects" : string.Format("Prospects ({0})", prospectsList.Count);

				// Charts use the full filtered list, not just the first page shown in the grid.
				RefreshGraphData(prospectsList);

				// Example with ItemsPerPage 25 and 60 hits: rows 0 to 24 are added, pageRangeIndex
				// becomes 25, and TotalPages is 60 / 25 = 2 plus 1 for the remainder of 10, giving
				// 3.
				if(prospectsList.Count <= searchControl.ItemsPerPage)
				{
					view.AddDataDrivenInfos(prospectsList);
				}
				else
				{
					view.AddDataDrivenInfos(prospectsList.GetRange(pageRangeIndex, searchControl.ItemsPerPage));

					pageRangeIndex = searchControl.ItemsPerPage; 
					pagingControl.Id = Guid.NewGuid();

					pagingControl.TotalRows = prospectsList.Count;
					pagingControl.PageSize = searchControl.ItemsPerPage;
					
					pagingControl.TotalPages = (prospectsList.Count / searchControl.ItemsPerPage) + ((prospectsList.Count % searchControl.ItemsPerPage == 0) ? 0 : 1);
				}
			}
			catch(SearchTextException ste)
			{
				CMSLogger.Logger.Error(ste);
				MessageBox.Show(string.Format(SEARCH_TEXT_EXCEPTION, searchControl.SearchTextBox.Text), DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			catch(CMSLuceneTooManyClausesException lucene)
			{
				CMSLogger.Logger.Error(lucene);
				MessageBox.Show(TOO_GENERAL_EXCEPTION, DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			catch(Exception e)
			{
				CMSLogger.Logger.Error(e);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		private void OnPageChanged(int page)
		{
			// Continuing 60 hits at 25 per page: with pageRangeIndex 25, 59 <= 50 fails, so rows
			// 25 to 49 are added and the index moves to 50. Next, 59 <= 75 holds, so the last 10
			// rows are added. The page argument only sets CurrentPage; the slice always follows
			// pageRangeIndex.
			if(prospectsList.Count - 1 <= (pageRangeIndex + searchControl.ItemsPerPage))
			{
				view.AddDataDrivenInfos(prospectsList.GetRange(pageRangeIndex, prospectsList.Count - pageRangeIndex));
			}
			else
			{
				view.AddDataDrivenInfos(prospectsList.GetRange(pageRangeIndex, searchControl.ItemsPerPage));

				pageRangeIndex += searchControl.ItemsPerPage;
				pagingControl.CurrentPage = page;
			}
		}
		#region Filters
		/// <summary>
		/// Each parameter narrows the list in turn, so all conditions must hold. Operators must
		/// match exactly, spaces included; an unmatched operator leaves the list as it is. Both
		/// sides go through Convert.ToDecimal, so " &gt;= " with value 50 keeps probabilities 50
		/// and 75. A conversion failure throws into PageLoad's general catch, which logs it and
		/// leaves the grid empty.
		/// </summary>
		private static List<IDataDrivenInfo> ApplyAfterSearchFilters(List<DDQueryParameter> afterSearchFilter, List<IDataDrivenInfo> prospectList)
		{
			foreach(DDQueryParameter parameter in afterSearchFilter)
			{
				switch(parameter.ComparisonOp)
				{
					case " = ":
						prospectList = prospectList.Where(p =>
						{
							// ToList evaluates at once within the iteration, so each lambda uses
							// that iteration's parameter.
							return Convert.ToDecimal(p.Attributes.Where(a => a.Model.SqlName == parameter.Column).FirstOrDefault().Value) == Convert.ToDecimal(parameter.Value);
						}).ToList();

						break;

					case " > ":
						prospectList = prospectList.Where(p =>
						{
							return Convert.ToDecimal(p.Attributes.Where(a => a.Model.SqlName == parameter.Column).FirstOrDefault().Value) > Convert.ToDecimal(parameter.Value);
						}).ToList();

						break;

					case " >= ":
						prospectList = prospectList.Where(p =>
						{
							return Convert.ToDecimal(p.Attributes.Where(a => a.Model.SqlName == parameter.Column).FirstOrDefault().Value) >= Convert.ToDecimal(parameter.Value);
						}).ToList();

						break;

					case " < ":
						prospectList = prospectList.Where(p =>
						{
							return Convert.ToDecimal(p.Attributes.Where(a => a.Model.SqlName == parameter.Column).FirstOrDefault().Value) < Convert.ToDecimal(parameter.Value);
						}).ToList();

						break;

					case " <= ":
						prospectList = prospectList.Where(p =>
						{
							return Convert.ToDecimal(p.Attributes.Where(a => a.Model.SqlName == parameter.Column).FirstOrDefault().Value) <= Convert.ToDecimal(parameter.Value);
						}).ToList();

						break;

					case " != ":
						prospectList = prospectList.Where(p =>
						{
							return Convert.ToDecimal(p.Attributes.Where(a => a.Model.SqlName == parameter.Column).FirstOrDefault().Value) != Convert.ToDecimal(parameter.Value);
						}).ToList();

						break;
				}
			}

			return prospectList;
		}
		#endregion Filters

		#region Prospect Graphs
		/// <summary>
		/// Counts the infos given: after a search, every prospect it found, whether or not its page
		/// is in the grid yet. The first info's attribute definition supplies the stage list.
		/// </summary>
		private void SetStageChart(List<IDataDrivenInfo> infos)
		{
			// An empty search clears the chart rather than leaving old counts on it.
			if(infos == null || infos.Count == 0)
			{
				stageChart.Clear();
				return;
			}

			// sort out stage attribute and bail out if we canf find an Stage attribute
			IDataDrivenAttribute attr = EntityUtil.GetAttribute("Stage", infos[0]);
			if(attr == null) attr = EntityUtil.GetAttributeByRole(stageRole, infos[0]);
			// If the first info has no stage attribute, the chart keeps whatever it showed before.
			if(attr == null) return;

			// create a dictionary to record number of each type and ini it with 0's
			Dictionary<string, int> data = new Dictionary<string, int>(StringComparer.InvariantCultureIgnoreCase);
			// The stage list comes from the ';'-separated elements setting, for example
			// "Lead;Won", seeding each stage with 0 so that empty stages still appear.
			foreach(string stage in attr.Model.UiControl.Attributes["elements"].ToString().Split(';'))
				data[stage] = 0;

			// go throuh the infos and start to aggregate up retrieved values
			// break out of the loop if we can't find the attribute we're looking for
			foreach(IDataDrivenInfo info in infos)
			{
				attr = EntityUtil.GetAttribute("Stage", info);
				if(attr == null || attr.Value == null)
				{
					attr = EntityUtil.GetAttributeByRole(stageRole, info);

					// The first info lacking a stage ends counting, so later infos are not
					// counted.
					if(attr == null || attr.Value == null) break;
				}

				// get the value
				string stage = attr.Value.ToString();
				// Case-insensitive keys merge "won" into "Won"; a stage missing from the seeded
				// list gets its own entry.
				if(!data.ContainsKey(stage)) data[stage] = 0;
				data[stage]++;
			}

			// copy into the series data
			Dictionary<string, int> seriesData = new Dictionary<string, int>();
			foreach(string key in data.Keys)
			{
				seriesData[key] = data[key];
			}

			stageChart.SetData("Stage", seriesData);
		}

		/// <summary>
		/// Sums estimated fees per stage over the infos given. An info whose fee is not a decimal
		/// stops the loop.
		/// </summary>
		private void SetRevenueChart(List<IDataDrivenInfo> infos)
		{
			if(infos == null || infos.Count == 0)
			{
				revenueChart.Clear();
				return;
			}


			// sort out stage attribute and bail out if we canf find an Stage attribute
			IDataDrivenAttribute attr = EntityUtil.GetAttribute("Stage", infos[0]);
			if(attr == null) attr = EntityUtil.GetAttributeByRole(stageRole, infos[0]);
			if(attr == null) return;

			// create a dictionary to record number of each type and ini it with 0's
			Dictionary<string, decimal> data = new Dictionary<string, decimal>(StringComparer.InvariantCultureIgnoreCase);
			foreach(string stage in attr.Model.UiControl.Attributes["elements"].ToString().Split(';'))
				data[stage] = 0;

			// go throuh the infos and start to aggregate up retrieved values
			// break out of the loop if we can't find the attribute we're looking for
			foreach(IDataDrivenInfo info in infos)
			{
				attr = EntityUtil.GetAttribute("Stage", info);
				if(attr == null || attr.Value == null)
				{
					attr = EntityUtil.GetAttributeByRole(stageRole, info);

					if(attr == null || attr.Value == null) break;
				}

				// get the value
				string stage = attr.Value.ToString();
				// The stage is added with 0 before fees are checked, so it appears even when
				// counting stops at this info.
				if(!data.ContainsKey(stage)) data[stage] = 0;

				attr = EntityUtil.GetAttribute("Estimated Fees", info);
				// The fee must be boxed as a decimal; any other type, such as an int, ends the
				// summing.
				if(attr == null || !(attr.Value is decimal))
				{
					attr = EntityUtil.GetAttributeByRole(expectedRevenueRole, info);

					if(attr == null || !(attr.Value is decimal)) break;
				}

				data[stage] += (decimal) attr.Value;
			}

			revenueChart.SetData("Estimated Fees by Stage", data);
		}

		/// <summary>
		/// Unlike stage, no categories are pre-seeded: only probabilities that occur in the infos
		/// get a slice.
		/// </summary>
		private void SetProbabilityChart(List<IDataDrivenInfo> infos)
		{
			if(infos == null || infos.Count == 0)
			{
				probabilityChart.Clear();
				return;
			}

			// sort out probability attribute and bail out if we canf find one
			IDataDrivenAttribute attr = EntityUtil.GetAttribute("Probability", infos[0]);
			// Unlike the stage charts, a null value on the first info also triggers the role
			// fallback here.
			if(attr == null || attr.Value == null) attr = EntityUtil.GetAttributeByRole(probabilityRole, infos[0]);
			if(attr == null) return;

			// create a dictionary to record the fees for each probability
			Dictionary<string, decimal> data = new Dictionary<string, decimal>(StringComparer.InvariantCultureIgnoreCase);

			// go throuh the infos and start to aggregate up retrieved values
			foreach(IDataDrivenInfo info in infos)
			{
				attr = EntityUtil.GetAttribute("Probability", info);
				if(attr == null || attr.Value == null)
				{
					attr = EntityUtil.GetAttributeByRole(probabilityRole, info);

					if(attr == null || attr.Value == null) break;
				}

				// get the value
				string stage = attr.Value.ToString();
				// Each distinct probability value becomes its own category, and the fees of
				// matching infos are summed into it.
				if(!data.ContainsKey(stage)) data[stage] = 0;

				attr = EntityUtil.GetAttribute("Estimated Fees", info);
				if(attr == null || !(attr.Value is decimal))
				{
					attr = EntityUtil.GetAttributeByRole(expectedRevenueRole, info);

					if(attr == null || !(attr.Value is decimal)) break;
				}

				data[stage] += (decimal) attr.Value;
			}

			// munge probablity values
			Dictionary<string, decimal> seriesData = new Dictionary<string, decimal>();
			foreach(string key in data.Keys)
			{
				// Keys become labels such as "50%" from a value of 50.
				seriesData[string.Format("{0}%", key)] = data[key];
			}

			probabilityChart.SetData("Estimated Fees by Probability", seriesData);
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			// Unregistering stops the sink from calling Invoke on a grid that has been disposed.
			if(cookie != -1)
			{
				BusinessAdapter.Instance.Notification.Unregister(cookie);
			}
		}
	}
}
