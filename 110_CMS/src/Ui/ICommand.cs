using System;

namespace CMS.Ui
{
    /// <summary>
    /// A command the client offers on a selection: shown by its name and icon, run by Execute.
    /// </summary>
    public interface ICommand
    {
        string Name { get; }

        string ID { get; }

        string Icon { get; }

        void Execute(params Object[] list);
    }
}
