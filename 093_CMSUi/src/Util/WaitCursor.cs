using System;
using System.Windows.Forms;

namespace CMS.Ui.Util
{
    /// <summary>
    /// Shows the wait cursor while it is in use; disposing it puts back the cursor it found.
    /// </summary>
    public class WaitCursor : IDisposable
    {
        private readonly Cursor previous;

        public WaitCursor()
        {
            previous = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
        }

        public void Dispose()
        {
            Cursor.Current = previous;
        }
    }
}
