/*
 * Feeds case records into a Lucene search index and turns search hits back into case results.
 * ResolveInfo maps an event object to case info. ConstructLuceneDocument reloads the case by id
 * and merges its attributes into the passed info, then indexes fixed case fields, data-driven
 * fields and client fields. BuildSearchResults runs one SQL query joining cases to the client
 * table, then filters rows by archive options and ACL permission. The config flag
 * cms.search.case.includeclientfields decides both which client fields SearchFields lists and
 * which client fields each document gets.
 */
using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.DataDriven.Persistence;
using CMS.Business.DataDriven.Schema;
using CMS.Business.Notification;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Config;
using CMS.Security;
using Lucene.Net.Analysis;
using Lucene.Net.Documents;
using Lucene.Net.Search.Highlight;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace CMS.Business.Search
{
    public class CaseIndexContributer : IIndexContributer
    {
        /// <summary>
        /// Built on the first SearchFields get and kept for the life of the instance; nothing in
        /// this class clears it, so model changes after that first call are not picked up.
        /// </summary>
        private List<string> searchFields = null;
        /// <summary>
        /// Resolved once in the constructor; ConstructLuceneDocument uses it to reload the full
        /// case by id before indexing.
        /// </summary>
        private IDataDrivenCaseMgmtSession _caseMgmtSession = null;
        private ISearchMgmtSession _searchMgmtSession = null;
        
        public ISearchMgmtSession SearchMgmtSession 
        {
            set { _searchMgmtSession = value; } 
        }

        public string InfoType
        {
            get { return DefaultInfoTypes.Instance.CaseType; }
        }

        public string ModelId
        {
            get { return KnownDataDrivenEntities.CASE; }
        }

        public string ModelVersion
        {
            get { return "1.0"; }
        }

        public List<string> SearchFields
        {
            get
            {
                if (searchFields == null)
                {
                    List<IDataDrivenModel> allModels = new List<IDataDrivenModel>();

                    // Only case models contribute data-driven search fields; other model kinds in
                    // the cache are skipped.
                    foreach (IDataDrivenModel ddModel in DDMdlCache.Instance.GetModels(true).Values)
                    {
                        if (ddModel is IDataDrivenCaseModel)
                        {
                            allModels.Add(ddModel);
                        }
                    }
                    // The list returned here is appended to, so the id and client name field names
                    // always follow the data-driven names.
                    searchFields = LuceneHelper.GetDDSearchFields(allModels);
                    searchFields.Add(LuceneHelper.ID);
                    searchFields.Add(CasesSearchFields.CLIENT_NAME);
                    // The same flag is read in ConstructLuceneDocument, so the listed client
                    // fields match the ones written into documents.
                    if (CMSConfigurationSettings.GetConfigBoolean("cms.search.case.includeclientfields", false))
                    {
                        searchFields.AddRange(GetClientSearchFields());
                    }
                }
                return searchFields;
             }
        }

        public CaseIndexContributer()
        {
            _caseMgmtSession = (IDataDrivenCaseMgmtSession)SessionResolver.Resolve(typeof(IDataDrivenCaseMgmtSession), "DataDrivenMgmtSession");
        }

        public RequiresIndexResult RequiredIndexing(IInfo info)
        {
            // Every info is reported as needing indexing; no check is made on its contents.
            return RequiresIndexResult.REQUIRED;
        }

        private List<string> GetClientSearchFields()
        {
            try
            {
                List<string> fields = new List<string>();

                // If the known client entity key finds no model, the lowercase name "client" is
                // tried; if both fail, no client fields are listed.
                IDataDrivenModel clientModel = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.CLIENT);
                if (clientModel == null)
                {
                    clientModel = DDMdlCache.Instance.GetModel("client");
                }
                if (clientModel == null)
                {
                    return new List<string>();
                }
                // The "Client Name" attribute's SqlClass carries a "model" entry naming the model
                // that holds the name details, and the lookup switches to that model. For example,
                // a "Name" attribute whose searchName is "name" yields the field "client.name".
                IDataDrivenAttributeModel clientNameAttr = EntityUtil.GetAttribute("Client Name", clientModel, false);
                if (clientNameAttr != null && clientNameAttr.SqlClass != null && clientNameAttr.SqlClass.Attributes.ContainsKey("model"))
                {
                    clientModel = DDMdlCache.Instance.GetModel(clientNameAttr.SqlClass.Attributes["model"] as string);

                    string[] clientFields = new string[] { "Name", "DisplayAddresses", "DisplayNumbers" };

                    foreach (string clientField in clientFields)
                    {
                        clientNameAttr = EntityUtil.GetAttribute(clientField, clientModel, false);
                        // Attributes without a searchName are skipped, so the result holds between
                        // zero and three names.
                        if (clientNameAttr != null && clientNameAttr.Attributes.ContainsKey("searchName"))
                        {
                            fields.Add(string.Format("client.{0}", clientNameAttr.Attributes["searchName"]));
                        }
                    }
                }
                return fields;
            }
            catch (Exception e)
            {
                // Any failure here gives an empty list, so SearchFields still ends with the id and
                // client name fields.
                CMSLogger.Logger.Error(e);
                return new List<string>();
            }
        }

        #region imp 
        /// <summary>
        /// Non-case info yields an empty abstract. Each DisplayProperties pair becomes one "key:
        /// value" line ending in a newline, e.g. {Name: A, Ref: 7} gives "Name: A" and "Ref: 7" on
        /// separate lines, in dictionary enumeration order.
        /// </summary>
        public string ConstructAbstract(IInfo info)
        {
            ICaseInfo tmpInfo = info as ICaseInfo;

            if (tmpInfo == null)
            {
                return string.Empty;
            }

            try
            {
                List<string> fieldVals = new List<string>();

                Dictionary<string, string> displayKeyValuePairs= tmpInfo.DisplayProperties;

                foreach (string key in displayKeyValuePairs.Keys)
                {
                    // A null display value makes ToString throw; the catch below logs it and the
                    // whole abstract becomes empty.
                    fieldVals.Add(string.Format("{0}: {1}", key, displayKeyValuePairs[key].ToString()));
                }


                StringBuilder builder = new StringBuilder();
                foreach (string s in fieldVals)
                {
                    builder.Append(s);
                    builder.Append(Environment.NewLine);
                }
                return builder.ToString(); 
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Failed to construct search abstract for case with id " + tmpInfo.ID, e);
            }
            return string.Empty;
        }
        #endregion
        
        #region imp 
        /// <summary>
        /// Returns the abstract stored in the document as is; the analyzer and highlighter are not
        /// used, and a missing abstract becomes an empty string.
        /// </summary>
        public string GetAbstract(Document luceneDocument, Analyzer analyzer, Highlighter highlighter)
        {
            string abstractStr = luceneDocument.Get(LuceneHelper.ABSTRACT);
            return string.IsNullOrEmpty(abstractStr) ? string.Empty : abstractStr;
        }
        #endregion

        /// <summary>
        /// Expects the client's "Client Name" value to be a OneToManyCollection and uses its first
        /// entry. Name and DisplayAddresses are added under "client." plus their searchName,
        /// analyzed and not stored. Any missing key or failed cast is logged, and the document
        /// comes back with whatever was added before the failure.
        /// </summary>
        private Document AppendClientFields(Document luceneDoc, IClientInfo clientInfo)
        {
            try
            {
                if (clientInfo != null && clientInfo.AttributePairs.ContainsKey("Client Name"))
                {
                    IDataDrivenInfo clientNameInfo = (clientInfo["Client Name"].Value as OneToManyCollection)[0];

                    luceneDoc.Add(new Field("client." + clientNameInfo["Name"].Model.Attributes["searchName"], (string)clientNameInfo["Name"].Value, Field.Store.NO, LuceneHelper.Analyzed));
                    // A null DisplayAddresses value is indexed as an empty string, so the field is
                    // still present.
                    luceneDoc.Add(new Field("client." + clientNameInfo["DisplayAddresses"].Model.Attributes["searchName"], clientNameInfo["DisplayAddresses"].Value == null ? string.Empty : clientNameInfo["DisplayAddresses"].Value as string, Field.Store.NO, LuceneHelper.Analyzed));
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
            return luceneDoc;
        }

        /// <summary>
        /// The content argument is ignored; documents are built only from the case's own data.
        /// </summary>
        public Document ConstructLuceneDocument(IInfo info, string content)
        {
            return ConstructLuceneDocument(info);
        }

        public Document ConstructLuceneDocument(IInfo info)
        {
            try
            {
                Document cDoc = new Document();

                //if dd version - get info the proper way
                DataDrivenCaseInfo caseInfo = _caseMgmtSession.GetCaseByCaseID(info.ID) as DataDrivenCaseInfo;

                // When the case reloads by id, its non-empty attributes are merged into the passed
                // info. Only names not already there are added, so values already on the passed
                // info win. This mutates the caller's object. If the passed info is not a
                // DataDrivenCaseInfo, the merge target is null and the catch below returns null.
                if (caseInfo != null)
                {
                    DataDrivenCaseInfo ddCaseInfoReworked = info as DataDrivenCaseInfo;

                    foreach (IDataDrivenAttribute attribute in caseInfo.Attributes.Where(x => x.Value != null && !string.IsNullOrWhiteSpace(x.Value.ToString())))
                    {
                        DateTime dt = DateTime.MinValue;
                        // Values that parse as a date equal to DateTimeUtil.MIN_VALUE are not
                        // merged; other dates and non-date values go on to the name check.
                        if (DateTime.TryParse(attribute.Value.ToString(), out dt))
                        {
                            if (dt == DateTimeUtil.MIN_VALUE)
                            {
                                continue;
                            }
                        }

                        // Attributes are matched by model name, not by value.
                        if (!ddCaseInfoReworked.Attributes.Any(x => x.Model.Name == attribute.Model.Name))
                        {
                            ddCaseInfoReworked.AttributePairs.Add(attribute.Model.Name, attribute);
                        }
                    }

                    info = ddCaseInfoReworked;
                }

                IDataDrivenCaseInfo caseInfoToIndex = info as IDataDrivenCaseInfo;

                // Info that is not data-driven case info produces no document at all.
                if (caseInfoToIndex == null)
                {
                    return null;
                }
                else
                {
                    // Name and client id are not analyzed, so they match only exact terms; the
                    // other fixed fields are analyzed. None of these fields is stored.
                    cDoc.Add(new Field(CasesSearchFields.CASE_NAME, (caseInfoToIndex as CaseInfo).Name, Field.Store.NO, LuceneHelper.NotAnalyzed));
                    cDoc.Add(new Field(CasesSearchFields.CLIENT_ID, (caseInfoToIndex as CaseInfo).ClientId.ToString(), Field.Store.NO, LuceneHelper.NotAnalyzed));
                    cDoc.Add(new Field(CasesSearchFields.CASE_CATEGORY, (caseInfoToIndex as CaseInfo).Category, Field.Store.NO, LuceneHelper.Analyzed));
                    cDoc.Add(new Field(CasesSearchFields.CASE_INSTANCE, (caseInfoToIndex as CaseInfo).Instance, Field.Store.NO, LuceneHelper.Analyzed));
                    cDoc.Add(new Field(CasesSearchFields.STORAGE, (caseInfoToIndex as CaseInfo).Storage, Field.Store.NO, LuceneHelper.Analyzed));
                    cDoc.Add(new Field(CasesSearchFields.CLOSED, (caseInfoToIndex as CaseInfo).Closed.ToString(), Field.Store.NO, LuceneHelper.Analyzed));
                    
                    // The singular case label is read from DomainCache once and then held in the
                    // static field for every instance. If it is "Matter", the reference field is
                    // named "MatterRef".
                    if (string.IsNullOrEmpty(_caseSingular))
                    {
                        _caseSingular = DomainCache.Domain.CaseSingular;
                    }
                    cDoc.Add(new Field(String.Format("{0}Ref", _caseSingular), (caseInfoToIndex as CaseInfo).Reference, Field.Store.NO, LuceneHelper.Analyzed));
                    // AddDDFields returns the document it extended, so cDoc is reassigned to keep
                    // the chain.
                    cDoc = LuceneHelper.AddDDFields(cDoc, caseInfoToIndex);

                    //Client and fields for client name
                    IDataDrivenAttribute clientAttribute = EntityUtil.GetAttribute(KnownClientAttributeRoles.CASE_CLIENT_ATTRIBUTE, caseInfoToIndex);
                    // Prefers the client held in the case's client-role attribute; otherwise loads
                    // the client by the case's ClientId from the client model.
                    IClientInfo clientInfo = (clientAttribute != null && clientAttribute.Value is IClientInfo) ? clientAttribute.Value as IClientInfo : DataDrivenEntityPersistence.Instance.FindByPrimaryKey(DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.CLIENT), caseInfoToIndex.ClientId, null) as IClientInfo;
                    if (clientInfo == null)
                    {
                        clientInfo = DataDrivenEntityPersistence.Instance.FindByPrimaryKey(DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.CLIENT), caseInfoToIndex.ClientId, null) as IClientInfo;
                    }

                    // With the flag on, client details go through AppendClientFields and
                    // CLIENT_NAME is not written. With it off, only the client name is added, and
                    // it is the one stored field in this document.
                    if (CMSConfigurationSettings.GetConfigBoolean("cms.search.case.includeclientfields", false))
                    {
                        cDoc = AppendClientFields(cDoc, clientInfo);
                    }
                    else
                    {
                        if (clientInfo != null)
                        {
                            cDoc.Add(new Field(CasesSearchFields.CLIENT_NAME, clientInfo.Name, Field.Store.YES, LuceneHelper.Analyzed));
                        }
                    }
                    return cDoc;
                }

            }
            catch (Exception e)
            {
                // Any exception while building the document is logged with the case id, and no
                // document is returned.
                CMSLogger.Logger.Error("Error constructing lucene for case id=" + info.ID, e);
                return null;
            }
        }

        #region imp
        public string NotifyClass
        {
            get
            {
                return NotificationClass.CASE.ToString();
            }
        }
        #endregion

        #region imp
        public NotificationType NotifyType
        {
            get { return NotificationType.CREATE; }
        }
        #endregion

        #region imp
        /// <summary>
        /// Accepts the case info itself, an int primary key or a case descriptor; any other object
        /// resolves to null.
        /// </summary>
        public IInfo ResolveInfo(object eventObject)
        {
            if (eventObject is ICaseInfo)
            {
                return eventObject as ICaseInfo;
            }
            else if (eventObject is int)
            {
                return DataDrivenCasePersistenceSession.Instance.FindByPrimaryKey((int)eventObject);
            }
            else if (eventObject is ICaseInfoDescriptor)
            {
                return DataDrivenCasePersistenceSession.Instance.FindByPrimaryKey(((ICaseInfoDescriptor)eventObject).ID);
            }

            return null;
        }
        #endregion

        #region imp
        /// <summary>
        /// Returns results keyed by case id, or null if setup or the query fails. Per-row failures
        /// are only logged and do not stop the loop.
        /// </summary>
        public ConcurrentDictionary<int, ISearchResult> BuildSearchResults(List<int> resultIds, ISearchDetails searchDetails, IUserInfo userInfo)
        {
            try
            {
                ConcurrentDictionary<int, ISearchResult> searchResults = new ConcurrentDictionary<int, ISearchResult>();

                IDataDrivenModel clientModel = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.CLIENT);
                // Prefers the "displayname" attribute's SQL column and falls back to "name". If
                // neither attribute exists, the null dereference below is caught and the method
                // returns null.
                IDataDrivenAttributeModel clientModelName = EntityUtil.GetAttribute("displayname", clientModel, false);
                if (clientModelName == null || string.IsNullOrEmpty(clientModelName.SqlName))
                {
                    clientModelName = EntityUtil.GetAttribute("name", clientModel, false);
                }
                if (string.IsNullOrEmpty(clientModelName.SqlName))
                {
                    throw new Exception("Client Model does not have the name attribute");
                }

                // With no search options, both archived and non-archived cases are kept. Otherwise
                // each option of the case type turns one side on. For example, a single case
                // option with Archived true keeps only closed cases.
                bool includeArchived = searchDetails.SearchOptions.Count == 0 ? true : false;
                bool includeNonArchived = searchDetails.SearchOptions.Count == 0 ? true : false;
                foreach (SearchType searchType in searchDetails.SearchOptions)
                {
                    if (string.Compare(searchType.Type, DefaultInfoTypes.Instance.CaseType, true) == 0 &&
                        searchType.Archived)
                    {
                        includeArchived = true;
                    }
                    if (string.Compare(searchType.Type, DefaultInfoTypes.Instance.CaseType, true) == 0 &&
                        !searchType.Archived)
                    {
                        includeNonArchived = true;
                    }
                }

                using (SqlConnection conn = ConnectionManager.NewConnection)
                {
                    using (SqlCommand command = new SqlCommand(string.Empty, conn))
                    {
                        StringBuilder caseClauseBuilder = new StringBuilder();
                        // Ids [3, 8] give "[cases].[deleted]=0 AND ([cases].[id]=3 or
                        // [cases].[id]=8)". An empty list gives "AND ()", the query fails, and the
                        // outer catch returns null.
                        foreach (int id in resultIds)
                        {
                            if (caseClauseBuilder.Length != 0)
                            {
                                caseClauseBuilder.Append(" or ");
                            }
                            caseClauseBuilder.AppendFormat("[cases].[id]={0}", id);
                        }
                        caseClauseBuilder.Insert(0, "[cases].[deleted]=0 AND (");
                        caseClauseBuilder.Append(")");


                        // Table and column names come from the client model's SqlName and the
                        // chosen name attribute. The case model is not used here; every case row
                        // comes from the [cases] table.
                        command.CommandText = string.Format("SELECT [cases].[id] as caseid, [cases].[clientid], [cases].[name] as casename, [cases].[category], [cases].[instance], [cases].[reference] as casereference, [cases].[closed] as caseclosed, [{0}].[{1}] as clientname, [{0}].[reference] as clientreference, [{0}].[closed] as clientclosed, [{0}].[uniqueid] as clientuniqueid FROM [cases] INNER JOIN [{0}] ON [{0}].[id]=[cases].[clientid] WHERE {2}", clientModel.SqlName, clientModelName.SqlName, caseClauseBuilder);
                        command.Connection.Open();
                        SqlDataReader reader = command.ExecuteReader();
                        while (reader.Read())
                        {
                            // Each row has its own try, so one unreadable row is logged and
                            // skipped without losing the rest.
                            try
                            {
                                // The case model is found by category and instance. Rows whose
                                // pair has no model are skipped with a warning.
                                IDataDrivenModel caseModel = DDMdlCache.Instance.GetModelByCategoryAndInstance((string)reader["category"], (string)reader["instance"]);
                                if (caseModel == null)
                                {
                                    CMSLogger.Logger.WarnFormat("No model found for case id-{0}", reader["caseid"]);
                                    continue;
                                }
                                // "Archived" here means the case's closed flag.
                                bool archived = (bool)reader["caseclosed"];
                                if ((!includeArchived && archived) || (!includeNonArchived && !archived))
                                {
                                    continue;
                                }

                                CaseInfoDescriptor caseInfo = new CaseInfoDescriptor(caseModel.ID, (int)reader["caseid"], (int)reader["clientid"],
                                        (string)reader["casename"], (string)reader["casereference"], archived);

                                // Permission is checked only for a real user; a null user or one
                                // with INVALID_ID sees every matching case.
                                if (userInfo != null && userInfo.ID != InfoBase.INVALID_ID && !ACLSecurityManager.Instance.HasPermission(userInfo, caseInfo))
                                {
                                    continue;
                                }

                                ISearchResult result = new SearchResult();
                                result.InfoDes = caseInfo;

                                

                                // The result path has a single part: the case's client, labelled
                                // by the client name column.
                                ISearchPath path = new SearchPath(null);
                                List<ISearchPathPart> pathPart = new List<ISearchPathPart>();

                                ClientInfoDescriptor clientInfo = new ClientInfoDescriptor(clientModel.ID, (int)reader["clientid"],
                                        (string)reader["clientname"], InfoBase.INVALID_ID, (string)reader["clientreference"],
                                        (bool)reader["clientclosed"], (Guid)reader["clientuniqueid"]);

                                pathPart.Add(new SearchPathPart(clientInfo.Name, clientInfo));

                                path.Parts = pathPart;

                                result.Path = path;

                                // Results are keyed by case id, so a repeated id overwrites the
                                // earlier entry.
                                searchResults[result.InfoDes.ID] = result;

                            }
                            catch (Exception e)
                            {
                                CMSLogger.Logger.Error(e);
                            }
                        }
                        reader.Close();
                        command.Connection.Close();
                    }
                }
                return searchResults;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
            return null;
        }
        #endregion

        #region imp
        /// <summary>
        /// Looks up a fixed set of field names and returns only those present in the document, each
        /// with the string value of the first field of that name.
        /// </summary>
        public Dictionary<string, string> GetIndexedFields(Document document)
        {
            List<string> fields = new List<string>() { "matter", "fileNumber", "matterReference", "client.name", "client.displayaddress" };
            Dictionary<string, string> indexedValsDict = new Dictionary<string, string>();
            foreach (string field in fields)
            {
                if (document.GetField(field) != null && !indexedValsDict.ContainsKey(field))
                {
                    indexedValsDict.Add(field, document.GetField(field).GetStringValue());
                }
            }
            return indexedValsDict;
        }
        #endregion

        /// <summary>
        /// Static, so it is shared by all instances and filled on the first ConstructLuceneDocument
        /// call that finds it empty.
        /// </summary>
        private static string _caseSingular = string.Empty;
    }
}
