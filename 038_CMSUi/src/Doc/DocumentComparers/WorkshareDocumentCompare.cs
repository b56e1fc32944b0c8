/*
 * Compares two documents by starting the external DeltaVw.exe viewer, for files whose extension is
 * in a fixed list, when a configuration flag enables it.
 */
using System.Diagnostics;
using CMS.Business.Doc;
using CMS.Ui.Archive;
using CMS.Config;

namespace CMS.Ui.Doc.DocumentComparers
{
	public class WorkshareDocumentCompare : IDocumentComparer
	{
		string[] COMPARABLE_EXTENSIONS = new string[] { "doc", "docm", "docx", "dotm", "dotx", ".docm", "xlsx", "xlsx", "pdf" };

		#region IDocumentCompare Members

		public string Compare(string filenameA, string filenameB)
		{
			Process process = new Process();
			process.StartInfo.FileName = "DeltaVw.exe";
			process.StartInfo.Arguments = string.Format("/original=\"{0}\" /modified=\"{1}\"", filenameA, filenameB);
			// The viewer is started and not waited for, so the method returns an empty string at
			// once.
			process.Start();
			return string.Empty;
		}

		public bool IsComparable(string filename)
		{
			string extension = FileSystemLayer.GetExtension(filename);

			foreach (string exten in COMPARABLE_EXTENSIONS)
			{
				// A dot is prefixed to each list entry and matched case-insensitively against the
				// file's extension.
				if (string.Compare(extension, "." + exten, true) == 0)
				{
					return true;
				}
			}

			return false;
		}

		public bool Enabled
		{
			get
			{
				return CMSConfigurationSettings.GetConfigBoolean("cms.doccompare.workshare.enabled", false);
			}
		}

		#endregion
	}
}
