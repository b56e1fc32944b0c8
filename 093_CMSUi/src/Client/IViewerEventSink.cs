/*
 * Defines a sink that can be started and stopped, each reporting success.
 */
using System.Windows.Forms;

using CMS.Business.Util;

namespace CMS.Ui.Client
{
	public interface IViewerEventSink
	{
		bool Initialize();
		bool Stop();
	}
}
