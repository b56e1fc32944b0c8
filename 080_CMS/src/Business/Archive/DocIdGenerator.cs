/*
 * Turns a document and its user into a map of tag names to replacement text, then writes that text
 * into the archived Word file. DocIdGenerator builds the generator named by the "cms.doc.id.gen"
 * app setting through reflection on first use of Instance. If that setting is empty or
 * construction fails, HasGenerator is false and InsertIdIntoDocument throws. Insertion replaces
 * the tags, saves a copy in the archive folder, copies it back over the archive file, deletes the
 * copy and restores the original attributes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Aspose.Words.Drawing;
using CMS.Config;
using CMS.Business.Doc;
using CMS.Business.Util;
using CMS.Business.User;
using CMS.Business.Word;

namespace CMS.Business.Archive
{
	public abstract class ADocIdGenerator : IDocumentIdGenerator
	{
		protected const string DEFAULT_REPLACEMENT_TAG = "DocumentId";

		public abstract Dictionary<string, string> GenerateIds(IDocumentInfo docInfo, IUserInfo userInfo);
		public virtual string[] GetTags()
		{
			return new string[]{DEFAULT_REPLACEMENT_TAG};
		}
	}
		
	public class UserDocIdGenerator : ADocIdGenerator
	{
		/// <summary>
		/// Doubled braces are literal, so initials "AB", name "x.doc" and ID 7 give "{AB:x.doc/7}".
		/// Each constructor replaces this static from configuration, passing its current value as
		/// the fallback, so all instances share the last value read.
		/// </summary>
		private static string ID_FORMAT = @"{{{0}:{1}/{2}}}";
		private const string FORMAT_CONFIG_KEY = @"cms.doc.id.user.format";

		private const string USER_INITIALS_TAG = @"UserInitials";
		private const string USER_NAME_TAG = @"UserName";
		private const string USER_WORK_PHONE_NUMBER_TAG = @"UserWorkPhoneNumber";


		public UserDocIdGenerator()
		{
			ID_FORMAT = CMSConfigurationSettings.GetConfigString(FORMAT_CONFIG_KEY, ID_FORMAT);
		}

		public override string[] GetTags()
		{
			return new string[] {DEFAULT_REPLACEMENT_TAG, USER_INITIALS_TAG, USER_NAME_TAG, USER_WORK_PHONE_NUMBER_TAG};
		}

		public override Dictionary<string, string> GenerateIds(IDocumentInfo docInfo, IUserInfo userInfo)
		{
			Dictionary<string, string> idTags = new Dictionary<string, string>();
			idTags.Add(DEFAULT_REPLACEMENT_TAG, string.Format(ID_FORMAT, userInfo.Initials, docInfo.Name, docInfo.ID));
			idTags.Add(USER_INITIALS_TAG, userInfo.Initials);
			idTags.Add(USER_NAME_TAG, userInfo.FriendlyName);
			idTags.Add(USER_WORK_PHONE_NUMBER_TAG, userInfo.WorkPhoneNumber);
			return idTags;
		}
	}

	public class DefaultDocIdGenerator : ADocIdGenerator
	{
		/// <summary>
		/// With the default "{0}" the id text is just the document ID, e.g. 7 gives "7".
		/// </summary>
		private static string ID_FORMAT = @"{0}";
		private const string FORMAT_CONFIG_KEY = @"cms.doc.id.default.format";

		public DefaultDocIdGenerator()
		{
			ID_FORMAT = CMSConfigurationSettings.GetConfigString(FORMAT_CONFIG_KEY, ID_FORMAT);
		}

		public override Dictionary<string, string> GenerateIds(IDocumentInfo docInfo, IUserInfo userInfo)
		{
			Dictionary<string, string> idTags = new Dictionary<string, string>();
			idTags.Add(DEFAULT_REPLACEMENT_TAG, string.Format(ID_FORMAT, docInfo.ID));
			return idTags;
		}
	}


	/// <summary>
	/// Container for document id generator
	/// </summary>
	public class DocIdGenerator
	{
		private static DocIdGenerator _instance = null;
		private const string GEN_CLASS_CONFIG_KEY = "cms.doc.id.gen";

		private IDocumentIdGenerator _docIdGenerator = null;

		private DocIdGenerator()
		{
			try
			{
				string genClassType = CMSConfigurationSettings.AppSettings[GEN_CLASS_CONFIG_KEY];
				if (!string.IsNullOrEmpty(genClassType))
				{
					// throwOnError true makes an unknown type name throw, so the failure is logged
					// and the generator stays null.
					var type = Type.GetType(genClassType, true);
					_docIdGenerator = (IDocumentIdGenerator) Activator.CreateInstance(type);
				}
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error("Failed to construct document id generator ", e);
			}
		}

		public static DocIdGenerator Instance
		{
			get
			{
				// Created on first access, which is when the configuration read and reflection
				// run.
				if (_instance == null)
				{
					_instance = new DocIdGenerator();
				}
				return _instance;
			}
		}

		public bool HasGenerator()
		{
			return _docIdGenerator != null;
		}

		/// <summary>
		/// Inserts id into document
		/// </summary>
		/// <param name="docInfo"></param>
		public void InsertIdIntoDocument(IDocumentInfo docInfo, IUserInfo userInfo)
		{
			if (_docIdGenerator == null)
			{
				throw new Exception("No document present to generate document IDs");
			}

			if (docInfo == null || userInfo == null)
			{
				throw new ArgumentNullException();
			}

			// Only .dot, .doc and .docx names, in any letter case, are processed; other extensions
			// return without touching the file.
			string extension = Path.GetExtension(docInfo.Name).ToLower();
			switch (extension)
			{
				case ".dot":
				case ".doc":
				case ".docx":
					Dictionary<string, string> idTags = _docIdGenerator.GenerateIds(docInfo, userInfo);
					// A generator that returns no tags leaves the archive file unchanged.
					if (idTags == null || idTags.Count == 0)
					{
						return;
					}
					// filename is the stored archive file for this version; the tags are written
					// into a copy named after the document, which is then copied back over it.
					string filename = ServerDocumentHelper.GetArchiveLocation(docInfo.FSID, docInfo.InfoID, docInfo.ID, docInfo.Version);
					string outputDir = ServerDocumentHelper.MakeArchivePath(docInfo.FSID, docInfo.InfoID);
					string finalDocumentFilename = outputDir + docInfo.Name;
					// Attributes are saved before being reset to normal so the finally block can
					// restore them, even when replacing fails.
					FileAttributes fileAttributes = System.IO.File.GetAttributes(filename);

					FileSystemLayer.SetFileToNormalAttribute(filename);
					var stream = FileSystemLayer.OpenForReadWrite(filename);
					try
					{
						var document = new Aspose.Words.Document(stream);
						AsposeWordHelper.Instance.ReplaceTags(document, idTags);
						document.Save(finalDocumentFilename);
						// Closed before the copy so the archive file is no longer open when it is
						// overwritten; the close in finally covers loading or saving throwing.
						stream.Close();
						FileSystemLayer.FileCopy(finalDocumentFilename, filename);
						FileSystemLayer.DeleteIfExists(finalDocumentFilename);
					}
					finally
					{
						stream.Close();
						File.SetAttributes(filename, fileAttributes);
					}
					break;
			}
		}

	}


}
