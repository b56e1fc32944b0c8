/*
 * Assembles new archive documents from library template documents, compiles documents, and keeps a
 * per-thread stack of document IDs that guards against runaway recursive processing. Assembly
 * resolves the source documents, lets the file-type handler for the first one build a temporary
 * file, creates or clones a document record, imports and checks it out, runs text substitution,
 * copies the sources' meta tags and checks the result back in. Compilation interprets a private
 * temp copy locally and, for a final compile, uploads the file for a remote compile. The static
 * DocumentStack is keyed by managed thread ID and is reset on the current thread at the start and
 * end of each assembly or text-substitution call.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Cache;
using CMS.Config;
using CMS.Business.Exceptions;
using CMS.Business.Tag.Language;
using CMS.Business.Util;
using CMS.Business.Doc;
using CMS.Business.Tag;
using CMS.Business.Doc.Transfer;
using CMS.Business.Doc.Impl;
using CMS.Business.Tag.Language.Standard;
using CMS.Business.User;
using CMS.Data.Doc;
using CMS.Ui.Doc;
using CMS.Business.Security.Shared;

namespace CMS.Business.Archive
{
    /// <summary>
    /// Single shared factory: the constructor is private and the only instance is created by the
    /// static field initializer.
    /// </summary>
    public class AssembledDocumentFactory
    {
        /// <summary>
        /// Returns the one object created in the field initializer; there is no lazy creation or
        /// locking.
        /// </summary>
        public static AssembledDocumentFactory Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Indexer assignment adds or overwrites, so this discards whatever IDs the current thread
        /// left on its stack and starts it empty. Any exception is logged and not rethrown.
        /// </summary>
        public static void ResetDocumentStack()
        {
            try
            {
                DocumentStack[Thread.CurrentThread.ManagedThreadId] = new Stack<int>();
            }
            catch (Exception exception)
            {
                CMSLogger.Logger.Error(exception);
            }
        }

        /// <summary>
        /// Creates the current thread's stack on first use, then pushes the document ID. No
        /// recursion check is made here; SafePushDocumentToStack adds that.
        /// </summary>
        public static void PushDocumentToStack(IDocumentInfo documentInfo)
        {
            int id = Thread.CurrentThread.ManagedThreadId;
            if (!DocumentStack.ContainsKey(id))
                ResetDocumentStack();

            DocumentStack[id].Push(documentInfo.ID);
        }

        /// <summary>
        /// Pops only when the top of the stack is this document's ID, so a mismatched or repeated
        /// pop leaves the stack unchanged, and an empty stack is a no-op.
        /// </summary>
        public static void PopDocumentFromStack(IDocumentInfo documentInfo)
        {
            int id = Thread.CurrentThread.ManagedThreadId;
            if (!DocumentStack.ContainsKey(id))
                ResetDocumentStack();

            if (DocumentStack[id].Count != 0)
            {
                if (DocumentStack[id].Peek() == documentInfo.ID)
                    DocumentStack[id].Pop();
            }
        }

        /// <summary>
        /// First asks the runtime whether enough execution stack remains; if not, it logs and
        /// returns false without pushing anything. Otherwise the ID is pushed and the recursion
        /// check decides the result. When that check fails, the ID stays pushed, so callers still
        /// need the matching pop.
        /// </summary>
        public static bool SafePushDocumentToStack(IDocumentInfo documentInfo)
        {
            int id = Thread.CurrentThread.ManagedThreadId;

            try
            {
                RuntimeHelpers.EnsureSufficientExecutionStack();
            }
            catch (InsufficientExecutionStackException ex)
            {
                CMSLogger.Logger.Error(ex);
                return false;
            }

            if (!DocumentStack.ContainsKey(id))
                ResetDocumentStack();

            PushDocumentToStack(documentInfo);
            return SafeToUseDocumentStack(documentInfo);
        }

        /// <summary>
        /// Needs the current thread's stack to exist, which the push methods ensure. The
        /// documentInfo argument is used only in the log message; the check looks at every ID on
        /// the stack.
        /// </summary>
        public static bool SafeToUseDocumentStack(IDocumentInfo documentInfo)
        {
            int id = Thread.CurrentThread.ManagedThreadId;
            Dictionary<int, int> frequency = new Dictionary<int, int>();
            // Counts how many times each ID appears on the stack.
            foreach (int docid in DocumentStack[id])
            {
                if (!frequency.ContainsKey(docid))
                    frequency[docid] = 0;
                frequency[docid]++;
            }

            // Sums the counts of the IDs that appear more than once; IDs seen once add nothing.
            // Example: stack 5,5,5,7,9,9 gives 5→3, 7→1, 9→2, so the total is 3+2=5, which is safe
            // against the default limit of 100.
            int maxInstances = 0;
            foreach (int key in frequency.Keys)
                if (frequency[key] > 1)
                    maxInstances += frequency[key];

            bool safe = maxInstances <= DocumentStackMaxRecursion;
            if (!safe)
            {
                CMSLogger.Logger.ErrorFormat
                    ("Maximum single thread recusive call to {0}:{1} detected",
                     documentInfo.ID,
                     documentInfo.Name
                    );
            }
            return safe;
        }

        /// <summary>
        /// Builds "&lt;base&gt;\Preprocessed&lt;version&gt;", where base is the primary archive on
        /// the server side and the configured workarea root elsewhere, and version comes from
        /// configuration with a default of "2". For example, base C:\Archive gives
        /// C:\Archive\Preprocessed2. The path goes through GetOrCreateDirectory and its full name
        /// is returned.
        /// </summary>
        public static string PreprocessedRoot
        {
            get
            {
                return FileSystemLayer.GetOrCreateDirectory
                    (string.Format("{0}\\Preprocessed{1}",
                                    ExecutionSpace.ServerSide
                                        ? ServerDocumentHelper.PrimaryArchive
                                        : CMSConfigurationSettings.GetConfigString("cms.workarea.root", string.Empty),
                                    CMSConfigurationSettings.GetConfigString("cms.preprocess.directory.version", "2")
                    )).FullName;
            }
        }

        /// <summary>
        /// An empty prefix makes the pattern "*.preprocessed", which matches every preprocessed
        /// file in the root.
        /// </summary>
        public static void PurgePreprocessedFiles()
        {
            PurgePreprocessedFiles(string.Empty);
        }

        /// <summary>
        /// Uses the prefix "&lt;id&gt;." so that document 42 matches "42.*.preprocessed" but not
        /// files of document 420.
        /// </summary>
        public static void PurgePreprocessedFiles(int documentId)
        {
            PurgePreprocessedFiles(string.Format("{0}.", documentId));
        }

        /// <summary>
        /// Each deletion has its own try block, so one file that can't be deleted is logged and the
        /// rest are still removed. Nothing is done when the root directory is absent.
        /// </summary>
        public static void PurgePreprocessedFiles(string instance)
        {
            string root = PreprocessedRoot;
            if (FileSystemLayer.DirectoryExists(root))
            {
                // GetFiles returns file paths, not directories, despite the variable names.
                string[] directories = System.IO.Directory.GetFiles(root, string.Format("{0}*.preprocessed", instance));
                foreach (string dir in directories)
                {
                    try
                    {
                        FileSystemLayer.DeleteIfExists(dir);
                    }
                    catch (Exception ex)
                    {
                        CMSLogger.Logger.Error(ex);
                    }
                }
            }
        }

        /// <summary>
        /// On the server side this returns the archive location directly and copies nothing.
        /// Elsewhere it returns the current user's workarea path and downloads the file there only
        /// when it is not already present.
        /// </summary>
        public static string DownloadDocument(IDocumentInfo documentInfo)
        {
            if (ExecutionSpace.ServerSide)
            {
                return ServerDocumentHelper.GetArchiveLocation
                    (
                        documentInfo.FSID,
                        documentInfo.InfoID,
                        documentInfo.ID,
                        documentInfo.Version
                    );
            }

            // Interning makes equal paths share one string instance, so the lock below serialises
            // concurrent downloads of the same file within this process.
            string localFilename = String.Intern(
                DocPathFormatter.MakeCurrentWorkareaLocation(documentInfo, AuthenticatedUserId.LoggedOnUserId));

            lock (localFilename)
            {
                // Already exists
                if (FileSystemLayer.FileExists(localFilename))
                    return localFilename;

                FileTransferClient client = new FileTransferClient();
                client.Download(
                    documentInfo.FSID,
                    documentInfo.InfoID,
                    documentInfo.ID,
                    documentInfo.Version,
                    localFilename,
                    null);

                // After download, the local file's creation and write times are set to the
                // document's Created and Modified values, and the file is made read-only.
                FileSystemLayer.SetFileCreationTime(localFilename, documentInfo.Created);
                FileSystemLayer.SetFileLastWriteTime(localFilename, documentInfo.Modified);
                FileSystemLayer.SetFileToReadOnly(localFilename);

                return localFilename;
            }
        }

        /// <summary>
        /// Item2 is true only when a new temp file was created here: on the server with encryption
        /// enabled, the fetched archive file is decrypted into a temp file with the same extension.
        /// In every other case the path comes from DownloadDocument and Item2 is false, so callers
        /// can tell whether the returned file is theirs to delete.
        /// </summary>
        public static Tuple<string, bool> DownloadOrDecryptDocument(IDocumentInfo documentInfo)
        {
            if (ExecutionSpace.ServerSide && CryptoLayer.EncryptionEnabled)
            {
                string encryptedFile = DocumentArchiveAccessManager.Instance.Fetch(documentInfo);
                string localFilename = FileSystemLayer.GetTempFileName (FileSystemLayer.GetExtension (encryptedFile));
                CryptoLayer.DecryptFile(encryptedFile, localFilename);
                CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + localFilename + "'");
                return new Tuple<string, bool>(localFilename, true);
            }

            return new Tuple<string, bool>(DownloadDocument(documentInfo), false);
        }

        /// <summary>
        /// Prefix given to renamed output when an .oft or .pelf template is assembled.
        /// </summary>
        private string draft = "DRAFT - ";

        private AssembledDocumentFactory()
        {
        }

        /// <summary>
        /// Delegates unchanged to _CompileDocument, for callers that already know the local file
        /// path.
        /// </summary>
        public bool CompileDocument
            (
            IDocumentInfo documentInfo,
            ref List<ICompilerOutput> output,
            bool final,
            string filename
            )
        {
            return _CompileDocument(documentInfo, ref output, final, filename);
        }


        /// <summary>
        /// A missing file is logged and returns false. The local phase copies the file into a
        /// GUID-named temp directory, interprets that copy with an empty tag dictionary and appends
        /// the compiler messages to output. Exceptions there are logged and swallowed, and the temp
        /// copy is deleted in the finally block.
        /// </summary>
        public bool _CompileDocument
            (
            IDocumentInfo documentInfo,
            ref List<ICompilerOutput> output,
            bool final,
            string filename
            )
        {
            if (!FileSystemLayer.FileExists (filename))
            {
                CMSLogger.Logger.Error (string.Format ("Local workarea filename does not exist for {0}:{1}", documentInfo.ID, documentInfo.Name));
                return false;
            }

            string localCopy = string.Empty;
            try
            {
                localCopy = FileSystemLayer.CombinePaths (FileSystemLayer.GetTempPath (Guid.NewGuid ().ToString ()), FileSystemLayer.GetFileName (filename));
                FileSystemLayer.FileCopy (filename, localCopy);
                CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + localCopy + "'");

                CMSLogger.Logger.Debug (string.Format ("Compiling Locally {0}:{1}", documentInfo.ID, documentInfo.Name));
                TagDocumentInterpreterManager tagIntManager = new TagDocumentInterpreterManager (new Dictionary<int, List<ITag>> (), documentInfo);
                tagIntManager.Interpret (localCopy);
                CMSLogger.Logger.Debug (string.Format ("Local Compilation Completed {0}:{1}", documentInfo.ID, documentInfo.Name));
                output.AddRange (tagIntManager.CompilerOutput);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error (ex);
            }
            finally
            {
                FileSystemLayer.TryDeleteIfExists (localCopy);
            }

            // A non-final compile stops here. It reports success when output has no errors, and
            // output also includes any entries the caller passed in.
            if (!final)
                return !CompilerOutput.HasErrors (output);

            // A final compile discards the local results, uploads the original file and returns
            // the remote compile's result, with output filled by that compile.
            output.Clear ();
            CMSLogger.Logger.Debug (string.Format ("Compiling Remotely {0}:{1}", documentInfo.ID, documentInfo.Name));
            FileTransferClient client = new FileTransferClient (false);
            IFileTransferContext context = client.Upload (filename, null);

            bool ret = DocumentLibraryUtil.Instance.Assembly.Compile (documentInfo, context, ref output, final);
            CMSLogger.Logger.Debug (string.Format ("Remote Compilation Completed {0}:{1}", documentInfo.ID, documentInfo.Name));
            return ret;
        }

        /// <summary>
        /// Derives the non-versioned workarea path from the FSID, InfoID, ID and Name. Any
        /// exception is turned into a single error entry carrying the exception message, and the
        /// method returns false.
        /// </summary>
        public bool CompileDocument(
            IDocumentInfo documentInfo,
            ref List<ICompilerOutput> output,
            bool final)
        {
            try
            {
                CMSLogger.Logger.Debug (string.Format ("Compiling Document {0}:{1}", documentInfo.ID, documentInfo.Name));
                string filename = DocPathFormatter.MakeNonVersionedWorkareaLocation (
                    documentInfo.FSID,
                    documentInfo.InfoID,
                    documentInfo.ID,
                    documentInfo.Name
                    );

                return _CompileDocument(
                            documentInfo,
                            ref output,
                            final,
                            filename);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error (ex);
                output.Add (new CompilerOutput (CompilerOutputType.Error, string.Empty, ex.Message));
                return false;
            }
        }

        /// <summary>
        /// Has three outcomes: the path of the assembled and substituted temp file, an empty string
        /// when text substitution fails, or null when there are no resolved documents or an
        /// exception occurs. The document stack is reset before and after, so entries pushed during
        /// assembly don't carry over to the next use of this thread.
        /// </summary>
        public string AssembleDocument
            (
            List<IDocumentInfo> documents,
            List<ITag> tags,
            int userId
            )
        {
            int id = Thread.CurrentThread.ManagedThreadId;

            try
            {
                ResetDocumentStack();

                documents = DocumentLibraryUtil.Instance.ResolveDocuments(documents);
                if (documents == null || documents.Count == 0)
                {
                    return null;
                }

                // The handler for the first document's type assembles the whole list, with invalid
                // IDs for the file system and info because no archive location is involved here.
                string tempProcessedFile = DocumentAssemblyFileTypeHandlerManager.Instance[documents[0]].DoAssembly(
                    InfoBase.INVALID_ID,
                    InfoBase.INVALID_ID,
                    documents);

                // Passed by ref, so the substitution may replace tempProcessedFile with a
                // different path.
                if (!new DocumentAssemblyAsposeWordsFileTypeHandler().DoTextSubstitution(ref tempProcessedFile, documents[0], tags))
                    return string.Empty;

                return tempProcessedFile;

            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return null;
            }
            finally
            {
                ResetDocumentStack();
            }
        }

        /// <summary>
        /// Creates and checks in a new archive document and returns its record, or null when
        /// resolution yields nothing or assembly produces no file. Document resolution runs before
        /// the try block, so its exceptions propagate as-is. Later failures are logged and rethrown
        /// as CMSException; steps already done, such as import and checkout, are not undone in the
        /// catch block.
        /// </summary>
        public IDocumentInfo AssembleDocument
            (
            List<IDocumentInfo> documents,
            string documentName,
            int infoId,
            int fsId,
            IFolderInfoDescriptor folderDes,
            List<ITag> tags,
            int userId
            )
        {
            documents = DocumentLibraryUtil.Instance.ResolveDocuments(documents);
            // The extension is taken from the requested name before any tag substitution changes
            // the name; it decides the final rename below.
            string filenameExtension = FileSystemLayer.GetExtension(documentName);

            if (documents == null || documents.Count == 0)
            {
                return null;
            }

            int id = Thread.CurrentThread.ManagedThreadId;
            try
            {
                ResetDocumentStack();

                string tempProcessedFile = DocumentAssemblyFileTypeHandlerManager.Instance[documents[0]].DoAssembly (fsId, infoId, documents);

                // A null, empty or missing result file is logged and returns null without creating
                // any document.
                if (string.IsNullOrEmpty(tempProcessedFile) || !FileSystemLayer.FileExists (tempProcessedFile))
                {
                    CMSLogger.Logger.Error(string.Format("Failed to create the document '{0}'.", documentName));
                    return null;
                }

                DateTime utcNow = DateTimeUtil.CurrentUtcTime;

                IDocumentInfo documentInfo = null;
                // When auto-populate is turned off in configuration, the record starts blank.
                // Otherwise it is cloned from the first source document, and attributes flagged
                // autopopulate=false, plus the attributes for the no-autopopulate roles, are reset
                // to their model defaults. An attribute whose type factory isn't an
                // ISqlTypeFactoryEx keeps its cloned value.
                if (!CMSConfigurationSettings.GetConfigBoolean ("cms.autopopulate.from.library", true))
                    documentInfo = new DocumentInfo(null, true);
                else
                {
                    documentInfo = OneToManyHelper.Clone (documents[0]) as IDocumentInfo;

                    List<IDataDrivenAttribute> updatedAtts = new List<IDataDrivenAttribute> ();
                    foreach (IDataDrivenAttribute att in EntityUtil.GetAttributesByProperty ("autopopulate", documentInfo, "false"))
                    {
                        ISqlTypeFactoryEx factory = SqlTypeFactoryCache.Instance[att.Model] as ISqlTypeFactoryEx;
                        if (null != factory)
                        {
                            att.Value = factory.ToDefaultValue(att.Model.DefaultValue);
                            updatedAtts.Add(att);
                            continue;
                        }
                    }

                    // updatedAtts stops an attribute that is both flagged and tied to a role from
                    // being reset twice.
                    foreach (string role in KnownDocumentAttributeRoles.NO_AUTOPOPULATE)
                    {
                        IDataDrivenAttribute attr = EntityUtil.GetAttribute(role, documentInfo);
                        if (attr == null || updatedAtts.Contains(attr))
                            continue;

                        ISqlTypeFactoryEx factory = SqlTypeFactoryCache.Instance[attr.Model] as ISqlTypeFactoryEx;
                        if (null != factory)
                        {
                            attr.Value = factory.ToDefaultValue(attr.Model.DefaultValue);
                            updatedAtts.Add(attr);
                            continue;
                        }
                    }
                }

                // Identity and placement fields are overwritten, so a cloned record does not keep
                // the source's ID, location, dates or name.
                documentInfo.ID = DocumentMgmtSessionSingleton.MasterSession.GetUID;
                documentInfo.InfoID = infoId;
                documentInfo.FSID = fsId;
                documentInfo.Created = documentInfo.Modified = documentInfo.DocumentDate = utcNow;
                documentInfo.Name = documentName;

                // Move to the right archive
                // This will cause folder specific new doc settings to kick in
                documentInfo.FolderID = folderDes.ID;

                // Both site fields are set to 0.
                documentInfo.OwnerSite = documentInfo.MasterSite = 0;

                // this will allow the assembly to add its stuff.
                documentInfo.Size = FileSystemLayer.GetFileSize(tempProcessedFile);

                // Document-specific replacement values are copied into the tags first, so the name
                // substitution below sees them.
                AddDocumentTags(documentInfo, userId, tags);

                // The final name of the file will be just be the template name
                documentInfo.Name = this.DoNameTextSubstitution(documentInfo, tags);

                // Upload to the archive
                IFileTransferContext context = new FileTransferClient().Upload(tempProcessedFile, null);
                // The imported record is passed by ref and may be updated by the import.
                DocumentMgmtSessionSingleton.MasterSession.Import(ref documentInfo, context, "Library Template", true);

                // clean up the server side temporary file
                FileSystemLayer.DeleteIfExists(tempProcessedFile);

                // Do the asembly after the import to generate a proper transaction. This is in the folder to be used.
                DocumentMgmtSessionSingleton.MasterSession.Checkout(ref documentInfo, Environment.MachineName);

                // With exactly one source, that source is the original for substitution; with
                // several sources, the new document serves as its own original.
                string processedFile = DoTextAssembly(ref documentInfo, documents.Count == 1 ? documents[0] : documentInfo, tags);

                // Save off the original documents meta tags to the newly created document
                List<Diary.ITag> metaTags = GetMetaTags(documents);
                if (metaTags.Count > 0)
                    CMS.Tag.TagMgmtSession.Session.SaveTags(metaTags, new List<Diary.ITag>(), new List<Diary.ITag>(), documentInfo.ID, userId);

                // A temp copy of the processed file is uploaded and then deleted; the processed
                // file itself is left in place.
                string workingCopy = MakeCopy(processedFile);
                context = new FileTransferClient().Upload(workingCopy, null);
                FileSystemLayer.TryDeleteIfExists(workingCopy);

                // The rename below runs only when the processed file's extension differs from the
                // current name's extension.
                if (String.Compare(FileSystemLayer.GetExtension(processedFile), FileSystemLayer.GetExtension(documentInfo.Name), true) != 0)
                {
                    string nameWithoutExtn = CMS.Business.Doc.FileSystemLayer.GetFileNameWithoutExtension(documentInfo.Name);
                    if (CMSConfigurationSettings.GetConfigBoolean("cms.document.assembly.locally", true)
                        || !CMSConfigurationSettings.GetConfigBoolean("cms.document.assembly.locally", false))
                    {
                        // Example: a requested name "Letter.oft" ends as "DRAFT - Letter.msg",
                        // ".pelf" ends as "DRAFT - <name>.xfd", and other names get the requested
                        // extension back. The comparison is case-sensitive, so ".OFT" takes the
                        // last branch.
                        if (filenameExtension == ".oft")
                        {
                            documentInfo.Name = draft + nameWithoutExtn + ".msg";
                        }
                        else if (filenameExtension == ".pelf")
                        {
                            documentInfo.Name = draft + nameWithoutExtn + ".xfd";
                        }
                        else
                        {
                            documentInfo.Name = nameWithoutExtn + filenameExtension;
                        }
                    }
                }

                // Checks in the record with the upload context of the substituted copy, ending the
                // checkout made above.
                DocumentMgmtSessionSingleton.MasterSession.Checkin(ref documentInfo, context, "Template Text Substitution");

                return documentInfo;
            }
            catch (Exception exception)
            {
                CMSLogger.Logger.Error(exception);
                throw new CMSException("Failed to AddMergedDocument in DocumentAssembly");
            }
            finally
            {
                ResetDocumentStack();
            }
        }

        /// <summary>
        /// Does the text substitution.  Exports the subst tags to meta text in the document.
        /// </summary>
        /// <param name="documentInfo">The document info.</param>
        /// <param name="originalInfo">The original info.</param>
        /// <param name="tags">The tags.</param>
        /// <returns></returns>
        public string DoTextAssembly(ref IDocumentInfo documentInfo, IDocumentInfo originalInfo, List<ITag> tags)
        {
            if (CMSLogger.Logger.IsDebugEnabled)
            {
                CMSLogger.Logger.Debug(string.Format("About to do Text Substitution for {0}", documentInfo.Name));
            }

            int id = Thread.CurrentThread.ManagedThreadId;
            // The stack is reset before and after, as in assembly. The handler is chosen from
            // documentInfo, not from the original. An empty result is only logged and returned to
            // the caller, while exceptions are logged and rethrown.
            try
            {
                ResetDocumentStack();

                IDocumentAssemblyFileTypeHandler assembly = DocumentAssemblyFileTypeHandlerManager.Instance[documentInfo];

                string ret = assembly.DoTextSubstitution(ref documentInfo, originalInfo, tags);
                if (string.IsNullOrEmpty(ret))
                    CMSLogger.Logger.ErrorFormat("Text Substitution failed for {0}", documentInfo.Name);
                else
                    CMSLogger.Logger.Debug(string.Format("Text Substitution for {0} Completed", documentInfo.Name));

                return ret;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                throw;
            }
            finally
            {
                ResetDocumentStack();
            }
        }

        /// <summary>
        /// Copies the file to a new temp file with the same extension and returns that path; the
        /// caller owns and deletes the copy.
        /// </summary>
        private string MakeCopy(string filename)
        {
            string tempName = FileSystemLayer.GetTempFileName(FileSystemLayer.GetExtension(filename));
            FileSystemLayer.FileCopy(filename, tempName);
            CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + tempName + "'");
            return tempName;
        }

        /// <summary>
        /// Owner is set to userId only while the replacement table is built, then restored. Only
        /// entries whose infoId equals this document's ID are applied, each to the first tag whose
        /// name matches the key case-insensitively. Errors are logged and not rethrown.
        /// </summary>
        private void AddDocumentTags(IDocumentInfo documentInfo, int userId, List<ITag> tags)
        {
            // Add the text substitutions - also add the document ones
            try
            {
                int originalInfo = documentInfo.Owner;
                documentInfo.Owner = userId;
                TextReplacementObject textRepTable = TextReplacementUtil.Instance.Session.GetTextReplacementObject(documentInfo);
                TextReplacementList subs = textRepTable.Simple;
                documentInfo.Owner = originalInfo;
                foreach (string key in subs.Keys)
                {
                    if (subs[key].Info.infoId != documentInfo.ID)
                        continue;

                    foreach (ITag tag in tags)
                    {
                        if (string.Compare(tag.Name, key, true) != 0)
                            continue;

                        tag.Value = subs[key].Value;
                        break;
                    }
                }

            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("While adding Document specific tags", ex);
            }
        }

        /// <summary>
        /// Merges the tags of the source documents in list order, and a tag is skipped if an
        /// earlier one has the same ID or the same name. Example: A has {1:"Client"} and B has
        /// {2:"Client", 3:"Matter"}, which gives [1 Client, 3 Matter].
        /// </summary>
        private List<Diary.ITag> GetMetaTags(List<IDocumentInfo> documents)
        {
            List<Diary.ITag> metaTags = new List<Diary.ITag>();
            foreach (IDocumentInfo documentInfo in documents)
            {
                List<Diary.ITag> iTags = CMS.Tag.TagMgmtSession.Session.GetTags(documentInfo.ID);
                foreach (Diary.ITag tag in iTags)
                {
                    bool matched = false;
                    foreach (Diary.ITag exportedTag in metaTags)
                    {
                        if (tag.ID == exportedTag.ID || tag.Name == exportedTag.Name)
                        {
                            matched = true;
                            break;
                        }
                    }

                    if (matched)
                        continue;

                    metaTags.Add(tag);
                }
            }
            return metaTags;
        }

        /// <summary>
        /// Only primitive tags that are neither document tags nor image tags are used. Each
        /// replaces "-Name-" in the name case-insensitively with its value; the tag name goes into
        /// the regex pattern as-is. Any regex error or timeout leaves the name as it was for that
        /// tag.
        /// </summary>
        private string DoNameTextSubstitution(IDocumentInfo documentInfo, List<ITag> tags)
        {
            string name = documentInfo.Name;
            foreach (ITag tag in tags)
            {
                if (!(tag is PrimitiveTag && !(PrimitiveTagHelper.IsDocumentTag(tag))) || PrimitiveTagHelper.IsImageTag(tag))
                    continue;

                try
                {
                    name = new Regex(string.Format("-{0}-", tag.Name), RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout).Replace(name, tag.Value);
                }
                catch (Exception)
                {
                }
            }

            // After validation, template extensions become document extensions. Example: "Letter
            // -Client-.dotx" with Client=Smith gives "Letter Smith.docx", and ".dot" gives ".doc".
            name = DocumentHelper.GetValidDocumentName(name);
            string newNameWithoutExtn = FileSystemLayer.GetFileNameWithoutExtension(name);
            string newNameExtn = FileSystemLayer.GetExtension(name);

            // If the template was a document template convert to a document format.  Microsoft.Office.Interop will error out doing this.
            if (string.Compare(newNameExtn, ".dotx", true) == 0)
                newNameExtn = ".docx";
            else if (string.Compare(newNameExtn, ".dot", true) == 0)
                newNameExtn = ".doc";

            name = newNameWithoutExtn + newNameExtn;
            return name;
        }

        /// <summary>
        /// Created once when the type initialises and returned by Instance.
        /// </summary>
        protected static AssembledDocumentFactory instance = new AssembledDocumentFactory();
        /// <summary>
        /// Maps each managed thread ID to that thread's stack of document IDs. This class replaces
        /// entries but never removes them.
        /// </summary>
        public static readonly ConcurrentDictionary<int, Stack<int>> DocumentStack = new ConcurrentDictionary<int, Stack<int>>();
        /// <summary>
        /// Read once when the type initialises, with a default of 100. It is the limit on the total
        /// count of repeated IDs that SafeToUseDocumentStack checks.
        /// </summary>
        public static readonly int DocumentStackMaxRecursion = CMSConfigurationSettings.RemoteAppSettings.GetConfigInt("cms.document.max.recusion", 100);
    }
}
