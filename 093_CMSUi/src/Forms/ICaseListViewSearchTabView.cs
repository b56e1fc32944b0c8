/*
 * View contract for a case list search tab: its column headers, the search text and search
 * attribute, and an event raised to run a search.
 */
using System;
using System.Collections.Generic;

namespace CMS.Ui.Forms
{
    public interface ICaseListViewSearchTabView
    {
        Dictionary<string, string> ColumnHeaders { get; }
        String SearchText { get; }
        String SearchAttributeName { get; }
        event System.EventHandler CaseTabSearch;
    }
}
