/*
 * Builds the local work-area folders where documents are checked out, plus the shared preview
 * folder. The static constructor makes the configured work-area root end with a directory
 * separator, then derives and creates the preview root once. Every path method formats IDs under
 * these roots. Several of them create the folder as a side effect of MakeWorkareaPath or
 * GetOrCreateDirectory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using CMS.Business.Doc;
using CMS.Business.Util;
using CMS.Config;

namespace CMS.Ui.Doc
{
	/// <summary>
	/// Control handling of working area folder/file naming conventions
	/// used in the sandbox when working with documents.
	/// </summary>
	public static class DocPathFormatter
	{
		public const string FILE_SEPERATOR = "#";
		//roots
		private static string archiveRoot = CMSConfigurationSettings.AppSettings["cms.workarea.root"];
		private static string previewRoot = null;

		//other static stuff
		private static int archiveRootLength = -1;
		// Create static subfolder for previews
		static DocPathFormatter()
		{
			if (!archiveRoot.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
			{
				archiveRoot = archiveRoot + System.IO.Path.DirectorySeparatorChar;
			}
			archiveRootLength = archiveRoot.Length;


			// The preview root defaults to a "Preview" folder inside the work-area root and gets
			// the same trailing-separator handling. Failing to create it is only logged.
			previewRoot = CMSConfigurationSettings.GetConfigString("cms.preview.root", archiveRoot + "Preview");
			if(!previewRoot.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
			{
				previewRoot = previewRoot+System.IO.Path.DirectorySeparatorChar;
			}
			try
			{
				FileSystemLayer.CreateDirectory(previewRoot);
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e);
			}
		}


		#region Properties
		public static string WorkareaLocation
		{
			get
			{
				return archiveRoot;
			}
		}

		public static string PreviewLocation
		{
			get
			{
				return previewRoot;
			}
		}
		#endregion

		#region Public Methods
		public static string MakeWorkareaLocation(IDocumentInfo docInfo)
		{
			if (docInfo == null)
			{
				throw new ArgumentNullException();
			}
			else
			{
				return MakeWorkareaLocation(docInfo.FSID, docInfo.InfoID, docInfo.ID, docInfo.Name, docInfo.Version);
			}
		}

		public static string MakeWorkareaPreviewLocation(IDocumentInfo documentInfo, int page, bool oldFormat = false)
		{
			// New previews live flat in the preview root, one file per page, with the whole path
			// lower-cased. For example, document 30, version 4, page 2 gives
			// "<previewroot>30.4-2.tiff". The old format ignores the page and sits under the
			// versioned work-area folder.
			if (oldFormat)
			{
				return string.Format("{0}\\Preview\\{1}-{2}.tiff",
				                     MakeWorkareaPath(documentInfo.FSID, documentInfo.InfoID, documentInfo.ID,
				                                      documentInfo.Version), documentInfo.ID, documentInfo.Version);
			}
			else
			{
				return string.Format("{0}{1}.{2}-{3}.tiff", previewRoot, documentInfo.ID, documentInfo.Version, page).ToLower();
			}
		}

		//Retrieve all previews for a documentID
		public static List<string> GetPreviewLocations(IDocumentInfo documentInfo)
		{
			// The "{id}.*" pattern picks up every page and version of the document, e.g.
			// "30.4-2.tiff" and "30.5-1.tiff" for ID 30.
			return new List<string>(System.IO.Directory.GetFiles(PreviewLocation, string.Format("{0}.*", documentInfo.ID)));
		}

		public static string MakeWorkareaLocation(int fsId, int infoId, int documentId, string documentName, int version)
		{
			// For a versioned location, root "C:\W\", FS 1, info 2, document 30 and version 4 give
			// "C:\W\1-2\30\4\". That folder is followed by the file name DocumentHelper derives
			// from the document name and the folder length.
			var path = new StringBuilder(MakeWorkareaPath(fsId, infoId, documentId, version));
			path.Append(DocumentHelper.GetValidFileName(path.Length, documentName));
			return path.ToString();
		}

		public static string MakeNonVersionedWorkareaLocation(int fsId, int infoId, int documentId, string documentName)
		{

			StringBuilder path = new StringBuilder(MakeWorkareaPath(fsId, infoId, documentId));
			path.Append(DocumentHelper.GetValidFileName(path.Length, documentName));
			return path.ToString();
		}
				
		public static string MakeNonVersionedWorkareaLocation(IDocumentInfo docInfo)
		{
			if (docInfo == null)
			{
				throw new ArgumentNullException();
			}
			else
			{
				StringBuilder path = new StringBuilder(MakeWorkareaPath(docInfo.FSID, docInfo.InfoID, docInfo.ID));
				path.Append(DocumentHelper.GetValidFileName(path.Length, docInfo.Name));
				return path.ToString();
			}
		}

		public static string MakeCurrentWorkareaLocation(IDocumentInfo docInfo, int userId)
		{
			if (docInfo == null)
			{
				throw new ArgumentNullException();
			}
			else if (userId == docInfo.Owner && FenroRaConfigKeys.VerifyDocumentIsOnCurrentMachine(docInfo.OwnerMachine))
			{
				return MakeNonVersionedWorkareaLocation(docInfo);
			}
			else
			{
				return MakeWorkareaLocation(docInfo);
			}
		}

		public static string MakeWorkareaPath(int fsId, int infoId, int documentId)
		{
			// Formatting the path also creates the directory, so merely asking for a location
			// touches the disk.
			string path = string.Format("{0}{1}-{2}\\{3}\\", archiveRoot, fsId, infoId, documentId);
			FileSystemLayer.GetOrCreateDirectory(path);
			return path;
		}
		public static string MakeWorkareaPath(int fsId, int infoId, int documentId, int version)
		{
			string path = string.Format("{0}{1}-{2}\\{3}\\{4}\\", archiveRoot, fsId, infoId, documentId, version);
			FileSystemLayer.GetOrCreateDirectory(path);
			return path;
		}

		public static string MakeLegacyWorkareaLocation(IDocumentInfo docInfo)
		{
			string workarea = string.Format("{0}{1}-{2}\\{3}", archiveRoot, docInfo.FSID, docInfo.InfoID, docInfo.Name);
			// The legacy folder is named after the document itself. The name is resolved to a full
			// path and rejected with ArgumentException if it leaves the {fsId}-{infoId} folder,
			// e.g. a name of "..\..\x".
			string legacyBase = Path.GetFullPath(string.Format("{0}{1}-{2}\\", archiveRoot, docInfo.FSID, docInfo.InfoID));
			if (!Path.GetFullPath(workarea).StartsWith(legacyBase, StringComparison.OrdinalIgnoreCase))
			{
				throw new ArgumentException("Document name does not resolve to a folder inside the work area.");
			}
			FileSystemLayer.GetOrCreateDirectory(workarea);
			return workarea;
		}

		public static string MakeWorkaroundFilename(IDocumentInfo docInfo)
		{
			// Puts the file directly in the user's Personal (Documents) folder, without any
			// ID-based subfolders.
			var path = new StringBuilder(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal));
			path.Append("\\");
			path.Append(DocumentHelper.GetValidFileName(path.Length, docInfo.Name));
			return path.ToString();
		}

		#endregion
	}
}
