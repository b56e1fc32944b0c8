using System.Collections;
using System.Windows.Forms;

using CMS.Ui.Util;


namespace CMS.Ui.Dictation
{
	/// <summary>
	/// Summary description for ImportHolder.
	/// </summary>
	public class ImportHolder
	{
		/// <summary>
		/// Pairs a progress window with the dictations being imported; both stay null until the
		/// caller assigns them.
		/// </summary>
		public ProgressWindow progressWindow = null;
		public ArrayList dictations = null;

		public ImportHolder(){}
	}
}
