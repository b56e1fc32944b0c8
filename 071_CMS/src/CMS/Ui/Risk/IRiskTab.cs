using System.Windows.Forms;
using CMS.Ui.Options;

namespace CMS.Ui.Risk
{
    /// <summary>
    /// A page of the Risk Centre, found by the plug-in loader: it initialises itself and says whether
    /// it is enabled, gives its page, name, tooltip, description and kind (the order the centre shows
    /// it in), tells of changes and saves them.
    /// </summary>
    public interface IRiskTab
    {
        event DirtyEventHandler DirtyEventHandler;

        bool Initialise();

        bool Enabled();

        TabPage GetTabPage();

        string GetTabName();

        string GetTabTooltip();

        string GetTabDescription();

        bool SaveOptions();

        RiskTabType GetRiskTabType();
    }
}
