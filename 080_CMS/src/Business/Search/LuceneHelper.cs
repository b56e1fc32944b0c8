/*
 * Builds the Lucene documents and field-name lists used by the CMS search index. AddCommonFields
 * writes the identity, type and housekeeping fields every contributor shares. AddDDFields walks a
 * data-driven info and its one-to-one and one-to-many children, adding one analyzed field per
 * searchable attribute. GetDDSearchFields derives the matching field names from the model
 * definitions through the same ToSearchField rule and caches them per model ID, so query field
 * names line up with indexed field names. The file helpers pick an IFileIndexer by the lowercased
 * extension of the document name and turn failures into logged zero or empty results.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Business.User;
using Lucene.Net.Documents;
using Lucene.Net.Analysis;
using Lucene.Net.Search.Highlight;
using Lucene.Net.Index;
using Lucene.Net.Search;
using DateTools = Lucene.Net.Documents.DateTools;

namespace CMS.Business.Search
{
    public class LuceneHelper
    {
        /// <summary>
        /// Written into every document by AddCommonFields under SEARCH_VERSION; it is a separate
        /// value from SearchConstants.SEARCH_VERSION.
        /// </summary>
        public const string CURRENT_SEARCH_VERSION = "4";

        /// <summary>
        /// Joins model ID and info ID with "=", so FormatSearchId("docs", "42") gives "docs=42";
        /// AddCommonFields stores this unanalyzed, so it is matched only as one whole term.
        /// </summary>
        public static string FormatSearchId(string modelId, string id)
        {
            return string.Format("{0}={1}", modelId, id);
        }

        /// <summary>
        /// Both options omit norms, so field length and index-time boosts do not affect scoring;
        /// Analyzed fields are split into terms by the analyzer, while NotAnalyzed fields are
        /// indexed as a single whole-value term.
        /// </summary>
        public static readonly Field.Index Analyzed = Field.Index.ANALYZED_NO_NORMS;
        public static readonly Field.Index NotAnalyzed = Field.Index.NOT_ANALYZED_NO_NORMS;

        public static readonly string TYPE = "TYPE";
        public static readonly string ID = "ID";

        public static readonly string MODEL_VERSION = "ModelVersion";
        public static readonly string LAST_INDEXED = "LastIndexed";

        public static readonly string MODEL_ID = "ModelID";
        public static readonly string SEARCH_ID = "SearchID";
        public static readonly string SEARCH_VERSION = "SearchVersion";

        public static readonly string DATE_CREATED = "DateCreated";
        public static readonly string DATE_MODIFIED = "DateModified";
        public static readonly string SEARCH_META_INFO = "SearchMetaInfo";
        public static readonly string SEARCH_MODEL_VERION = "ModelVersion.";
        
        public static readonly string ABSTRACT = "Abstract";
        /// <summary>
        /// Field holding a name-prefix marker: AddCommonFields stores "__" followed by the first
        /// character of the info name.
        /// </summary>
        public static readonly string STARTSWITH = "__StartsWith";

        /// <summary>
        /// Add all shared fields to a document.
        /// </summary>
        public static Document AddCommonFields(Document luceneDocument, IIndexContributer contrib, IInfo info)
        {
            // ID is analyzed and so tokenised; SEARCH_ID below is the unanalyzed field that keeps
            // model and ID together as one term.
            luceneDocument.Add(new Field(ID, info.ID.ToString().Trim(), Field.Store.YES, Analyzed));
            // Always "1" here, whatever contrib.ModelVersion returns.
            luceneDocument.Add(new Field(MODEL_VERSION, "1", Field.Store.YES, NotAnalyzed));
            // Local-time ticks written as a decimal string.
            luceneDocument.Add(new Field(LAST_INDEXED, DateTime.Now.Ticks.ToString(), Field.Store.YES, NotAnalyzed));
            luceneDocument.Add(new Field(TYPE, contrib.InfoType, Field.Store.YES, Analyzed));
            luceneDocument.Add(new Field(MODEL_ID, contrib.ModelId, Field.Store.YES, Analyzed));
            string searchId = FormatSearchId(contrib.ModelId, info.ID.ToString());
            luceneDocument.Add(new Field(SEARCH_ID, searchId, Field.Store.YES, NotAnalyzed));
            luceneDocument.Add(new Field(SEARCH_VERSION, CURRENT_SEARCH_VERSION, Field.Store.YES, NotAnalyzed));
            // Both date fields are added with empty values at this point.
            luceneDocument.Add(new Field(DATE_CREATED, string.Empty, Field.Store.YES, NotAnalyzed));
            luceneDocument.Add(new Field(DATE_MODIFIED, string.Empty, Field.Store.YES, NotAnalyzed));
            string absText = contrib.ConstructAbstract(info);
            luceneDocument.Add(new Field(ABSTRACT, absText, Field.Store.YES, Analyzed));
            // Takes at most one character, so "Report" gives "__R" and an empty name gives just
            // "__".
            luceneDocument.Add(new Field(STARTSWITH, "__" + info.Name.Substring(0, Math.Min(1, info.Name.Length)), Field.Store.YES, Analyzed));
            return luceneDocument;
        }

        /// <summary>
        /// Recursively descend model for searchable attributes.
        /// </summary>
        private static List<IDataDrivenAttributeModel> GetSearchableAttributes(IDataDrivenModel ddModel, List<string> parsed)
        {
            // Marks the model visited before scanning it, so a link back to this model or any
            // ancestor is skipped instead of recursing forever; the same list is passed down and
            // shared by sibling branches, so a model reached twice is descended only once.
            parsed.Add(ddModel.ID);
            List<IDataDrivenAttributeModel> searchableAttributes = new List<IDataDrivenAttributeModel>();
            try
            {
                foreach (IDataDrivenAttributeModel attribute in ddModel.AttributeModels)
                {
                    // An attribute is searchable when it has a non-empty searchName or
                    // searchable=true; it is added before the link checks, so a searchable link
                    // attribute appears in the list as well as its child model's attributes.
                    if (!string.IsNullOrEmpty(attribute.Attributes.GetString("searchName", string.Empty)) ||
                        attribute.Attributes.GetBoolean("searchable", false))
                    {
                        searchableAttributes.Add(attribute);
                    }
                    // must be configured
                    if (!attribute.Attributes.GetBoolean(OneToManyConstants.ONE_TO_ONE, false) &&
                        !attribute.Attributes.GetBoolean(OneToManyConstants.ONE_TO_MANY, false))
                    {
                        // Only attributes flagged one-to-one or one-to-many go on to the
                        // child-model checks.
                        continue;
                    }
                    // must have a 1-1 or 1-many attribute with a linked child model
                    if ((attribute).SqlClass != null
                        && attribute.SqlClass.Attributes.ContainsKey("model")
                        && !string.IsNullOrEmpty((string)((IClassInitialiser)attribute.SqlClass).Attributes["model"]))
                    {
                        // The child model ID is read from the SqlClass "model" attribute.
                        string linkModel = (string)attribute.SqlClass.Attributes["model"];
                        // skip child models already parsed
                        if (parsed.Contains(linkModel))
                        {
                            continue;
                        }
                        // get the child model for this attrib
                        IDataDrivenModel childModel = DDMdlCache.Instance.GetModel(linkModel);
                        // add the child attributes to the list if it exists
                        if (childModel != null)
                        {
                            // Child attributes are appended after the parent's, giving depth-first
                            // order.
                            searchableAttributes.AddRange(GetSearchableAttributes(childModel, parsed));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure part way through is logged and whatever was collected so far is
                // returned, not an empty list.
                CMSLogger.Logger.Error("ADDIndexSearchManager failed to get searchable attributes for data driven model", ex);
            }
            return searchableAttributes;
        }

        /// <summary>
        /// Uses DDMdlCache to resolve the model.
        /// </summary>
        public static List<string> GetDDSearchFields(string modelId)
        {
            // If the cache has no model for this ID, the list holds a single null, which the
            // overload skips, giving an empty result.
            return GetDDSearchFields(new List<IDataDrivenModel> { DDMdlCache.Instance.GetModel(modelId) });
        }

        public static List<string> GetDDSearchFields(List<IDataDrivenModel> models)
        {
            List<string> ret = new List<string>();
            try
            {
                foreach (IDataDrivenModel model in models)
                {
                    if (null == model)
                    {
                        continue;
                    }
                    // there are a fixed set of search fields for any model. cache this list based on the model id
                    // all data driven models must have an ID
                    if (!SearchFieldsCache.ContainsKey(model.ID))
                    {
                        // Computed only on the first request for a model ID; later calls reuse the
                        // cached names without rereading the model.
                        List<string> modelFields = new List<string>();
                        List<IDataDrivenAttributeModel> attribs = GetSearchableAttributes(model,
                            new List<string>());
                        foreach (IDataDrivenAttributeModel dadm in attribs)
                        {
                            // Same naming rule as AddDDFields: the attribute's name or title when
                            // searchable is true, otherwise searchName, both passed through
                            // ToSearchField, so indexed and queried names agree.
                            string name = ToSearchField(dadm.Attributes.GetBoolean("searchable", false)
                                ? EntityUtil.GetNameOrTitle(dadm)
                                : dadm.Attributes.GetString("searchName", string.Empty));
                            if (string.IsNullOrEmpty(name))
                            {
                                CMSLogger.Logger.WarnFormat("No searchName for searchable attribute {0}:{1}",
                                    model.ID, dadm.Name);
                                // A name that normalises to empty, such as one made only of
                                // punctuation, is logged and left out.
                                continue;
                            }
                            else if (!modelFields.Contains(name))
                            {
                                // Duplicates are removed within one model, but the combined result
                                // can repeat a name that several models share.
                                modelFields.Add(name);
                            }
                        }
                        // store in cache
                        SearchFieldsCache[model.ID] = modelFields;
                    }
                    // add to total search fields
                    ret.AddRange(SearchFieldsCache[model.ID]);
                }
                return ret;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                // Any failure discards the fields gathered so far and returns an empty list.
                return new List<string>(0);
            }
        }

        /// <summary>
        /// Per-process cache of field names keyed by model ID; two threads missing the same key
        /// together both compute the list and the last write wins.
        /// </summary>
        static ConcurrentDictionary<string, List<string>> SearchFieldsCache =
            new ConcurrentDictionary<string, List<string>>();

        /// <summary>
        /// Keeps only letters and digits and lowercases just the first one kept, so "Due Date"
        /// becomes "dueDate" and "-x-" becomes "x"; later characters keep their case.
        /// </summary>
        public static string ToSearchField(string text)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in text)
            {
                if (!Char.IsLetterOrDigit(c)) continue;
                sb.Append(sb.Length == 0 ? Char.ToLower(c) : c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Responsible for getting the total count of pages. Firstly it will try to obtain it from filename,
        /// if it cannot do it, then it will try to guess the total count based on File type.
        /// </summary>
        /// <param name="filename">File to be inspected for total page count.</param>
        /// <param name="documentName">File name transformed in CMS database.</param>
        /// <param name="_extIndexerDict">Dictionary with File type as key, and object to get file content.</param>
        /// <returns>Total page count of the file passed in this argument.</returns>
        public static int GetSearchPageCount(string filename, string documentName, Dictionary<string, IFileIndexer> _extIndexerDict)
        {
            // An empty filename, or a document name with no extension, returns 0 without calling
            // any indexer.
            if (string.IsNullOrEmpty(filename))
            {
                CMSLogger.Logger.Warn("DocumentIndexSearchManager.SearchContent - filename cannot be null.");
                return 0;
            }

            if (string.IsNullOrEmpty(Path.GetExtension(documentName)))
            {
                CMSLogger.Logger.Warn("FileDocument.SearchContent - extension cannot be null.");
                return 0;
            }

            int result = 0;

            try
            {
                // The indexer is picked by documentName's extension, lowercased with its leading
                // dot ("Report.PDF" gives ".pdf"), but the page count is read from filename; an
                // extension with no indexer returns 0 without logging.
                if (_extIndexerDict.ContainsKey(Path.GetExtension(documentName).ToLower()))
                {
                    // Create a cancellation token source that will trigger a cancellation request after 10 seconds.
                    var cts = new System.Threading.CancellationTokenSource(TimeSpan.FromSeconds(10));

                    // Pass the cancellation token to the Task.Factory.StartNew() method.
                    Task<int> pageCountTask = System.Threading.Tasks.Task.Factory.StartNew(() =>
                    {
                        return _extIndexerDict[Path.GetExtension(documentName).ToLower()].GetPageCount(filename);
                    }, cts.Token);

                    // Wait for the task to complete, for at most 10 seconds.
                    bool completed = pageCountTask.Wait(TimeSpan.FromSeconds(10));

                    // Wait returns false after 10 seconds without stopping the task, and the token
                    // only stops it starting if already cancelled; a faulted task makes Wait
                    // throw, which the catch below logs, leaving 0.
                    if (completed && !pageCountTask.IsCanceled)
                    {
                        result = pageCountTask.Result;
                    }
                    else
                    {
                        CMSLogger.Logger.Error("FileDocument.GetSearchPageCount - Timeout getting count for " + filename + " (" + documentName + ")");
                    }
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(string.Format("FileDocument.GetSearchPageCount - Error getting count for {0} ({1}): {2}", filename, documentName, e));
            }

            return result;
        }

        /// <summary>
        /// Responsible for getting the document content, trying to use the appropriated indexer for such file.
        /// </summary>
        /// <param name="filename">File to be inspected for its content.</param>
        /// <param name="documentName">File name transformed in CMS database.</param>
        /// <param name="extIndexerDict">Dictionary with File type as key, and object to get file content.</param>
        /// <param name="content">Extracted content from file based on the specified filename.</param>
        /// <param name="success">Whether if extraction process was successfully conducted or not.</param>
        /// <param name="altered">Set by the indexer used for the extraction.</param>
        public static void GetSearchContent(string filename, string documentName, Dictionary<string, IFileIndexer> extIndexerDict, out string content, out bool success, out bool altered)
        {
            // success starts true, so the early returns for a missing filename or extension, and
            // an extension with no indexer, all report success with empty content; only exceptions
            // set it false.
            success = true;
            altered = false;
            
            if (string.IsNullOrEmpty(filename))
            {
                CMSLogger.Logger.Warn("DocumentIndexSearchManager.SearchContent - filename cannot be null.");
                content = string.Empty;
                return;
            }

            if (string.IsNullOrEmpty(Path.GetExtension(documentName)))
            {
                CMSLogger.Logger.Warn("FileDocument.SearchContent - extension cannot be null.");
                content = string.Empty;
                return;
            }

            content = string.Empty;

            try
            {
                if (extIndexerDict.ContainsKey(Path.GetExtension(documentName).ToLower()))
                {
                    // altered is passed by ref so the chosen indexer can set it; it stays false
                    // when no indexer matches.
                    content = extIndexerDict[Path.GetExtension(documentName).ToLower()].GetContent(filename,documentName, ref altered);
                }
            }
            catch (Aspose.Words.UnsupportedFileFormatException e)
            {
                // The Aspose format exception must be caught before the general handlers, as C#
                // requires the more specific catch first; all three handlers clear content and set
                // success false.
                content = string.Empty;
                success = false;
                CMSLogger.Logger.Error("FileDocument.SearchContent - Aspose does not support content extraction for file - " + filename + ". " + e.Message);
                return;
            }
            catch (NullReferenceException e)
            {
                content = string.Empty;
                success = false;
                CMSLogger.Logger.Error("FileDocument.SearchContent - Error extracting content for - " + filename, e);
                return;
            }
            catch (Exception e)
            {
                content = string.Empty;
                success = false;
                CMSLogger.Logger.Error("FileDocument.SearchContent - Error extracting content for - " + filename, e);
                return;
            }
        }

        // this function may be shared with the IndexWriterBatch code
        public static Document AddDDFields(Document luceneDoc, IDataDrivenInfo info)
        {
            // A fresh list for each top-level call, so infos visited while building an earlier
            // document do not suppress fields in this one.
            List<int> encountered=new List<int>();
            return AddDDFields(luceneDoc, info, ref encountered);
        }

        /// <summary>
        /// Add fields as needed.
        /// </summary>
        public static Document AddDDFields(Document luceneDoc, IDataDrivenInfo info, ref List<int> encountered)
        {
            // encountered holds info IDs only, so recursion stops at cycles and at infos already
            // merged, and two infos of different models that share an ID are treated as one.
            if ((info == null)||(encountered.Contains(info.ID)))
            {
                return luceneDoc;
            }
            encountered.Add(info.ID);
            foreach (IDataDrivenAttribute attrib in info.Attributes)
            {
                #region 121
                // One-to-one merges only child[0] into this document; a missing collection, an
                // invalid FK or an empty collection is skipped.
                if (attrib.Model.Attributes.GetBoolean(OneToManyConstants.ONE_TO_ONE, false))
                {
                    OneToManyCollection child = attrib.Value as OneToManyCollection;
                    if ((child == null) ||
                        (child.FKId == InfoBase.INVALID_ID) ||
                        (child.Count == 0))
                    {
                        continue;
                    }
                    // add the fields of the child info to the same search document
                    AddDDFields(luceneDoc, child[0], ref encountered);
                }
                else if (attrib.Model.Attributes.GetBoolean(OneToManyConstants.ONE_TO_MANY, false))
                {
                    // One-to-many merges every child, each recursing through its own links with
                    // the same shared encountered list.
                    OneToManyCollection child = attrib.Value as OneToManyCollection;
                    if ((child == null) ||
                        (child.FKId == InfoBase.INVALID_ID) ||
                        (child.Count == 0))
                    {
                        continue;
                    }
                    // add the fields of every child info to the same search document
                    foreach (IDataDrivenInfo item in child)
                    {
                        AddDDFields(luceneDoc, item, ref encountered);
                    }
                }
                #endregion

                // Reached after the link handling too, so a searchable link attribute also gets
                // its own field holding the children's names.
                if (!string.IsNullOrEmpty(attrib.Model.Attributes.GetString("searchName", string.Empty)) ||
                    attrib.Model.Attributes.GetBoolean("searchable", false))
                {
                    string searchName = ToSearchField(attrib.Model.Attributes.GetBoolean("searchable", false)
                        ? EntityUtil.GetNameOrTitle(attrib)
                        : attrib.Model.Attributes.GetString("searchName", string.Empty));
                    if (!string.IsNullOrEmpty(searchName))
                    {
                        // Null gives an empty value; a DateTime becomes year-month-day digits via
                        // CreatedFormattedSearchDate, so dates compare and sort as text.
                        string value = attrib.Value != null
                            ? (attrib.Value is DateTime 
                               ? CreatedFormattedSearchDate((DateTime) attrib.Value) 
                               : attrib.Value.ToString())
                            : string.Empty;

                        // A collection replaces the value with its non-empty child names joined by
                        // "; ", for example "Alpha; Beta"; an empty collection gives an empty
                        // value.
                        if (attrib.Value is OneToManyCollection)
                        {
                            StringBuilder collValues = new StringBuilder();
                            foreach (IDataDrivenInfo child in attrib.Value as OneToManyCollection)
                            {
                                if (!string.IsNullOrEmpty(child.Name))
                                {
                                    if (collValues.Length != 0)
                                    {
                                        collValues.Append("; ");
                                    }
                                    collValues.Append(child.Name);
                                }
                            }
                            value = collValues.ToString();
                        }
                        //if extraction of a userinfo object from the datadriveninfo
                        else if (attrib.Value is IUserInfo && ((IUserInfo)attrib.Value).ID != InfoBase.INVALID_ID)
                        {
                            // A user with a valid ID is indexed as friendly name then ID, for
                            // example "Editor 42".
                            IUserInfo search = (IUserInfo)attrib.Value;
                            value = string.Format("{0} {1}", search.FriendlyName, search.ID);
                        }

                        // Each flag is true only when the attribute text equals "True" ignoring
                        // case; any of the three stores the value so it can be read back from a
                        // hit.
                        bool isAbstract = attrib.Model.Attributes.ContainsKey("searchAbstract") &&
                                          string.Compare(attrib.Model.Attributes["searchAbstract"], bool.TrueString, true) == 0;
                        bool isSummary = attrib.Model.Attributes.ContainsKey("summarydisplay") &&
                                         string.Compare(attrib.Model.Attributes["summarydisplay"], bool.TrueString, true) == 0;
                        bool isStored = attrib.Model.Attributes.ContainsKey("searchStore") &&
                                         string.Compare(attrib.Model.Attributes["searchStore"], bool.TrueString, true) == 0;

                        Field.Store store = isAbstract || isSummary || isStored ? Field.Store.YES : Field.Store.NO;

                        // Field names may repeat across attributes and merged children; Lucene
                        // keeps each as a further value of the same field.
                        luceneDoc.Add(new Field(searchName, value, store, Analyzed));
                    }
                }
            }
            return luceneDoc;
        }

        public static Term CreateTerm(string field, string text)
        {
            Term t = new Term(field, text);
            return t;
        }

        /// <summary>
        /// The text is not analyzed, so the query matches NotAnalyzed fields such as SEARCH_ID only
        /// by their exact whole value.
        /// </summary>
        public static TermQuery CreateTermQuery(string field, string text)
        {
            TermQuery q = new TermQuery(CreateTerm(field, text));
            return q;
        }

        /// <summary>
        /// Invariant culture fixes digits and calendar whatever the thread culture; the result is
        /// eight digits, year then month then day.
        /// </summary>
        public static string CreatedFormattedSearchDate(DateTime dt)
        {
            return dt.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
        }
    }
}
