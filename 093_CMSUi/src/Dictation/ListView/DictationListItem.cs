/*
 * Wraps one dictation audio file as a list row with five cells: a display name, the file name, its
 * folder, and its creation and last-write times. The display name comes from GetNextDictationName.
 * That method either uses the file name without extension or, when auto-naming is switched on in
 * configuration, builds a date-and-counter name. The counter is kept in FileInfo.dat beside the
 * application, so every item built shares and advances one counter. The Dictation property turns
 * the row back into a pending DictationInfo for the logged-on user.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Text;

using CMS.Ui;
using CMS.Ui.Doc.Images;
using CMS.Ui.Util;
using CMS.Config;
using CMS.Business.Util;
using CMS.Business.Dictation;


namespace CMS.Ui.Dictation.ListView
{
	public class DictationListItem : System.Windows.Forms.ListViewItem
	{
		/// <summary>
		/// Full path of the audio file; Dictation reads the file's creation time from this path.
		/// </summary>
		private string dictation = null;

		public string DictationFilename
		{
			get { return dictation; }
			// Relies on the subitems the constructor appends, and updates only the file name and
			// folder cells, not the name or time cells.
			set 
			{
				dictation = value;
				SubItems[1].Text = Path.GetFileName(dictation);
				SubItems[2].Text = Path.GetDirectoryName(dictation);
			}
		}

		public string DictationName
		{
			get { return SubItems[0].Text; }
			set { SubItems[0].Text = value; }
		}

		/// <summary>
		/// Get dictation object from ListViewItem.
		/// </summary>
		public CMS.Business.Dictation.DictationInfo Dictation
		{
			// Builds a new DictationInfo on every read, taking Created from the file in UTC, while
			// the time columns show local time.
			get
			{
                CMS.Business.Dictation.DictationInfo dinfo = new CMS.Business.Dictation.DictationInfo();
				dinfo.Name = SubItems[0].Text;
				dinfo.Creator = Authentication.Instance.LoggedOnUser;
				dinfo.Created = File.GetCreationTimeUtc(dictation);
                dinfo.Status = DictationStatus.Pending;
				return dinfo;
			}
		}

		public DictationListItem(string dictation)
		{
			this.dictation = dictation;

			// SubItems[0] already exists on a new row, so the name goes there and the other four
			// cells are appended in column order.
			SubItems[0].Text = GetNextDictationName(dictation);
			SubItems.Add(Path.GetFileName(dictation));
			SubItems.Add(Path.GetDirectoryName(dictation));
			SubItems.Add(File.GetCreationTime(dictation).ToString());
			SubItems.Add(File.GetLastWriteTime(dictation).ToString());
            
            //uses static Document image utility class
            ImageIndex = DocumentImageUtil.GetImageIndex(dictation);
		}

		public string GetNextDictationName(string dictationFilename)
		{
            // An empty setting, or one Convert.ToBoolean reads as false, keeps the plain file name
            // without extension, so a.wav gives a.
            string scheme = CMSConfigurationSettings.AppSettings["cms.dictation.autoname"];
            if ( scheme == string.Empty )
                return Path.GetFileNameWithoutExtension(dictationFilename);
			if ( ! Convert.ToBoolean(scheme) )
				return Path.GetFileNameWithoutExtension(dictationFilename);

			string filename = AppDomain.CurrentDomain.BaseDirectory + "\\FileInfo.dat";

			int autoname = 0;
			if ( File.Exists(filename) )
			{
				// Only the first line is read; the file is then deleted and written again, so it
				// holds one line at most.
				StreamReader reader = File.OpenText(filename);
				string line = reader.ReadLine();

				if ( null != line )
				{
					try
					{
						string[] parts = line.Split(new char[] {','});
						DateTime storedDate = DateTime.ParseExact(parts[0], "dd-MM-yyyy", null);
						DateTime createdDate = storedDate.Date;
						
						// The count carries on only when the stored date is this file's creation date.
						// For example, a stored line ending ", 2" gives 3. Another date, or a line that
						// cannot be parsed, restarts the count at 1.
						if ( createdDate.Equals(File.GetCreationTime(dictationFilename).Date) )
						{
							string[] incrementValues = line.Split(new char[] {' '});
							// The count is the last space-separated token, which works because the
							// line is written with a space after the comma.
							autoname = Convert.ToInt32(incrementValues[incrementValues.Length-1]);
						}
					}
					catch(Exception)
					{
						autoname = 0;
					}
				}

				reader.Close();
				File.Delete(filename);
			}

			// A missing or empty file leaves the count at 0, so the first name ends in 1.
			autoname++;

			StringBuilder sb = new StringBuilder();
			sb.Append(File.GetCreationTime(dictationFilename).ToString("dd-MM-yyyy"));
			sb.Append(", ");
			sb.Append(autoname.ToString());

			StreamWriter writer = File.CreateText(filename);
			writer.WriteLine(sb.ToString());
			writer.Close();

			// The returned name is exactly the line just stored: the file's creation date as
			// dd-MM-yyyy, a comma, a space and the count.
			return sb.ToString();
		}
	}
}
