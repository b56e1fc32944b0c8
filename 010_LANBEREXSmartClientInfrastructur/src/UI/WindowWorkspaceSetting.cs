/*
 * Holds the key names that ExtendedWindowWorkspace looks up in WindowSmartPartInfo.Keys to set
 * extra form properties.
 */
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace LANBEREX.SmartClient.Infrastructure.Library.UI
{
	public class WindowWorkspaceSetting
	{
		public const string AcceptButton = "AcceptButton";
		public const string CancelButton = "CancelButton";
		public const string FormBorderStyle = "FormBorderStyle";
		public const string StartPosition = "StartPosition";
	}
}
