/*
 * Keeps one lazily created instance that resolves the document library and document assembly
 * sessions and loads every library into an in-memory cache keyed by ID. Update and delete
 * notifications for libraries keep that cache current. Other code reads the cache to decide bulk
 * export and check-in/check-out rights. Static helpers send tags and layouts as compressed
 * serialised bytes and, when that path throws, repeat the call with plain objects.
 * TextSubstitution fills primitive tags in plain text from an entity's descriptor attributes, and
 * optionally a parent's and another entity's, by passing each text through a temporary Word
 * document and the tag compiler.
 */
#region

using System;
using System.Collections.Generic;
using System.Reflection;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Doc.Impl;
using CMS.Business.Notification;
using CMS.Business.Tag.Language;
using CMS.Business.Tag.Language.Interpreters;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Archive;
using CMS.Business.Archive.Util;
using CMS.Cache;
using CMS.Config;
using Aspose.Words;
#endregion

namespace CMS.Business.DataDriven.Archive
{
    public class DocumentLibraryUtil : ICacheManagement
    {
        #region private variables

        /// <summary>
        /// Lazy&lt;T&gt; runs the private constructor once, on the first read of Instance, so the
        /// sessions, the model ID and the first cache load all happen then.
        /// </summary>
        private static readonly Lazy<DocumentLibraryUtil> lazy =
            new Lazy<DocumentLibraryUtil>(() => new DocumentLibraryUtil());
        
        private IDocumentAssemblyMgmtSession assembly = null;
        private string modelId = string.Empty;
        private IDataDrivenDocumentLibraryMgmtSession session = null;
        private bool ping = false;
        /// <summary>
        /// Reset replaces this dictionary outright, while the event sink adds and removes single
        /// entries through Instance.
        /// </summary>
        public Dictionary<int, IDocumentLibraryInfo> LibraryCache = new Dictionary<int, IDocumentLibraryInfo>();

        #endregion

        #region constructor

        private DocumentLibraryUtil()
        {
            // Both sessions are resolved before Reset, because Reset calls session.FindAll.
            session =
                SessionResolver.Resolve(typeof(IDataDrivenDocumentLibraryMgmtSession),
                    "DocumentLibraryDataDrivenMgmtSession") as IDataDrivenDocumentLibraryMgmtSession;

            assembly =
               SessionResolver.Resolve(typeof(IDocumentAssemblyMgmtSession),
                   "DocumentAssemblyMgmtSession") as IDocumentAssemblyMgmtSession;

            // The "documentlibrary" model must be in the model cache at this point, because ID is
            // read straight from the returned model.
            modelId = DDMdlCache.Instance.GetModel("documentlibrary").ID;

            // When an update or a delete occurs in the caching server, refresh or clear the cache for this item.
            PullNotificationSessionProxy.Instance.Register(new EventSink(), NotificationClass.LIBRARY.ToString(), NotificationType.UPDATE);
            PullNotificationSessionProxy.Instance.Register(new EventSink(), NotificationClass.LIBRARY.ToString(), NotificationType.DELETE);

            // The cache is filled before this object is registered with CacheManager.
            Reset();

            // Register as a cache manager.
            CacheManager.Instance.Add(this);
        }

        /// <summary> An event sink. </summary>
        [Serializable]
        public class EventSink : INotificationSink
        {
            /// <summary>   Executes the 'event' operation. </summary>
            /// <param name="newEvent"> The new event. </param>
            public void OnEvent(ObjectEventArgs newEvent)
            {
                // Events whose object is not a library are ignored.
                var updatedInfo = newEvent.EventObject as IDocumentLibraryInfo;
                if (updatedInfo == null) return;
                if (newEvent.EventType == NotificationType.DELETE)
                {
                    // Removing an ID that is not cached does nothing.
                    DocumentLibraryUtil.Instance.LibraryCache.Remove(updatedInfo.ID);
                    return;
                }

                // Any other event stores the library in the cache.
                DocumentLibraryUtil.Instance.LibraryCache[updatedInfo.ID] = updatedInfo;
            }
        }
        #endregion

        #region public properties

        public static DocumentLibraryUtil Instance
        {
            get { return lazy.Value; }
        }

        public IDocumentAssemblyMgmtSession Assembly
        {
            get { return assembly; }
        }

        public string ModelId
        {
            get { return modelId; }
        }

        public IDataDrivenDocumentLibraryMgmtSession Session
        {
            get { return session; }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Returns false only when all of these hold: infoDes is not null, its ID is a cached
        /// library, the "cms.bulk.export.library" setting is false (its default), and the library's
        /// "Updating Library" attribute is the boolean true. Any other case returns true; for
        /// example, setting the config flag to true allows every export.
        /// </summary>
        public static bool CanBulkExport(IDDInfoDescriptor infoDes)
        {

            if (infoDes != null && Instance.LibraryCache.ContainsKey(infoDes.ID) && !CMSConfigurationSettings.GetConfigBoolean("cms.bulk.export.library", false))
            {
                IDataDrivenAttribute updatingAttribute =
                    EntityUtil.GetAttribute("Updating Library",
                        Instance.LibraryCache[infoDes.ID]);
                // A missing attribute, or a value that is not a bool, does not block export.
                if (updatingAttribute != null && updatingAttribute.Value is bool && (bool) updatingAttribute.Value != false)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Assigning a new dictionary drops entries that events added earlier. If two libraries
        /// share an ID, the later one overwrites the earlier.
        /// </summary>
        public void Reset()
        {
            LibraryCache = new Dictionary<int, IDocumentLibraryInfo>();

            var libraries = session.FindAll();
            foreach (var library in libraries)
            {
                IDocumentLibraryInfo libraryInfo = library;
                LibraryCache[libraryInfo.ID] = libraryInfo;
            }
        }

        /// <summary>
        /// Never returns null. If the remote call fails, the list is empty. A byte array that fails
        /// to decompress, or that yields null, is logged and skipped, so the result can be shorter
        /// than documentIds and its positions do not line up with them.
        /// </summary>
        public static List<IDocumentTagLayout> FindDocumentTagLayouts(List<int> documentIds)
        {

            List<IDocumentTagLayout> layouts =
                new List<IDocumentTagLayout>();
            try
            {
                List<byte[]> layoutsInBytes =
                    Instance.Session.FindDocumentTagLayouts(documentIds);
                foreach (byte[] layoutInBytes in layoutsInBytes)
                {
                    try
                    {
                        IDocumentTagLayout layout = ZipUtil.DecompressSerialisedBytes<IDocumentTagLayout>(layoutInBytes);
                        if (layout != null)
                        {
                            layouts.Add(layout);
                        }
                    }
                    catch (Exception e)
                    {
                        CMSLogger.Logger.Error(e.Message, e);
                    }
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Problem while attempting to get the Layouts", e);
            }


            return layouts;
        }

        /// <summary>
        /// Returns null when the raw call returns no bytes. Only a decompression failure triggers
        /// the second, non-raw GetTags call.
        /// </summary>
        public static List<ITag> GetTags(List<IDocumentInfo> documents)
        {
            byte[] outputTagsInBytes = Instance.Assembly.GetTagsRaw(documents);

            if (outputTagsInBytes == null)
            {
                return null;
            }

            try
            {
                return ZipUtil.DecompressSerialisedBytes<List<ITag>>(outputTagsInBytes);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                // Just in case, we get an exception for the above..
                return Instance.Assembly.GetTags(documents);
            }
        }

        /// <summary>
        /// Any exception, whether from serialising the tags or from the raw call, leads to a second
        /// attempt through the plain AddDocument with the same arguments.
        /// </summary>
        public static IDocumentInfo AddDocument(IDocumentInfo documentInfo, int infoId, int fsId, IFolderInfoDescriptor folderDes, List<ITag> tags, int userId)
        {
            try
            {
                return Instance.Assembly.AddDocumentRaw(documentInfo, infoId, fsId, folderDes,
                    ZipUtil.SerialiseAndCompressToBytes(tags), userId);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                // Just in case, we get an exception for the above..
                return Instance.Assembly.AddDocument(documentInfo, infoId, fsId, folderDes, tags, userId);
            }
        }

        /// <summary>
        /// Only a true result is kept. After one successful ping the session is never asked again,
        /// while a false result is re-checked on every call. With no session the result is false.
        /// </summary>
        public bool Ping()
        {
            if (session == null)
            {
                return false;
            }
            if (ping)
            {
                return ping;
            }

            ping = session.Ping();

            return ping;
        }

        /// <summary>
        /// A library that is not in the cache allows check-in/check-out. A cached library allows it
        /// only if the user has the role named by at least one owner, so a library with no owners
        /// refuses everyone.
        /// </summary>
        public bool CanCheckInCheckOut(IUserInfo userInfo, int libraryId)
        {
            if (!Instance.LibraryCache.ContainsKey(libraryId))
            {
                return true;
            }

            foreach (UserRoleInfo roleInfo in Instance.LibraryCache[libraryId].Owners)
            {
                if (userInfo.HasRole(roleInfo.Name))
                {
                    return true;
                }
            }
            return false;
        }

        public bool AllowAccess(IUserInfo userInfo, IDocumentLibraryInfo libraryInfo, bool includePersonalLibraries = true)
        {
            return DocumentLibrarySecurityManager.AllowAccess(userInfo, libraryInfo, includePersonalLibraries);
        }

        /// <summary>
        /// Order is kept. Shortcuts are replaced by their targets, and any entry that resolves to
        /// null is dropped, so the result can be shorter than the input.
        /// </summary>
        public List<IDocumentInfo> ResolveDocuments(List<IDocumentInfo> documents )
        {
            List<IDocumentInfo> resolvedDocuments = new List<IDocumentInfo>();
            foreach (var documentInfo in documents)
            {
                IDocumentInfo resolvedDocument = ResolveDocument(documentInfo);
                if (resolvedDocument != null)
                {
                    resolvedDocuments.Add(resolvedDocument);
                }
            }

            return resolvedDocuments;
        }

        /// <summary>
        /// Documents that are not shortcuts are returned unchanged. A shortcut is replaced by its
        /// target document, fetched by TargetDocumentId from the master session.
        /// </summary>
        public IDocumentInfo ResolveDocument(IDocumentInfo documentInfo)
        {
            if (!(documentInfo is IDocumentShortcutInfo))
            {
                return documentInfo;
            }

            return
                DocumentMgmtSessionSingleton.MasterSession.GetDocument((documentInfo as IDocumentShortcutInfo).TargetDocumentId,
                    null);
        }

        /// <summary>
        /// Both single-text overloads wrap the text in a one-item list and return the only result.
        /// </summary>
        public string TextSubstitution(IDDInfoDescriptor infoDes, string text)
        {
            return TextSubstitution(infoDes, new List<string> { text }, null, null )[0];
        }
        
        public string TextSubstitution(IDDInfoDescriptor infoDes, string text, IDDInfoDescriptor parenInfoDes = null)
        {
            return TextSubstitution(infoDes, new List<string> { text }, parenInfoDes, null)[0];
        }

        /// <summary>
        /// The output starts as a copy of the inputs, so blank texts, texts whose compile fails and
        /// every text after an outer exception keep their original value.
        /// </summary>
        public List<string> TextSubstitution(IDDInfoDescriptor infoDes, List<string> texts, IDDInfoDescriptor parentInfoDes = null, IDDInfoDescriptor entityInfoDes=null)
        {
            List<string> output = new List<string>();

            foreach (string text in texts)
            {
                output.Add(text);
            }

            try
            {
                PrimitiveTagInterpreter tagInterpreter = new PrimitiveTagInterpreter();

                // These three tag maps are loaded on demand and shared by all texts in the call,
                // so each descriptor is read at most once per call. The entity map is the
                // exception: it is loaded again on every tag name that misses.
                Dictionary<string, string> tags = null;

                Dictionary<string, string> parentTags = null;

                Dictionary<string, string> entityTags = null; 

                for (int i =0; i < texts.Count; i++)
                {
                    string text = texts[i];

                    if (string.IsNullOrWhiteSpace(text)) { continue; }

                    tagInterpreter.Interpret(text);

                    var tagsToInterpret = tagInterpreter.Tags;
                    foreach (var tag in tagsToInterpret)
                    {
                        if (tags == null)
                        {
                            // The own descriptor's tags load on the first tag found in any text. A
                            // text with no tags never triggers the load.
                            tags = LoadTags(infoDes);
                        }

                        // Parent tags load once, on the first tag name that is missing from the
                        // own tags.
                        if (!tags.ContainsKey(tag.Name) && parentInfoDes != null && parentTags == null)
                        {
                            parentTags = LoadTags(parentInfoDes);
                        }

                        // Entity tags are consulted only when a parent descriptor is also given.
                        if (!tags.ContainsKey(tag.Name) && parentInfoDes!=null && entityInfoDes != null)
                        {
                            entityTags = LoadTags(entityInfoDes);
                        }

                        // A name found in no map is skipped and keeps whatever value the
                        // interpreter gave it.
                        if (!tags.ContainsKey(tag.Name) && (parentTags == null || !parentTags.ContainsKey(tag.Name)) && ( entityTags == null || !entityTags.ContainsKey(tag.Name)))
                        {
                            continue;
                        }

                        if (tags.ContainsKey(tag.Name))
                        {
                            tag.Value = tags[tag.Name];
                        }
                        else if (parentTags!=null && parentTags.ContainsKey(tag.Name))
                        {
                            tag.Value = parentTags[tag.Name];
                        }

                        // Once entity tags are loaded, they override every later tag's value, even
                        // one found in the own tags. Example: with Foo in both the own and the
                        // entity maps and Bar only in the entity map, the order Foo then Bar gives
                        // Foo its own value, but the order Bar then Foo gives Foo the entity
                        // value.
                        if (entityTags != null && entityTags.ContainsKey(tag.Name))
                        {
                            tag.Value = entityTags[tag.Name];
                        }
                    }

                    //create a word document in FS, read it from FS,  and then save it as text
                    Aspose.Words.Document docInput1 = new Aspose.Words.Document();

                    // The text is written into a new, empty Word document so that
                    // TagDocumentCompiler can work on a file.
                    DocumentBuilder builder = new DocumentBuilder(docInput1);

                    builder.MoveToDocumentStart();
                    builder.Write(text);

                    string inputTempFileName = string.Empty;

                    try
                    {
                        // Save the document to a FS file.
                        inputTempFileName = FileSystemLayer.GetTempFileName(".doc");
                        docInput1.Save(inputTempFileName);

                        CMSLogger.Logger.Debug(string.Format("{0}.{1} - Created temp file '{2}'",
                                            MethodBase.GetCurrentMethod().ReflectedType.Name,
                                            MethodBase.GetCurrentMethod().Name, inputTempFileName));

                        // Create a new IDocumentInfo (a dummy one)
                        IDocumentInfo compileDocInfo = new DocumentInfo(null, false);
                        compileDocInfo.Name = FileSystemLayer.GetFileName(inputTempFileName);

                        ICompilerState state = new CompilerState();

                        // Compile on primitive tags
                        new TagDocumentCompiler().Compile(compileDocInfo, tagsToInterpret, inputTempFileName, ref state);

                        // Load the compiled document back
                        docInput1 = new Aspose.Words.Document(inputTempFileName);

                        // Text is replaced only after the compiled file loads again, so a failed
                        // compile leaves the original text.
                        text = docInput1.ToString(SaveFormat.Text);
                    }
                    catch (Exception e)
                    {
                        CMSLogger.Logger.Error(e);
                    }
                    finally
                    {
                        // Clean up primitive input/output file assest.
                        FileSystemLayer.TryDeleteIfExists(inputTempFileName);
                    }

                    // The plain-text conversion can end in a line-break pair, and only one such
                    // pair is removed. The form-feed check runs next, so "abc\f\r\n" becomes
                    // "abc".
                    if (text.EndsWith("\n\r") || text.EndsWith("\r\n"))
                    {
                        text = text.Substring(0, text.Length - 2);
                    }

                    if (text.EndsWith(Char.ConvertFromUtf32(0x0C)))
                    {
                        text = text.Substring(0, text.Length - 1);
                    }

                    output[i] = text;
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error( e );
            }

            return output;
        }

        /// <summary>
        /// Keys are case-insensitive. Each descriptor's name, with spaces removed, maps to its
        /// value and overwrites any earlier key. Each role in its ';'-separated list becomes an
        /// alias only if the alias is not blank and not already present. Example: name "Client
        /// Name" with roles "Name; Title" yields the keys ClientName, Name and Title.
        /// </summary>
        private static Dictionary<string, string> LoadTags(IDDInfoDescriptor infoDes)
        {
            Dictionary<string, string> tags = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

            List<IDataDrivenEntityDescriptorAttribute> descriptors = null;
            if (ExecutionSpace.ServerSide)
            {
                // On the server, case, client and document descriptors and known entity models
                // have their attributes fetched by ID. Any other model first loads the full entity
                // by model and key and then extracts its descriptor attributes.
                if (infoDes is ICaseInfoDescriptor || infoDes is IClientInfoDescriptor || infoDes is IDocumentInfoDescriptor ||
                         EntityUtil.IsKnownEntity(infoDes.ModelId))
                {
                    descriptors =
                        DataDrivenEntityPersistence.Instance.FindDescriptorAttributes(
                            infoDes.ID);
                }
                else
                {
                    descriptors = EntityUtil.GetDescriptorAttributes(DataDrivenEntityPersistence.Instance.FindByPrimaryKey(DDMdlCache.Instance.GetModel(infoDes.ModelId), infoDes.ID, null));
                }
            }
            else
            {
                // Away from the server, the descriptors come from the remote entity session.
                descriptors = EntityUtil.Instance.Session.GetDescriptors(
                        infoDes.ModelId,
                        infoDes.ID);
            }

            if (descriptors != null)
            {
                foreach (var descriptor in descriptors)
                {
                    tags[descriptor.Name.Replace(" ", string.Empty)] = descriptor.Value;

                    string[] roles = descriptor.Role.Split(';');
                    foreach (string role in roles)
                    {
                        string alias = role.Replace(" ", string.Empty);
                        if (string.IsNullOrWhiteSpace(alias) || tags.ContainsKey(alias))
                        {
                            continue;
                        }
                        
                        tags[alias] = descriptor.Value;
                    }
                }
            }

            return tags;
        }
        
        #endregion
    }
}
