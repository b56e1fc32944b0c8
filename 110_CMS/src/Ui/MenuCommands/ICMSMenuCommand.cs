using System;

namespace CMS.Ui.MenuCommands
{
    /// <summary>
    /// A menu entry of the client's menus and pop-ups, known by its ID and run by Execute.
    /// </summary>
    public interface ICMSMenuCommand
    {
        String ID { get; }

        void Execute(params object[] list);
    }
}
