/*
 * Feeds document tags into the search index and turns tag hits back into document results.
 * ResolveInfo turns a document descriptor event into an InfoTagsWrapper carrying that document's
 * current tags. ConstructLuceneDocument indexes those tag values with the document ID and its
 * InfoID. BuildSearchResults loads each hit's document and drops it when its linked case is not
 * visible to the user, or when the requested options exclude that case's open or closed state. No
 * abstract or indexed-field map is produced, and RequiredIndexing returns NOT_REQUIRED_DELETE for
 * every info.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Doc.Impl;
using CMS.Business.Notification;
using CMS.Business.Util;
using CMS.Config;
using CMS.Security;
using Lucene.Net.Analysis;
using Lucene.Net.Documents;
using Lucene.Net.Search.Highlight;
using CMS.Tag;

namespace CMS.Business.Search
{
    public class TagDocumentIndexContributer : IIndexContributer
    {
        private const string TAG_FIELD = "tag";

        /// <summary>
        /// Stored so a hit can be mapped back to its document ID; same text as
        /// SearchConstants.TAG_ID.
        /// </summary>
        private static readonly string TAG_ID = "TAGID";

        public ISearchMgmtSession SearchMgmtSession
        {
            set { _searchMgmtSession = value; }
        }

        public Dictionary<string, string> GetIndexedFields(Document luceneDocument)
        {
            return new Dictionary<string, string>();
        }

        private ISearchMgmtSession _searchMgmtSession = null;

        private IACLSecurityMgmtSession _securityMgmtSession = null;

        public TagDocumentIndexContributer()
        {
            // Resolved once per instance, by interface type and name.
            _securityMgmtSession = (IACLSecurityMgmtSession)SessionResolver.Resolve(typeof(IACLSecurityMgmtSession), "ACLSecurityMgmtSession");
        }

        public string ConstructAbstract(IInfo info)
        {
            return string.Empty;
        }

        public string GetAbstract(Document luceneDocument, Analyzer analyzer, Highlighter highlighter)
        {
            return string.Empty;
        }

        public RequiresIndexResult RequiredIndexing(IInfo info)
        {
            // Always returns NOT_REQUIRED_DELETE.
            return RequiresIndexResult.NOT_REQUIRED_DELETE;
        }

        public string ModelId
        {
            get { return "oe.infotags"; }
        }

        public string ModelVersion
        {
            get { return "1.0"; }
        }

        public string InfoType
        {
            get { return DefaultInfoTypes.Instance.DocumentType; }
        }

        public Document ConstructLuceneDocument(IInfo info, string content)
        {
            return ConstructLuceneDocument(info);
        }

        public Document ConstructLuceneDocument(IInfo info)
        {
            try
            {
                InfoTagsWrapper tagInfo = info as InfoTagsWrapper;
                // Any other kind of info gives null rather than a document.
                if (tagInfo == null)
                {
                    return null;
                }
                // If the descriptor is not an IDocumentInfoDescriptor, d is null and the resulting
                // exception is caught below, returning null.
                IDocumentInfoDescriptor d = tagInfo.InfoDescriptor as IDocumentInfoDescriptor;
                IDocumentInfo searchDocInfo = DocumentMgmtSessionSingleton.MasterSession.GetDocument(d.ID);
                // Construct a Lucene document to store our FileDocument as follows
                Document doc = new Document();
                doc.Add(new Field(TAG_ID, d.ID.ToString().Trim(), Field.Store.YES, LuceneHelper.Analyzed));

                StringBuilder sb = new StringBuilder();
                foreach (CMS.Business.Diary.ITag tag in tagInfo.Tags)
                {
                    // The config flag is read for every tag; when true, each named tag also gets a
                    // field named after the tag, so a tag can be searched by its name.
                    if(CMSConfigurationSettings.GetConfigBoolean("cms.search.tagname",false) && !string.IsNullOrEmpty(tag.Name))
                        doc.Add(new Field(tag.Name, tag.Value.Trim(), Field.Store.NO, LuceneHelper.Analyzed));
                    // Values are joined with a trailing space, so tags "red" and "blue" give "red
                    // blue ", which the analyzer splits into terms.
                    sb.Append(tag.Value.Trim());
                    sb.Append(" ");
                }
                // Tag text is indexed but not stored, so it can be matched but not read back from
                // a hit.
                doc.Add(new Field(TAG_FIELD, sb.ToString(), Field.Store.NO, LuceneHelper.Analyzed));
                doc.Add(new Field("INFOID", searchDocInfo.InfoID.ToString(), Field.Store.NO,LuceneHelper.Analyzed));
                return doc;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                // Any failure, including a document that cannot be loaded, is logged and yields no
                // document.
                return null;
            }
        }

        public List<string> SearchFields
        {
            get
            {
                List<string> ret = new List<string>();
                ret.Add(DocumentSearchFields.DOCUMENT_NAME_WITHOUT_EXT);
                ret.Add(DocumentSearchFields.FULL_DOCUMENT_NAME);
                ret.Add(DocumentSearchFields.EXTENSION);
                ret.Add(DocumentSearchFields.CONTENT);
                ret.Add(DocumentSearchFields.TAG_FIELD);

                ret.Add(LuceneHelper.ID);
                return ret;
            }
        }

        public string NotifyClass
        {
            get { return NotificationClass.TAG.ToString(); }
        }

        public NotificationType NotifyType
        {
            get { return NotificationType.UPDATE; }
        }

        public IInfo ResolveInfo(object eventObject)
        {
            // A descriptor produces a fresh wrapper with its tags fetched now; an existing wrapper
            // is returned unchanged; anything else gives null.
            if (eventObject is IDocumentInfoDescriptor)
            {
                IDocumentInfoDescriptor descriptor = eventObject as IDocumentInfoDescriptor;
                InfoTagsWrapper wrapper = new InfoTagsWrapper();
                wrapper.ID = descriptor.ID;
                wrapper.Name = descriptor.Name;
                wrapper.Tags = TagMgmtSession.Session.GetTags(descriptor.ID);
                wrapper.InfoDescriptor = descriptor;
                return wrapper;
            }
            else if (eventObject is InfoTagsWrapper)
            {
                return eventObject as InfoTagsWrapper;
            }

            return null;
        }

        /// <summary>
        /// If an id has no document, that id is skipped and the other results are kept.
        /// Any exception gives null.
        /// </summary>
        public ConcurrentDictionary<int, ISearchResult> BuildSearchResults(List<int> resultIds, ISearchDetails searchDetails, CMS.Business.User.IUserInfo userInfo)
        {
            try
            {
                ConcurrentDictionary<int, ISearchResult> data = new ConcurrentDictionary<int, ISearchResult>();
                foreach (int infoId in resultIds)
                {
                    SearchResult searchResult = new SearchResult();
                    
                    IDocumentInfo searchDocInfo = DocumentMgmtSessionSingleton.MasterSession.GetDocument(infoId, null);
                    if(null == searchDocInfo)
                    {
                        continue;
                    }
                    // With no options both live and archived are included; otherwise each is
                    // switched on only by a document-type option with the matching Archived flag,
                    // so a single archived document option keeps closed cases only.
                    bool includeLive = 0 == searchDetails.SearchOptions.Count ? true : false;
                    bool includeArchived = 0 == searchDetails.SearchOptions.Count ? true: false;
                    foreach (SearchType srchType in searchDetails.SearchOptions)
                    {
                        if (string.Compare(srchType.Type, DefaultInfoTypes.Instance.DocumentType, true) == 0 && srchType.Archived)
                        {
                            includeArchived = true;
                        }
                        if (string.Compare(srchType.Type, DefaultInfoTypes.Instance.DocumentType, true) == 0 && !srchType.Archived)
                        {
                            includeLive = true;
                        }
                    }
                    // added to remove caseReference documents sitting under closed cases
                    ICaseInfoDescriptor caseDescriptor =
                        CMS.Business.Case.DDCaseMgmtSession.Session.GetCaseDescriptorById(
                            searchDocInfo.InfoID);
                    // The case checks run only when the document belongs to a case and a valid
                    // user is given; otherwise the document is kept whatever the options.
                    if (null != caseDescriptor && null != userInfo && userInfo.ID != InfoBase.INVALID_ID)
                    {
                        if (!ACLSecurityManager.Instance.HasPermission(userInfo, caseDescriptor))
                        {
                            continue;
                        }
						// don't produce results for closed cases
                        if(!includeArchived && caseDescriptor.Closed)
						{
							continue;
						}
						// don't produce results for open cases
						if(!includeLive && !caseDescriptor.Closed)
						{
							continue;
						}                        
                    }
                    searchResult.InfoDes = new DocumentInfoDescriptor(searchDocInfo);
                    // Keyed by the descriptor's ID, so a repeated ID in resultIds overwrites the
                    // earlier entry.
                    data[searchResult.InfoDes.ID] = searchResult;
                }
                return data;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return null;
            }
        }
    }
}
