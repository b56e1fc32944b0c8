/*
 * Pluggable settings tab: a tab name, loading from a CompositeUI WorkItem, a WinForms control, and
 * a Commit that returns bool.
 */
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface IInterestRateSettings
    {
        string TabName { get; }

        void LoadSettings(WorkItem workItem);

        Control GetControl();

        bool Commit();
    }
}
