/*
 * Viewer contract with a single call that invalidates its displayed properties.
 */
using System.Windows.Forms;

// CMS

using CMS.Ui.MenuCommands;

namespace CMS.Ui.Forms
{
	public interface IViewer
	{
        void InvalidateProperties();
	}
}
