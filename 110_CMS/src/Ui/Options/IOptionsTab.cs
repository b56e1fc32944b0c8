using System.Windows.Forms;

namespace CMS.Ui.Options
{
    /// <summary>Raised by an options tab when the user changes one of its settings.</summary>
    public delegate void DirtyEventHandler();

    /// <summary>
    /// A tab of the Options window, found by the plug-in loader: it initialises itself, gives its
    /// page, name, tooltip, description and kind, tells of changes and saves them.
    /// </summary>
    public interface IOptionsTab
    {
        event DirtyEventHandler DirtyEventHandler;

        bool Initialise();

        string GetTabName();

        string GetTabTooltip();

        string GetTabDescription();

        bool SaveOptions();

        OptionsTabType GetOptionsTabType();

        TabPage GetTabPage();
    }
}
