/*
 * Keeps one static, settable location string shared process-wide, starting as the C drive root.
 */
namespace CMS.Ui.Archive.Util
{
	public class ImportExistingLocation
	{
		private static string location="C:\\";

		public static string Location
		{
			get
			{
				return location;
			}
			set
			{
				location = value;
			}
		}

		public ImportExistingLocation()
		{
		}
	}
}
