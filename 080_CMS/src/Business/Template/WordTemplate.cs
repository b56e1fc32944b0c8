/*
 * Describes Word and drawing templates and creates new documents from them; both info classes
 * compare equal by ID. WordTemplateMgmtSession lists tagged template files under the repository
 * root read at startup. CreateFromTemplate copies a template's archived file, or makes a blank
 * Word file, to the new document's transfer path. It then imports the file through the master
 * document session and can stamp a generated document ID.
 */
using System;
using System.Collections;
using System.Text;
using System.IO;

using CMS.Config;
using CMS.Business.Util;
using CMS.Business.Exceptions;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.Doc.Transfer;
using CMS.Business.User;
using CMS.Business.Archive;


namespace CMS.Business.Template
{
	/// <summary>
	/// Provides a concrete reference to the DrawingTemplate
	/// </summary>
	[Serializable]
	public class DrawingTemplateInfo : InfoBase
	{
		protected string location = null;

		public DrawingTemplateInfo()
			: base(0, "")
		{
		}

		public DrawingTemplateInfo(int id, string name, string location)
			: base(id, name)
		{
			this.Location = location;
		}

		/// <summary>
		/// The ModelId for this template
		/// </summary>
		public override string ModelId
		{
			get { return "oe.drawingtemplateinfo"; }
		}

		public string Location
		{
			get { return this.location; }
			set { this.location = value; }
		}

		public override string ToString()
		{
			return this.Name;
		}

		public override bool Equals(object obj)
		{
			try
			{
				// Will throw an exception if DrawingTemplateInfo is null.
				DrawingTemplateInfo info = (DrawingTemplateInfo)obj;
				// Equality uses ID alone. An object of another type fails the cast and compares
				// unequal.
				return (info.ID == this.ID);
			}
			catch(Exception)
			{
				return false;
			}
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	} // DrawingTemplateInfo

	public class DrawingTemplateIterator : IteratorBase
	{
		public DrawingTemplateIterator(ArrayList drawingTemplates)
			: base(drawingTemplates)
		{
		}
	} // class DrawingTemplateIterator

	/// <summary>
	/// Provides a concrete reference to a WordTemplate.
	/// </summary>
	[Serializable]
	public class WordTemplateInfo : InfoBase
	{
		private string location = string.Empty;
		private ArrayList tags = new ArrayList(0);

		public WordTemplateInfo()
			: base(0, string.Empty)
		{
		}

		public WordTemplateInfo(int id, string name, string location)
			: base(id, name)
			
		{
			this.Location = location;
		}

		/// <summary>
		/// The ModelId for this template
		/// </summary>
		public override string ModelId
		{
			get { return "oe.wordtemplate"; }
		}

		public string Location
		{
			get
			{
				return this.location;
			}
			set
			{
				this.location = value;
			}
		}

		public ArrayList Tags
		{
			get
			{
				return this.tags;
			}
			set
			{
				this.tags = value;
			}
		}

		public override string ToString()
		{
			// Shows only the file name part of Location, so a path ending in letter.dot displays
			// as letter.dot.
			return Path.GetFileName(this.location);
		}

		public override bool Equals(object obj)
		{
			try
			{
				// Will throw an exception if WordTemplateInfo is null.
				WordTemplateInfo info = (WordTemplateInfo)obj;
				return (info.ID == this.ID);
			}
			catch(Exception)
			{
				return false;
			}
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}

	public class WordTemplateIterator : IteratorBase
	{
		public WordTemplateIterator(ArrayList wordTemplates)
			: base(wordTemplates)
		{
		}
	}

	/// <summary>
	/// Provides operations that can be performed on Word Doc Templates.
	/// </summary>
	public class WordTemplateMgmtSession : AMgmtSession
	{
		public string wordRepositoryRoot = null;

		public WordTemplateMgmtSession()
			: base()
		{
		}

		//--------------------------- ASession Interface implementation exists here --- BEGIN

		public override string Name
		{
			get
			{
				return "WordTemplateMgmtSession";
			}
		}

		public override bool ComponentStartupPhase1()
		{
			// Read once at startup; every later template scan uses this root.
			this.wordRepositoryRoot = CMSConfigurationSettings.AppSettings["cms.word.repository"];
			return true;
		}

		//--------------------------- ASession Interface implementation exists here --- END

		/// <summary>
		/// Returns all Word templates found in the configured repository.
		/// </summary>
		public WordTemplateIterator GetAllWordTemplates()
		{
			try
			{
				// GetAllTemplates logs its own failures and returns null, which is passed on to
				// the iterator as is.
				return new WordTemplateIterator(GetAllTemplates(this.wordRepositoryRoot));
			}
			catch(Exception caughtEx)
			{
				CMSLogger.Logger.Error(caughtEx);

				throw new CMSException("Failed to GetAllWordTemplates");
			}
		}

		/// <summary>
		/// Loads each tagged file under the root as a WordTemplateInfo, leaving out files for which
		/// the loader returns null.
		/// </summary>
		private ArrayList GetAllTemplates(string repositoryRoot)
		{
			try
			{
				// Scan directory...
				ArrayList taggedDocumentLocations = TagExtractor.GetTaggedFiles(repositoryRoot, false);
				ArrayList templates = new ArrayList(taggedDocumentLocations.Count);

				foreach (string documentPath in taggedDocumentLocations)
				{
					WordTemplateInfo template = TagExtractor.LoadWordTemplate(documentPath, repositoryRoot);
					if (template != null)
					{
						templates.Add(template);
					}
				}

				return templates;
			}
			catch(Exception caught)
			{
				CMSLogger.Logger.Error(caught);
				return null;
			}
		}

		/// <summary>
		/// Creates a new document with the specified name based upon the supplied template.
		/// </summary>
		public IDocumentInfo CreateFromTemplate(int fsId, int infoId, string newDocumentName, IFolderInfo folder, IDocumentInfo templateInfo, IUserInfo userInfo)
		{

			// Name, user and folder are checked before any file work. A null templateInfo is
			// allowed and requests a blank Word document.
			if (String.IsNullOrEmpty(newDocumentName))
			{
				string caught = "A valid newDocumentName must be supplied.";
				CMSLogger.Logger.Error("Cannot create template document. " + caught);
				throw new ArgumentException(caught);
			}

			if (userInfo == null)
			{
				string caught = "A valid User reference must be supplied.";
				CMSLogger.Logger.Error("Cannot create template document. " + caught);
				throw new ArgumentNullException(caught);
			}

			if (folder == null)
			{
				string caught = "A valid folder reference must be supplied.";
				CMSLogger.Logger.Error("Cannot create template document. " + caught);
				throw new ArgumentNullException(caught);
			}

			long startTicks = DateTime.Now.Ticks;

			try
			{
				// The target path depends only on fsId and infoId. If a file already exists there,
				// the method returns null and leaves the file untouched.
				string archiveLocation = ServerDocumentHelper.MakeFileTransferPath(fsId, infoId);

				if (FileSystemLayer.FileExists(archiveLocation))
				{
					CMSLogger.Logger.Error("File already exists in location '" + archiveLocation + "'.");
					return null;
				}

				DateTime now = DateTimeUtil.CurrentUtcTime;
				IDocumentInfo docInfo = new Doc.Impl.DocumentInfo(null, true);
				docInfo.InfoID = infoId;
				docInfo.FSID = fsId;
				docInfo.Created = now;
				docInfo.Modified = now;
				docInfo.Name = newDocumentName;
				docInfo.FolderID = folder.ID;
				docInfo.OwnerSite = 0;
				docInfo.MasterSite = 0;

				//
				// Generate new template document based upon the supplied .DOT or .XLT.
				//
				if (templateInfo != null)
				{
					// Locates the template's stored version by its own FSID, InfoID, ID and
					// Version, and copies it to the target path.
					string sourceLocation = ServerDocumentHelper.GetArchiveLocation(templateInfo.FSID, templateInfo.InfoID, templateInfo.ID, templateInfo.Version);
					FileSystemLayer.FileCopy(sourceLocation, archiveLocation);
				}
				else
				{
					// Without a template, only names ending in exactly .doc or .dot get a blank
					// file. The match is case-sensitive, so "Report.DOC" returns null.
					if ((Path.GetExtension(docInfo.Name) == ".doc") || (Path.GetExtension(docInfo.Name) == ".dot"))
					{
						string argh;
						// archiveLocation is passed by ref, so the factory may change the path
						// used below for the size and the import.
						if (!ArchiveDocumentFactory.Instance.CreateWordDocument(ref archiveLocation, out argh, String.Empty))
						{
							CMSLogger.Logger.Error("Failed to create a Blank Word document at location-" + archiveLocation);
							return null;
						}
					}
					else
					{
						CMSLogger.Logger.Error("Cannot create blank template file of type-" + newDocumentName);
						return null;
					}
				}

				// Checked again after either branch, since the import below needs a file at the
				// final path.
				if (!FileSystemLayer.FileExists(archiveLocation))
				{
					CMSLogger.Logger.Error(string.Format("Cannot import as the document location {0} does not exist", archiveLocation));
					return null;
				}

				docInfo.Size = FileSystemLayer.GetFileSize(archiveLocation);

				IFileTransferContext context = new FileTransferContext();
				context.UniqueName = archiveLocation;
				context.FsId = fsId;
				context.InfoId = infoId;

				// Import takes docInfo by ref. The ID generator and debug log below use whatever
				// object it leaves there.
				DocumentMgmtSessionSingleton.MasterSession.Import(ref docInfo, context, true);

				//
				// An Id generator for the document if configured...
				//
				if (DocIdGenerator.Instance.HasGenerator())
				{
					// A failed ID insertion is logged, and the imported document is still
					// returned.
					try
					{
						DocIdGenerator.Instance.InsertIdIntoDocument(docInfo, userInfo);
					}
					catch (Exception caught)
					{
						CMSLogger.Logger.Error("Failed to generate document id for document-" + docInfo.ID, caught);
					}
				}

				if (CMSLogger.Logger.IsDebugEnabled)
				{
					StringBuilder message = new StringBuilder();
					message.Append("Created the template document '");
					message.Append(docInfo.Name);
					message.Append("' in Info - ");
					message.Append(infoId);
					CMSLogger.Logger.Debug(message.ToString());
					CMSLogger.Logger.Debug("WordTemplateMgmtSession::CreateFromTemplate() executed in " + TimeSpan.FromTicks(DateTime.Now.Ticks - startTicks).ToString());
				}

				return docInfo;
			}
			catch(ValidationException e)
			{
				CMSLogger.Logger.Error(e);
				// ValidationException is logged and rethrown; every other exception is logged and
				// turns into a null return.
				throw e;
			}
			catch(Exception caught)
			{
				CMSLogger.Logger.Error("Failed to create the template document-" + newDocumentName, caught);
				return null;
			}
		}
	} // WordTemplateMgmtSession
} // namespace CMS.Business.Template
