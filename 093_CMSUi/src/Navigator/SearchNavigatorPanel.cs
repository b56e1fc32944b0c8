/*
 * User control that runs a search through the search session and shows the results in a
 * SearchResultsPanel. Search builds a new SearchDetails from the caller's text, options and fields
 * plus configured limits, then queries the session. It either shows a no-match message or hands
 * over the result list; failures are logged and reported in a message box. The SearchTypes,
 * UserDefinedFields and SearchText properties read from the most recent SearchDetails.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using CMS.Business.Search;
using CMS.Business.Util;
using CMS.Config;

using CMS.Ui.Client;
using CMS.Ui.Util;


namespace CMS.Ui.Navigator
{
	public class SearchNavigatorPanel : UserControl
	{
		#region fields and properties

		/// <summary>
		/// Before any search, this reads the SearchDetails created in the constructor, which holds
		/// none of the caller's values yet.
		/// </summary>
		public List<SearchType> SearchTypes
		{
			get { return searchDetails.SearchOptions; }
		}

		public List<string> UserDefinedFields
		{
			get { return searchDetails.UserDefinedFields; }
		}

		public string SearchText
		{
			get { return searchDetails.SearchText; }
		}

		private System.Windows.Forms.Panel resultsPanel;
		private System.ComponentModel.IContainer components = null;

		private SearchResultsPanel viewer = null;
		internal SearchResultsPanel Viewer { get { return viewer; } }

		private ISearchDetails searchDetails = null;

		#endregion

		#region methods

		public SearchNavigatorPanel()
		{
			// InitializeComponent must run first, because CustomInitializeComponent adds the
			// viewer to resultsPanel, which exists only after it.
			InitializeComponent();

			searchDetails = new SearchDetails();
			CustomInitializeComponent();
		}

		private void CustomInitializeComponent()
		{
			viewer = new SearchResultsPanel();
			viewer.Dock = System.Windows.Forms.DockStyle.Fill;
			viewer.OrganiseSearchResults = CMSConfigurationSettings.GetConfigBoolean("cms.search.hierarchy", false);
			this.resultsPanel.Controls.Add(viewer);
		}

		public void Search(string searchCriteria, List<SearchType> searchOptions, List<string> uniqueFields)
		{
			try
			{
				System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

				// testing time to search only
				long start = DateTime.Now.Ticks;

				CMS.Business.Search.ISearchPagedResult pagedResult = null;
				try
				{
					// A new SearchDetails replaces the old one on every call, so the public
					// properties report this search even if it fails.
					searchDetails = new SearchDetails();
					searchDetails.UserId = Authentication.Instance.LoggedOnUser.ID;
					searchDetails.SearchOptions = searchOptions;
					searchDetails.SearchText = searchCriteria;
					searchDetails.UserDefinedFields = uniqueFields;
					// Total defaults to 100 and MaxResults to 1000 when these settings are not
					// given.
					searchDetails.Total = CMSConfigurationSettings.GetConfigInt("cms.search.list.total", 100);
					searchDetails.MaxResults = CMSConfigurationSettings.GetConfigInt("cms.search.list.max", 1000);

					pagedResult = SearchMgmtSessionSingleton.Session.Search(searchDetails, false);
				}
				catch (CMS.Business.Exceptions.SearchTextException)
				{
					MessageBox.Show("The search text '" + searchCriteria + "' is not formatted correctly. Please review your search text and try again.", CMS.Business.Domain.DomainManager.Instance.Domain + " - Search", MessageBoxButtons.OK, MessageBoxIcon.Information);
					// Returning here still runs the outer finally, so the wait cursor is reset.
					return;
				}
				catch (CMS.Business.Exceptions.CMSLuceneTooManyClausesException cex)
				{
					CMSLogger.Logger.Error(cex);
					MessageBox.Show("The search term you entered was too general - please enter a more specific search.", CMS.Business.Domain.DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}
				catch (Exception ex)
				{
					CMSLogger.Logger.Error(ex);
					MessageBox.Show("A problem was encountered while attempting to run the search. Please check for usage of special characters or try a different search.\n\nSpecial characters... + - && || ! ( ) { } [ ] ^ \" ~ * ? : \\", CMS.Business.Domain.DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}

				// Debug timings turn the tick difference into a TimeSpan, once for the query and
				// once for loading.
				CMSLogger.Logger.Debug(new TimeSpan(DateTime.Now.Ticks - start).ToString() + " to Search");

				// time to load only
				start = DateTime.Now.Ticks;

				// Up to five times Total results are loaded; with the default Total of 100, that
				// is 500.
				List<CMS.Business.Search.ISearchResult> results = CMS.Business.Search.SearchPagedResultUtil.GetResults(ref pagedResult, searchDetails.Total * 5, true);

				// Display message when no results are found
				if (results.Count == 0)
				{
					viewer.NoMatchesFound(searchCriteria);
				}
				else
				{
					viewer.SearchObjects = results;
				}

				CMSLogger.Logger.Debug(new TimeSpan(DateTime.Now.Ticks - start).ToString() + " to Load");
			}
			catch (Exception ex)
			{
				// This outer handler catches failures while loading or displaying results, since
				// errors from the query itself are handled inside.
				CMSLogger.Logger.Error(ex);
				MessageBox.Show("Your search text was not valid. Please check what you've entered before attempting to search again.", CMS.Business.Domain.DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			finally
			{
				System.Windows.Forms.Cursor.Current = Cursors.Default;
			}
		}

		public void ClearSearch()
		{
			// Clearing assigns an empty list and does not go through NoMatchesFound.
			viewer.SearchObjects = new List<CMS.Business.Search.ISearchResult>();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.resultsPanel = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// resultsPanel
			// 
			this.resultsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.resultsPanel.Location = new System.Drawing.Point(0, 36);
			this.resultsPanel.Name = "resultsPanel";
			this.resultsPanel.Size = new System.Drawing.Size(286, 477);
			this.resultsPanel.TabIndex = 1;
			// 
			// SearchNavigatorPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.resultsPanel);
			this.Name = "SearchNavigatorPanel";
			this.Size = new System.Drawing.Size(286, 513);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
