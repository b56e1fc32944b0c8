/*
 * Exposes a component name and a Windows Forms control, alongside the IPreference members.
 */
using System.Windows.Forms;
using CMS.Ui.Preference;

namespace CMS.Ui.SummaryPage
{
    public interface ISummaryPageOptionsComponent : IPreference
    {
        string ComponentName { get; }
        Control ComponentContainer { get; }
    }
}
