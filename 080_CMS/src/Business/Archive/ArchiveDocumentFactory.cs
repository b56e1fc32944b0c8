/*
 * Creates a Word document, blank or loaded from a template path, and saves it under the caller's
 * path with the extension forced to .doc. The final path comes back through filename and the bare
 * file name through name. A writer lock on the single shared instance lets only one caller create
 * at a time. Failures are logged and return false with name set to null.
 */
using System;
using System.IO;
using System.Threading;
using Aspose.Words;
using CMS.Business.Util;

namespace CMS.Business.Archive
{
	/// <summary>
	/// Control the creation of new archive documents
	/// </summary>
	public class ArchiveDocumentFactory
	{
		public static ArchiveDocumentFactory Instance
		{
			get { return instance; }
		}

		private static ArchiveDocumentFactory instance = new ArchiveDocumentFactory();
		private ReaderWriterLock rwLock = new ReaderWriterLock();

		protected ArchiveDocumentFactory()
		{
		}

		/// <summary>
		/// Creates a new empty word document with the specifed filename
		/// </summary>
		/// <param name="filename"></param>
		/// <param name="name"></param>
		/// <returns></returns>
		public bool CreateWordDocument(ref string filename, out string name, string template)
		{
			try
			{
				// Waits up to 360000 ms (six minutes); a timeout throws ApplicationException,
				// which is caught below.
				rwLock.AcquireWriterLock(360000);
				Document wordDocument = null;
				if (!string.IsNullOrEmpty(template))
				{
					wordDocument = new Document(template);
				}
				else
				{
					wordDocument = new Document();
				}
				// For example "C:\a\b.docx" becomes "C:\a\b.doc".
				filename = Path.GetDirectoryName(filename) + "\\" + Path.GetFileNameWithoutExtension(filename) + ".doc";
				Directory.CreateDirectory(Path.GetDirectoryName(filename));
				if (File.Exists(filename))
				{
					File.SetAttributes(filename, FileAttributes.Normal);
					File.Delete(filename);
				}
				wordDocument.Save(filename);
				name = Path.GetFileName(filename);
				return true;
			}
			catch (ApplicationException ae)
			{
				//failed to get a writer lock
				CMSLogger.Logger.Error(string.Format("LOCK Problem Encountered for at {0}", ae.StackTrace), ae);
				name = null;
				return false;
			}
			catch (Exception exception)
			{
				CMSLogger.Logger.Error("Failed to create word document - " + filename, exception);
				name = null;
				return false;
			}
			finally
			{
				// Checked because the acquire may have timed out without taking the lock.
				if (rwLock.IsWriterLockHeld)
				{
					rwLock.ReleaseWriterLock();
				}
			}
		}
	}
}
