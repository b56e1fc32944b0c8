/*
 * Contract for a search bar that raises events for plain, advanced and cleared searches, exposes
 * its current criteria and can start a search from code.
 */
using Microsoft.Practices.CompositeUI.SmartParts;
using System;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;

namespace LANBEREX.SmartClient.Infrastructure.Library.Views
{
    /// <summary>
    /// Handler for check selection changes; unlike standard event handlers it takes only the event
    /// data, without a sender.
    /// </summary>
    public delegate void SelectionChangedEventHandler(CheckSelectionChangedEventArgs e);

	public interface ISearchBarView
	{
		event EventHandler<SearchEventArgs> SearchClick;
		event EventHandler ClearSearchClick;

		event EventHandler<AdvancedSearchEventArgs> AdvancedSearchClick;

		SearchCriteria SearchCriteria { get; }

		void PerformSearch();
		/// <summary>
		/// Overload that takes the keywords to search for as an argument.
		/// </summary>
		void PerformSearch(string keywords);

		bool Visible { get; set; }
		bool Enabled { get; set; }
		/// <summary>
		/// The button that runs the search (the invoice list gives it a tooltip).
		/// </summary>
		DevExpress.XtraEditors.SimpleButton SearchDropDownButton { get; }
		/// <summary>
		/// Hides the keyword entry panel when true.
		/// </summary>
		bool HideKeywordPanel { get; set; }
		bool AdvancedOptionsVisible { get; set; }
		ListViewModes ListViewMode { get; set; }
	}
}
