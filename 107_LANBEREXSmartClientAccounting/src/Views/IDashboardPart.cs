/*
 * Dashboard part contract: a string PartID, a UI getter, data load and reload, and settings
 * dictionaries passed to Init and Unload.
 */
using System.Collections.Generic;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface IDashboardPart
    {
        string PartID { get; }
        IDashboardPartUI GetPartUI();
        void Init(IDictionary<string, object> settings);
        void LoadData();
        void ReloadData();
        void Unload(IDictionary<string, object> settings);
    }
}
