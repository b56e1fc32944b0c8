using System;
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics;
using Activity = System.Workflow.ComponentModel.Activity;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel;
using System.Workflow.Activities;
using System.Xml;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Doc.Impl;
using CMS.Business.Doc.Transfer;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Reports;
using CMS.Business.Workflow.Activities;
using CMS.Ui.Util;
using CMS.Ui.Workflow.Activities;

namespace CMS.Business.Workflow
{
	public class DataManagement
	{
		public static string GetImportFilename(string path, IDocumentInfo documentInfo)
		{
			return string.Format("{0}\\{1}.xoml", path, FileSystemLayer.GetFileName(path));
		}

		public static string GetDataPath(string root, IDocumentInfo documentInfo)
		{
			int suffix = 1;

			string dataPath = string.Format("{0}\\{1}", root, FileSystemLayer.GetFileNameWithoutExtension(documentInfo.Name));
			while (FileSystemLayer.FileExists(dataPath))
			{
				dataPath = string.Format("{0}\\{1} {2}", root, FileSystemLayer.GetFileNameWithoutExtension(documentInfo.Name), suffix++);
			}

			return dataPath;
		}

		/// <summary>
		/// Export the User roles that are associated with the Workflow. Each user role will be exported as an empty file as name of the role + .userrole
		/// </summary>
		/// <param name="path">path of the workflow data</param>
		/// <param name="userRole">The user role as a semi colon seperated list of roles</param>
		/// <returns>Whether the export succeeded</returns>
		public static bool ExportUserRole(string path, string userRole)
		{
			FileSystemLayer.GetOrCreateDirectory(path);

			if(string.IsNullOrEmpty(userRole))
			{
				return true;
			}
			
			foreach (string role in userRole.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string userRoleFilename = string.Format("{0}\\{1}.userrole", path, role.Trim());
				if(!FileSystemLayer.FileExists(userRoleFilename))
				{
					FileSystemLayer.GetOrCreateDirectory(Path.GetDirectoryName(userRoleFilename));
					FileSystemLayer.CreateFile(userRoleFilename).Close();
				}
			}

			return true;
		}

		/// <summary>
		/// Import the user roles associated to the workflow being imported. It will create a user role if it does not already exist.
		/// </summary>
		/// <param name="path">exported workflow folder</param>
		public static bool ImportUserRole(string path)
		{
			if (!FileSystemLayer.DirectoryExists(path))
			{
				return true;
			}

			string[] userRoleFiles = Directory.GetFiles(path, "*.userrole");
			if (userRoleFiles.Length == 0)
			{
				return true;
			}

			IUserMgmtSession session = SessionResolver.Resolve(typeof(IUserMgmtSession), "UserMgmtSession") as IUserMgmtSession;
			ArrayList userRoleInfos = IteratorUtil.GetAllAndRelease(session.GetAllUserRoles());

			List<string> existingUserRoles = new List<string>();

			foreach (IUserRoleInfo userRoleInfo in userRoleInfos)
			{
				existingUserRoles.Add(userRoleInfo.Name.ToLower());
			}

			foreach (string userRoleFile in userRoleFiles)
			{
				string userRoleName = FileSystemLayer.GetFileNameWithoutExtension(userRoleFile);
				if (string.IsNullOrEmpty(userRoleName) || existingUserRoles.Contains(userRoleName.ToLower()))
				{
					continue;
				}

				IUserRoleInfo userRoleInfo = new UserRoleInfo(InfoBase.INVALID_ID, userRoleName, userRoleName, 0);
				if (!session.CreateUserRole(ref userRoleInfo))
				{
					CMSLogger.Logger.ErrorFormat("It was not possible to create the user role {0}", userRoleName);
					continue;
				}

				existingUserRoles.Add(userRoleName.ToLower());
			}

			return true;
		}

		public static bool ExportWorkflow(string path, IDocumentInfo documentInfo, IUserInfo userInfo)
		{
			try
			{
				string xomlFilename = string.Format("{0}\\{1}.workflow", path, documentInfo.ID);
				if (string.IsNullOrEmpty(xomlFilename) || FileSystemLayer.FileExists(xomlFilename))
				{
					return false;
				}

				FileSystemLayer.GetOrCreateDirectory(path);

				// Export the workflow associated with the scenario
				FileTransferClient fileTransferClient = new FileTransferClient();
				fileTransferClient.Download(documentInfo.FSID, documentInfo.InfoID, documentInfo.ID, documentInfo.Version, xomlFilename, null);

				FileSystemLayer.SetFileCreationTime(xomlFilename, documentInfo.Created);
				FileSystemLayer.SetFileLastWriteTime(xomlFilename, documentInfo.Modified);
				
				FileSystemLayer.SetFileToReadOnly(xomlFilename);

				IDocumentLibraryInfo libraryInfo = DocumentLibraryUtil.Instance.Session.FindByPrimaryKey(documentInfo.InfoID);
				if(libraryInfo == null)
				{
					CMSLogger.Logger.ErrorFormat("Template is not defined within a Libary {0}", documentInfo.InfoID.ToString());
					return false;
				}

				// Create the meta-data file that contains the description of the workflow i.e. Name, orginal uid, version and the document path in the document library
				StreamWriter sw = new StreamWriter(new FileStream(string.Format("{0}\\{1}.metadata", path, documentInfo.ID), FileMode.OpenOrCreate), Encoding.UTF8);
				sw.WriteLine(documentInfo.Name);
				sw.WriteLine(documentInfo.ID);
				sw.WriteLine(documentInfo.Version);

				string documentPath = string.Format("{0}\\{1}", libraryInfo.Name, DocumentFolderMgmtSessionSingleton.Instance.GetFolderPath(documentInfo.FolderID));

				sw.WriteLine(documentPath);
				sw.Close();

				// Export the sub-activities
				RootWorkflowActivity rootActivity = GetRootActivity(xomlFilename);
				if (rootActivity == null)
				{
					return false;
				}

				ExportActivities(rootActivity, path, userInfo);

				return true;
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				return false;
			}
		}

		public static bool ImportActivities(Activity activity, string path, IUserInfo userInfo)
		{
			if(activity is CompositeActivity)
			{
				foreach(Activity a in ((CompositeActivity)activity).Activities)
				{
					if(a is IActivityInfo)
					{
						// Import the sub-activities of the workflow
						if(!((IActivityInfo)a).Import(path, userInfo))
						{
							CMSLogger.Logger.ErrorFormat("It was not possible to import the template '{0}'", path);
							return false;
						}
					}

					// If the activity is of type CompositeActivity, check for more sub-activities
					if (a is CompositeActivity)
					{
						if(!ImportActivities(a, path, userInfo))
						{
							return false;
						}
					}
				}
			}

			return true;
		}

		public static bool ExportActivities(Activity activity, string path, IUserInfo userInfo)
		{
			if (activity is CompositeActivity)
			{
				foreach (Activity a in ((CompositeActivity)activity).Activities)
				{
					if (a is IActivityInfo)
					{
						((IActivityInfo)a).Export(path, userInfo);
					}

					// If the activity is an IActivityInfo, which inherits from Activity, and it is of type CompositeActivity, check for more sub-activities
					if (a is CompositeActivity)
					{
						if(!ExportActivities(a, path, userInfo))
						{
							return false;
						}
					}
				}
			}

			return true;
		}

		public static bool ImportWorkflow(string path, ref IDocumentInfo documentInfo, string workareaFilename, IUserInfo userInfo)
		{
			string filename = workareaFilename;

			try
			{
				string xomlFilename = GetWorkflowFilename(path);

				// Extract and store the data related to the original uid in the exported workflow
				StreamReader sr = new StreamReader(string.Format("{0}\\{1}.metadata", path, FileSystemLayer.GetFileNameWithoutExtension(xomlFilename)));

				documentInfo.Name = sr.ReadLine();

				int orginalUID = Convert.ToInt32(sr.ReadLine());
				int version = Convert.ToInt32(sr.ReadLine());

				string documentPath = sr.ReadLine();

				sr.Close();

				// Check to see if the workflow exists and if so whether it is up to date
				if (Doc.DataManagement.DocumentDataManagementMgmtSessionSingleton.Instance.Contains(orginalUID))
				{
					// If the version is the same then there is nothing to do
					if (Doc.DataManagement.DocumentDataManagementMgmtSessionSingleton.Instance.UpToDate(orginalUID, version))
					{
						return true;
					}
				}

				// Check the ownership of the document and if it is owned by the current user and it is not on the current machine fail
				if (documentInfo.Owner == -1)
				{
					// Checkout the workflow
					if(!DocumentMgmtSessionSingleton.MasterSession.Checkout(ref documentInfo, System.Environment.MachineName))
					{
						CMSLogger.Logger.ErrorFormat("Cannot update the template '{0}' as it failed to be checked.", FileSystemLayer.GetFileNameWithoutExtension(documentInfo.Name));
						return false;
					}

					filename = FileSystemLayer.GetTempFileName(".xoml");

					// Download the latest of the current workflow
					FileTransferClient ftc = new FileTransferClient();
					ftc.Download(documentInfo.FSID, documentInfo.InfoID, documentInfo.ID, documentInfo.Version, filename, null);

					FileSystemLayer.SetFileCreationTime(filename, documentInfo.Created);
					FileSystemLayer.SetFileLastWriteTime(filename, documentInfo.Modified);
				}
				else if (documentInfo.Owner == userInfo.ID && !FenroRaConfigKeys.VerifyDocumentIsOnCurrentMachine(documentInfo.OwnerMachine))
				{
					CMSLogger.Logger.ErrorFormat("Cannot update the template '{0}' as you have it currently checked out on the machine '{1}'.", FileSystemLayer.GetFileNameWithoutExtension(documentInfo.Name), documentInfo.OwnerMachine);
					return false;
				}
				else if (documentInfo.Owner != userInfo.ID)
				{
					CMSLogger.Logger.ErrorFormat("Cannot update the template '{0}' as it is currently checked out by '{1}'.", FileSystemLayer.GetFileNameWithoutExtension(documentInfo.Name), documentInfo.Owner.ToString());
					return false;
				}

				// Copy the workflow
				FileSystemLayer.FileCopy(xomlFilename, filename);
				CMSLogger.Logger.Debug(MethodInfo.GetCurrentMethod().ReflectedType.Name + "." + MethodInfo.GetCurrentMethod().Name + " - Created temp file '" + filename + "'");

				RootWorkflowActivity rootActivity = GetRootActivity(filename);
				if (rootActivity == null)
				{
					return false;
				}

				if (!ImportActivities(rootActivity, path, userInfo))
				{
					return false;
				}

				// Remove the read-only attribute
				File.SetAttributes(filename, FileAttributes.Normal);

				// Update the workflow file stored on the workarea with the information from the design UI components and the data from the external data components
				XmlTextWriter xmlTextWriter = new XmlTextWriter(filename, Encoding.Default);
				WorkflowMarkupSerializer serializer = new WorkflowMarkupSerializer();
				serializer.Serialize(xmlTextWriter, rootActivity);
				xmlTextWriter.Close();

				// Checkin the file
				FileTransferClient ftc2 = new FileTransferClient();

				IFileTransferContext context = ftc2.Upload(documentInfo.FSID, documentInfo.InfoID, filename, null);

				context.UniqueName = filename;
				context.FsId = documentInfo.FSID;
				context.InfoId = documentInfo.InfoID;

				// Checkin the updated workflow
				DocumentMgmtSessionSingleton.MasterSession.Checkin(ref documentInfo, context, "Data Management, Imported");

				// Link the imported workflow to the original uid
				return Doc.DataManagement.DocumentDataManagementMgmtSessionSingleton.Instance.Link(orginalUID, version, documentInfo);
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				return false;
			}
			finally
			{
				if (filename != workareaFilename)
				{
					FileSystemLayer.TryDeleteIfExists(filename);
				}
			}
		}

		public static bool ImportWorkflow(string path, int externalDocumentId, ref IDocumentInfo documentInfo, IUserInfo userInfo)
		{
			try
			{
				string xomlFilename = GetWorkflowFilename(path);

				// Extract and store the data related to the original uid in the exported workflow
				string metadataFilename = string.Format("{0}\\{1}.metadata", path, FileSystemLayer.GetFileNameWithoutExtension(xomlFilename));
				ValidateImportFile(metadataFilename);
				StreamReader sr = new StreamReader(metadataFilename);

				string documentName = sr.ReadLine();

				externalDocumentId = Convert.ToInt32(sr.ReadLine());
				int version = Convert.ToInt32(sr.ReadLine());

				string documentPath = sr.ReadLine();

				sr.Close();

				// Check to see if the workflow exists and if so whether it is up to date
				if (Doc.DataManagement.DocumentDataManagementMgmtSessionSingleton.Instance.Contains(externalDocumentId))
				{
					// If the version is the same then there is nothing to do
					if (Doc.DataManagement.DocumentDataManagementMgmtSessionSingleton.Instance.UpToDate(externalDocumentId, version))
					{
						return true;
					}
				}

				// Extract the workflow
				RootWorkflowActivity rootActivity = GetRootActivity(xomlFilename);
				if (rootActivity == null)
				{
					return false;
				}

				if (!ImportActivities(rootActivity, path, userInfo))
				{
					return false;
				}

				// Remove the read-only attribute
				File.SetAttributes(xomlFilename, FileAttributes.Normal);

				// Update the workflow file stored on the workarea with the information from the design UI components and the data from the external data components
				XmlTextWriter xmlTextWriter = new XmlTextWriter(xomlFilename, Encoding.Default);
				WorkflowMarkupSerializer serializer = new WorkflowMarkupSerializer();
				serializer.Serialize(xmlTextWriter, rootActivity);
				xmlTextWriter.Close();

				bool documentLinkExists = Doc.DataManagement.DocumentDataManagementMgmtSessionSingleton.Instance.Contains(externalDocumentId);
				if (documentLinkExists && Doc.DataManagement.DocumentDataManagementMgmtSessionSingleton.Instance.UpToDate(externalDocumentId, version))
				{
					return true;
				}

				// If the document does not exist or the version is incorrect...
				// Check if locked by someone else
				if (!documentLinkExists)
				{
					documentInfo = ImportNewDocument(xomlFilename, userInfo);
				}
				else
				{
					documentInfo = OverwriteDocument(xomlFilename, userInfo);
				}

				if (documentInfo == null)
				{
					CMSLogger.Logger.ErrorFormat("Failed to interpret the data for '{0}'", externalDocumentId);
					return false;
				}

				// Link the imported workflow to the original uid
				return Doc.DataManagement.DocumentDataManagementMgmtSessionSingleton.Instance.Link(externalDocumentId, version, documentInfo);
			}
			catch (InvalidImportException)
			{
				throw;
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				return false;
			}
		}

		/// <summary>
		/// Gets a list of files contained in the template folder of the scenario
		/// </summary>
		public static List<string> GetTemplates(string path)
		{
			string templatePathName = string.Format("{0}\\docs", path);

			if (!FileSystemLayer.DirectoryExists(templatePathName))
			{
				return new List<string>();
			}

			return new List<string>(Directory.GetFiles(templatePathName, "*.data"));
		}

		// Gets the external document ID for a particular workflow scenario
		public static int GetExternalWorkflowDocumentId(string path)
		{
			string xomlFilename = GetWorkflowFilename(path);
			string metadataFilename = string.Format("{0}\\{1}.metadata", path, FileSystemLayer.GetFileNameWithoutExtension(xomlFilename));
			ValidateImportFile(metadataFilename);
			StreamReader sr = new StreamReader(metadataFilename);

			string documentName = sr.ReadLine();

			int externalDocumentId = Convert.ToInt32(sr.ReadLine());
			int version = Convert.ToInt32(sr.ReadLine());

			sr.Close();

			return externalDocumentId;
		}

		// Gets the document name for a particular workflow scenario
		public static string GetExternalWorkflowDocumentName(string path)
		{
			string xomlFilename = GetWorkflowFilename(path);
			string metadataFilename = string.Format("{0}\\{1}.metadata", path, FileSystemLayer.GetFileNameWithoutExtension(xomlFilename));
			ValidateImportFile(metadataFilename);
			StreamReader sr = new StreamReader(metadataFilename);

			string documentName = sr.ReadLine();

			int externalDocumentId = Convert.ToInt32(sr.ReadLine());
			int version = Convert.ToInt32(sr.ReadLine());

			sr.Close();

			return documentName;
		}

		/// <summary>
		/// Imports the template
		/// </summary>
		/// <param name="filename">filename of the template</param>
		public static bool ImportTemplate(string filename, ref int templateId, ref string templateName, IUserInfo userInfo)
		{
			int templateUID = Convert.ToInt32(FileSystemLayer.GetFileNameWithoutExtension(filename));
			string metadataFilename = string.Format("{0}\\{1}.metadata", Path.GetDirectoryName(filename), FileSystemLayer.GetFileNameWithoutExtension(filename));
			ValidateImportFile(metadataFilename);
			StreamReader sr = new StreamReader(metadataFilename);

			string documentName = sr.ReadLine();
			int originalUid = Convert.ToInt32(sr.ReadLine());
			int version = Convert.ToInt32(sr.ReadLine());

			string documentPath = sr.ReadLine();
			sr.Close();

			bool documentLinkExists = Doc.DataManagement.DocumentDataManagementMgmtSessionSingleton.Instance.Contains(templateUID);
			if (documentLinkExists)
			{
				if (Doc.DataManagement.DocumentDataManagementMgmtSessionSingleton.Instance.UpToDate(templateUID, version))
				{
					IDocumentInfo documentInfo = Doc.DataManagement.DocumentDataManagementMgmtSessionSingleton.Instance.Get(templateUID);
					templateId = documentInfo.ID;
					templateName = documentInfo.Name;

					return true;
				}
			}

			IDocumentInfo documentInfo2;
			if (!documentLinkExists)
			{
				documentInfo2 = ImportNewDocument(filename, userInfo);
			}
			else
			{
				documentInfo2 = OverwriteDocument(filename, userInfo);
			}

			if (documentInfo2 == null)
			{
				CMSLogger.Logger.ErrorFormat("Failed to interpret the data for '{0}'", filename);
				return false;
			}

			// Link the imported workflow to the original uid
			Doc.DataManagement.DocumentDataManagementMgmtSessionSingleton.Instance.Link(templateUID, version, documentInfo2);

			templateId = documentInfo2.ID;
			templateName = documentInfo2.Name;

			return true;
		}

		/// <summary>
		/// Exports the template document as .xoml file into the path
		/// </summary>
		/// <param name="path">The path to export to</param>
		/// <param name="documentInfo">The template document information</param>
		public static bool ExportTemplate(string path, IDocumentInfo documentInfo)
		{
			// Export the workflow associated with the template
			string templatePathName = string.Format("{0}\\docs\\{1}.data", path, documentInfo.ID);
			if (FileSystemLayer.FileExists(templatePathName))
			{
				return true;
			}

			FileSystemLayer.GetOrCreateDirectory(string.Format("{0}\\docs", path));

			FileTransferClient fileTransferClient = new FileTransferClient();
			fileTransferClient.Download(documentInfo.FSID, documentInfo.InfoID, documentInfo.ID, documentInfo.Version, templatePathName, null);

			FileSystemLayer.SetFileCreationTime(templatePathName, documentInfo.Created);
			FileSystemLayer.SetFileLastWriteTime(templatePathName, documentInfo.Modified);

			FileSystemLayer.SetFileToReadOnly(templatePathName);

			IDocumentLibraryInfo libraryInfo = DocumentLibraryUtil.Instance.Session.FindByPrimaryKey(documentInfo.InfoID);
			if (libraryInfo == null)
			{
				CMSLogger.Logger.ErrorFormat("Template is not defined within a Libary {0}", documentInfo.InfoID.ToString());
				return false;
			}

			// Create the meta-data file that contains the description of the workflow i.e. Name, orginal uid, version and the document path in the document library
			StreamWriter sw = new StreamWriter(string.Format("{0}\\docs\\{1}.metadata", path, documentInfo.ID));
			sw.WriteLine(documentInfo.Name);
			sw.WriteLine(documentInfo.ID);
			sw.WriteLine(documentInfo.Version);
			sw.WriteLine(string.Format(@"{0}\{1}", libraryInfo.Name, DocumentFolderMgmtSessionSingleton.Instance.GetFolderPath(documentInfo.FolderID).ToString()));
			sw.Close();

			return true;
		}

		public static List<string> GetReports(string path)
		{
			string reportsPathName = string.Format("{0}\\{1}", path, "reports");

			if (!FileSystemLayer.DirectoryExists(reportsPathName))
			{
				return new List<string>();
			}

			return new List<string>(Directory.GetFiles(reportsPathName, "*.data"));
		}

		// Imports a report
		public static bool ImportReport(string filename, ref int reportId, ref string reportName, IUserInfo userInfo)
		{
			int originalReportId = Convert.ToInt32(FileSystemLayer.GetFileNameWithoutExtension(filename));

			FileStream s = File.OpenRead(filename);
			BinaryFormatter bf = BinaryFormatterUtil.GetBinaryFormatter();
			IReportInfo reportInfo = bf.Deserialize(s) as IReportInfo;
			s.Close();

			if (reportInfo == null)
				return false;

			// Make a copy of the report
			reportInfo = ReportsUtil.Instance.CopyReport(reportInfo);

			// If the report has been imported previously then update the existing version
			bool reportIdPresent = ReportsUtil.Instance.DataManagement.Contains(originalReportId);
			reportInfo.ID = reportIdPresent ? ReportsUtil.Instance.DataManagement.GetInternal(originalReportId) : -1;

			// Save the report
			if (!ReportsUtil.Instance.Session.Save(ref reportInfo))
				return false;

			// Link the report ids
			if (!ReportsUtil.Instance.DataManagement.Link(originalReportId, reportInfo.ID))
				return false;

			reportId = reportInfo.ID;
			reportName = reportInfo.Name;

			return true;
		}

		// Exports a report
		public static bool ExportReport(string path, IReportInfo reportInfo)
		{
			// Export the report as a file
			string filename = string.Format("{0}\\reports\\{1}.data", path, reportInfo.ID);

			if (FileSystemLayer.FileExists(filename))
			{
				return true;
			}

			FileSystemLayer.GetOrCreateDirectory(string.Format(@"{0}\reports", path));

			FileStream s = File.OpenWrite(filename);
			BinaryFormatter bf = BinaryFormatterUtil.GetBinaryFormatter();
			bf.Serialize(s, reportInfo);
			s.Flush();
			s.Close();

			return true;
		}

		public static string GetWorkflowFilename(string path)
		{
			try
			{
				string[] files = Directory.GetFiles(path, "*.workflow");
				return files.Length == 1 ? files[0] : string.Empty;
			}
			catch (Exception)
			{
				return string.Empty;
			}
		}

		private static IDocumentInfo ImportNewDocument(string data, IUserInfo userInfo)
		{
			IDocumentLibraryInfo libraryInfo = null;
			IFolderInfo folderInfo = null;

			// First try to create the library and folder
			if (!ImportLibraryAndFolder(data, ref libraryInfo, ref folderInfo, userInfo))
			{
				return null;
			}

			// Get the internal info
			StreamReader sr = new StreamReader(string.Format("{0}\\{1}.metadata", Path.GetDirectoryName(data), FileSystemLayer.GetFileNameWithoutExtension(data)));

			string documentName = sr.ReadLine();
			int orginalUID = Convert.ToInt32(sr.ReadLine());
			int version = Convert.ToInt32(sr.ReadLine());
			string documentPath = sr.ReadLine();

			sr.Close();

			IDocumentInfo documentInfo = new DocumentInfo(null, true);
			documentInfo.ID = DocumentMgmtSessionSingleton.MasterSession.GetUID;
			documentInfo.InfoID = libraryInfo.ID;
			documentInfo.FSID = libraryInfo.ID;
			documentInfo.Created = FileSystemLayer.GetFileCreationTime(data);
			documentInfo.Modified = FileSystemLayer.GetFileLastWriteTime(data);
			documentInfo.Name = documentName;
			documentInfo.FolderID = folderInfo.ID;
			documentInfo.OwnerSite = 0;
			documentInfo.MasterSite = 0;
			documentInfo.Size = FileSystemLayer.GetFileSize(data);

			// Upload the file
			IFileTransferContext context = new FileTransferContext();
			FileTransferClient ftc = new FileTransferClient();
			context = ftc.Upload(data, null);

			context.UniqueName = documentInfo.Name;
			context.FsId = documentInfo.FSID;
			context.InfoId = documentInfo.InfoID;

			DocumentMgmtSessionSingleton.MasterSession.Import(ref documentInfo, context, "Library Template", true);

			return documentInfo;
		}

		private static IDocumentInfo OverwriteDocument(string filename, IUserInfo userInfo)
		{
			int templateUID = Convert.ToInt32(FileSystemLayer.GetFileNameWithoutExtension(filename));
			StreamReader sr = new StreamReader(string.Format("{0}\\{1}.metadata", Path.GetDirectoryName(filename), FileSystemLayer.GetFileNameWithoutExtension(filename)));

			string documentName = sr.ReadLine();

			int orginalUID = Convert.ToInt32(sr.ReadLine());
			int version = Convert.ToInt32(sr.ReadLine());

			string documentPath = sr.ReadLine();

			sr.Close();

			IDocumentInfo documentInfo = Doc.DataManagement.DocumentDataManagementMgmtSessionSingleton.Instance.Get(templateUID);

			if (documentInfo == null)
			{
				CMSLogger.Logger.ErrorFormat("The document {0} is invalid.", documentName);
				return null;
			}

			if (documentInfo.Owner != -1 && documentInfo.Owner != userInfo.ID)
			{
				CMSLogger.Logger.ErrorFormat("The document {0} is currently being modified.", documentInfo.Name);
				return null;
			}

			if (documentInfo.Owner == userInfo.ID && !FenroRaConfigKeys.VerifyDocumentIsOnCurrentMachine(documentInfo.OwnerMachine))
			{
				CMSLogger.Logger.ErrorFormat("The document {0} is currently being modified by you on another machine.", documentInfo.Name);
				return null;
			}

			// Checkout the document if it is not locked.
			if (documentInfo.Owner == -1)
			{
				if (!DocumentMgmtSessionSingleton.MasterSession.Checkout(ref documentInfo, System.Environment.MachineName))
				{
					CMSLogger.Logger.ErrorFormat("Failed to Checkout the document {0}", documentInfo.Name);
					return null;
				}
			}

			// Update the Modified Date and Document Name
			documentInfo.Modified = FileSystemLayer.GetFileLastWriteTime(filename);
			documentInfo.Name = documentName;
			documentInfo.Size = FileSystemLayer.GetFileSize(filename);

			// Upload the file
			IFileTransferContext context = new FileTransferContext();
			FileTransferClient ftc = new FileTransferClient();
			context = ftc.Upload(filename, null);

			context.UniqueName = documentInfo.Name;
			context.FsId = documentInfo.FSID;
			context.InfoId = documentInfo.InfoID;

			// Checkin the updated document
			DocumentMgmtSessionSingleton.MasterSession.Checkin(ref documentInfo, context, "Template Update");

			return documentInfo;
		}

		private static bool ImportLibraryAndFolder(string data, ref IDocumentLibraryInfo libraryInfo, ref IFolderInfo folderInfo, IUserInfo userInfo)
		{
			// Get the internal info
			StreamReader sr = new StreamReader(string.Format("{0}\\{1}.metadata", Path.GetDirectoryName(data), FileSystemLayer.GetFileNameWithoutExtension(data)));

			string documentName = sr.ReadLine();

			int orginalUID = Convert.ToInt32(sr.ReadLine());
			int version = Convert.ToInt32(sr.ReadLine());

			string documentPath = sr.ReadLine();

			sr.Close();

			// Check that there are enough parts to the document path
			string[] documentPaths = documentPath.Split('\\');
			if (documentPaths.Length < 2)
			{
				CMSLogger.Logger.ErrorFormat("The document path information is invalid '{0}'", documentPath);
				return false;
			}

			// Locate the library
			List<IDocumentLibraryInfo> libraries = DocumentLibraryUtil.Instance.Session.FindAll();
			foreach (IDocumentLibraryInfo l in libraries)
			{
				if (string.Compare(documentPaths[0], l.Name, true) == 0)
				{
					libraryInfo = l;
					break;
				}
			}

			// Create the library if it is not found
			if (libraryInfo == null)
			{
				libraryInfo = DocumentLibraryUtil.Instance.Session.MakeDocumentLibraryInstance();
				libraryInfo.Name = documentPaths[0];
				libraryInfo.HasTags = true;     // Default to on
				libraryInfo.IsPublic = true;    // Default to on
				libraryInfo.IsFeature = false;  // Default to off
				libraryInfo.Owners = AdminRoles;
				if (!DocumentLibraryUtil.Instance.Session.Create(ref libraryInfo, userInfo))
				{
					CMSLogger.Logger.ErrorFormat("It was not possible to create the Library '{0}'", documentPaths[0]);
					return false;
				}
			}

			// Locate the folder
			List<IFolderInfo> folders = DocumentFolderMgmtSessionSingleton.Instance.GetRootFolders(libraryInfo.ID);
			int parentFolderId = -1;

			for (int folderPathIndex = 1; folderPathIndex < documentPaths.Length; folderPathIndex++)
			{
				if (string.IsNullOrEmpty(documentPaths[folderPathIndex]))
				{
					continue;
				}

				folderInfo = GetFolder(parentFolderId, folders, documentPaths[folderPathIndex], libraryInfo, userInfo);
				if (folderInfo == null)
				{
					CMSLogger.Logger.ErrorFormat("It was not possible to create the folder path '{0}'", documentPath);
					return false;
				}

				parentFolderId = folderInfo.ID;
				folders = DocumentFolderMgmtSessionSingleton.Instance.GetSubFolders(folderInfo.ID);
			}

			return true;
		}

		/// <summary>
		/// Reads the xoml file and extract the root activity component
		/// </summary>
		/// <param name="xomlFilename">path to the xoml file</param>
		/// <returns><seealso cref="RootWorkflowActivity"/> component contained within the xoml file</returns>
		private static RootWorkflowActivity GetRootActivity(string xomlFilename)
		{
			if (!File.Exists(xomlFilename))
			{
				return null;
			}

			// Do a preliminary deserialization of the workflow
			try
			{
				// Use the WorkflowMarkupSerialization to handle spaces embeded into attributes
				WorkflowMarkupSerializer serializer = new WorkflowMarkupSerializer();
				XmlReader reader = new XmlTextReader(xomlFilename);
				RootWorkflowActivity rootActivity = serializer.Deserialize(reader) as RootWorkflowActivity;
				reader.Close();

				if (rootActivity == null)
				{
					CMSLogger.Logger.Error(string.Format("Failed to deserialize {0}.", Path.GetFileName(xomlFilename)));
					return null;
				}

				return rootActivity;
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				return null;
			}
		}

		private static void ValidateImportFile(string fileName)
		{
			if (!File.Exists(fileName))
			{
				throw new InvalidImportException("Expected file is missing - " + fileName);
			}
		}

		private static IFolderInfo GetFolder(int parentFolderId, List<IFolderInfo> folders, string folderName, IInfo info, IUserInfo userInfo)
		{
			foreach (IFolderInfo folder in folders)
			{
				if (string.Compare(folder.Name, folderName, true) == 0)
				{
					return folder;
				}
			}

			if (parentFolderId == -1)
			{
				return DocumentFolderMgmtSessionSingleton.Instance.CreateRootFolder(info.ID, folderName, false);
			}

			return DocumentFolderMgmtSessionSingleton.Instance.CreateSubFolder(parentFolderId, folderName);
		}

		private static List<UserRoleInfo> AdminRoles
		{
			get
			{
				// Find any roles with the term 'administrator' in the name
				IUserMgmtSession session = SessionResolver.Resolve(typeof(IUserMgmtSession), "UserMgmtSession") as IUserMgmtSession;

				ArrayList roles = IteratorUtil.GetAllAndRelease(session.GetAllUserRoles());
				List<UserRoleInfo> adminRoles = new List<UserRoleInfo>();

				foreach (UserRoleInfo role in roles)
				{
					if (role.Name.ToLower().IndexOf("administrator") == -1)
					{
						continue;
					}

					adminRoles.Add(role);
				}

				return adminRoles;
			}
		}
	}
}
