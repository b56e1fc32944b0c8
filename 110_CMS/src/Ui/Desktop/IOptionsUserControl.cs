using System;

namespace CMS.Ui.Desktop
{
    /// <summary>
    /// The desktop's options bar, which holds the menu commands the desktop adds to it.
    /// </summary>
    public interface IOptionsUserControl
    {
        void Add(object value);

        void Clear();
    }
}
