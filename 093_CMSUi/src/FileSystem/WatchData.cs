/*
 * Plain data pair of a file name and a tick count.
 */
namespace CMS.Ui.FileSystem {
	public class WatchData{
		public long ticks;
		public string filename;
	}
}
