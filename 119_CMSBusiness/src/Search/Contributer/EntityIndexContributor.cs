/*
 * Indexes records of the generic entity model and adds to each record's Lucene document the
 * decorators stored for it in the Entitycontext table. The model is fetched from DDMdlCache once,
 * at construction. ResolveInfo, ConstructLuceneDocument and ConstructAbstract prepare a record for
 * indexing, with ConstructLuceneDocument calling GetDecorators, which opens a new SQL connection
 * on each call. GetIndexedFields and SearchFields expose the decorator field next to the
 * data-driven fields. BuildSearchResults runs a READ check for security models, then loads
 * descriptors for the hit IDs, keyed by ID. Errors are logged and answered with an empty string,
 * an empty dictionary or null.
 */
using CMS.Business.DataDriven;
using CMS.Business.Notification;
using CMS.Business.Search;
using CMS.Business.Security.Shared;
using CMS.Business.Util;
using Lucene.Net.Analysis;
using Lucene.Net.Documents;
using Lucene.Net.Search.Highlight;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using CMSLogger = CMS.Business.Util.CMSLogger;
namespace CMS.Business.Search.Contributer
{
    /// <summary>
    /// This contrib supports the indexing of entity types
    /// </summary>
    public class EntityIndexContributor : IIndexContributer
    {
        #region IIndexContributer Members

        public ISearchMgmtSession SearchMgmtSession
        {
            set { _searchMgmtSession = value; }
        }

        /// <summary>
        /// Distinct values of the stored decorator field, joined with ";". A document holding vip,
        /// vip and archived gives "vip;archived", and one with no decorator field gives an empty
        /// string.
        /// </summary>
        public Dictionary<string, string> GetIndexedFields(Document luceneDocument)
        {
            var saerchFields = new Dictionary<string, string>();
            saerchFields.Add(EntitySearchFields.DECORATOR, string.Join(";",luceneDocument.GetFields(EntitySearchFields.DECORATOR).Select(x=>x.GetStringValue()).Distinct()));
            return saerchFields;
        }

        #endregion


        private ISearchMgmtSession _searchMgmtSession = null;
        /// <summary>
        /// Resolved once in the constructor by the entity model key; every model-based member reads
        /// this field.
        /// </summary>
        private IDataDrivenModel model = null;

        public EntityIndexContributor()
        {
             model = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.ENTITY); 
        }

        #region IIndexContributerEx

        public string InfoType
        {
            get { return model.ModelName; }
        }

        public string ModelId
        {
            get { return model.ID; }
        }

        public string ModelVersion
        {
            get { return "1.0"; }
        }

        public string NotifyClass
        {
            get { return model.ModelName; }
        }

        public NotificationType NotifyType
        {
            get { return NotificationType.CREATE; }
        }

        public List<string> SearchFields
        {
            get
            {
                // Lists the entity model's data-driven fields, then the ID field, then the
                // decorator field, so queries also match decorator text.
                List<String> searchFields = LuceneHelper.GetDDSearchFields(new List<IDataDrivenModel>() {model});

                searchFields.Add(LuceneHelper.ID);

                searchFields.Add(EntitySearchFields.DECORATOR);

                return searchFields;
            }
        }

        

        public RequiresIndexResult RequiredIndexing(IInfo info)
        {
            return RequiresIndexResult.REQUIRED;
        }

        public string ConstructAbstract(IInfo info)
        {
            var ddinfo = info as IDataDrivenInfo;
            if (ddinfo == null)
                return string.Empty;
            try
            {
                //list of each field/value pair that can be displayed
                List<string> displayPair = new List<string>();
                var displayProperties = ddinfo.DisplayProperties;
               
               // Builds one "key: value" line per display property in key order, each ending with
               // a newline. A null value throws on ToString and ends in the catch with an empty
               // abstract.
               foreach (string key in displayProperties.Keys)
                    displayPair.Add(string.Format("{0}: {1}", key, displayProperties[key].ToString()));
                //building string of display values
                var displayValues = new System.Text.StringBuilder();
                foreach (string pair in displayPair)
                {
                    displayValues.Append(pair);
                    displayValues.Append(Environment.NewLine);
                }
                return displayValues.ToString();
        

            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("Failed to construct search abstract for case with id " + info.ID, ex);
                return string.Empty;
            }
        }

        public string GetAbstract(Document luceneDocument, Analyzer analyzer, Highlighter highlighter)
        {
            // Uses only the stored ABSTRACT field of the hit, giving an empty string when it is
            // absent.
            string lqPath = luceneDocument.Get(LuceneHelper.ABSTRACT);
            if (lqPath == null)
                return string.Empty;
            else return lqPath;
        }

        public Document ConstructLuceneDocument(IInfo info, string content)
        {
            // The content argument is dropped; the document depends only on the info.
            return ConstructLuceneDocument(info);
        }

        public Document ConstructLuceneDocument(IInfo info)
        {
            try
            {
                Document document = new Document();

                var ddinfo = info as IDataDrivenInfo;
                // Only data-driven infos are indexed; any other info returns null before the
                // decorator query runs.
                if (ddinfo == null)
                    return null;
                // The document returned by AddDDFields replaces the local one before decorators
                // are added to it.
                document = LuceneHelper.AddDDFields(document, ddinfo);

                //let's extract the decorator(s) and add to lucene document
                var decorators = GetDecorators(info.ID); 
                // Each decorator becomes its own stored, analyzed field under the same name.
                // Duplicate rows show up as repeated values, which GetIndexedFields later
                // collapses.
                foreach (var decorator in decorators)
                {
                    document.Add(new Field(EntitySearchFields.DECORATOR, decorator, Field.Store.YES, LuceneHelper.Analyzed));
                }

                return document;
            }
            catch (Exception ex)
            {
                // An error from the field helper or the decorator query lands here, so the entity
                // gets no document at all rather than one without decorators.
                CMSLogger.Logger.Error("Error constructing lucene for entity id=" + info.ID, ex);
                return null;
            }
        }

        /// <summary>
        /// Returns the decorator values of one entity in the order the reader yields them; an
        /// entity with no rows gives an empty list.
        /// </summary>
        private List<string> GetDecorators(int entityId)
        {
            List<string> decorators = new List<string>();

            using (var connection=ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (var cmd = new SqlCommand("select decorator from Entitycontext where fk_entity_id=@entityId",connection))
                {
                    // The ID travels as a SQL parameter rather than being spliced into the query
                    // text.
                    cmd.Parameters.AddWithValue("@entityId", entityId);
                    // Opened only after the command is built; the outer using closes the
                    // connection when it disposes it.
                    cmd.Connection.Open();
                    using(var reader=cmd.ExecuteReader())
                    {
                        while(reader.Read())
                        {
                            // A NULL decorator column makes this cast throw; the exception reaches
                            // ConstructLuceneDocument, which logs it and returns null.
                            decorators.Add((string)reader["decorator"]);
                        }
                    }
                }
            }

            return decorators;
        }
        public IInfo ResolveInfo(Object eventObject)
        {
            // The info test comes first, so an object that is also a descriptor is returned
            // without a reload.
            if (eventObject is IDataDrivenInfo)
            {
                return eventObject as IDataDrivenInfo;
                
            }
            else if (eventObject is IDataDrivenEntityInfoDescriptor)
            {
                var ddDescriptor = eventObject as IDataDrivenEntityInfoDescriptor;

                // A descriptor is replaced by the full record, loaded by model ID and record ID
                // through the entity session.
                return EntityUtil.Instance.Session.FindByPrimaryKey(ddDescriptor.ModelId, ddDescriptor.ID);
                
            }

            // Any other event object yields null.
            return null;
        }

        public ConcurrentDictionary<int, ISearchResult> BuildSearchResults(List<int> resultIds, ISearchDetails searchDetails, CMS.Business.User.IUserInfo userInfo)
        {
            var searchResultsDictionary = new ConcurrentDictionary<int, ISearchResult>();

            // The READ check applies only to security models. Any exception from it ends the call
            // with an empty dictionary and no log entry.
            try
            {
                //verify the user has sufficient rights to read this model.
                //if this is a security model we will have the rights implicilty
                //Add an independent exception to handle this scenario. 
                if (RoleController.Instance.IsSecurityModel(model))
                    RoleController.Instance.Check(model.ModelName, new string[] { "READ" }, UserLogonContextHelper.LogonContext.UserId);
            }

            catch (Exception)
            {
                //ignore
                return searchResultsDictionary;
            }

            try
            {

                
                List<DDQueryParameter> queryList = new List<DDQueryParameter>();

                
                foreach (int docId in resultIds)
                {
                    // Each hit ID adds an "id = value" condition joined by OR; IDs 4 and 9 select
                    // either record.
                    queryList.Add(new DDQueryParameter("id", docId, " OR ", " = "));
                }
                
                var casesForSearchResults = DataDrivenEntityPersistence.Instance.FindAllDescriptors(model, queryList);

                // Entries are keyed by descriptor ID, so a repeated ID keeps only the last
                // descriptor.
                foreach (var caseDocument in DataDrivenEntityPersistence.Instance.FindAllDescriptors(model, queryList)) 
                {
                    //createan object to represent the search result and it to our search result dictionary
                    var searchResultsObject = new SearchResult();

                    //build it up.
                    searchResultsObject.InfoDes = caseDocument;
                    //add it to the collection
                    searchResultsDictionary[caseDocument.ID] = searchResultsObject;
                }
                return searchResultsDictionary;
               
            }
            catch (Exception e)
            {
                // Lookup failures are logged, and the method then returns null, not an empty
                // dictionary.
                CMSLogger.Logger.Error(e);
                
            }
            return null;
        }

        #endregion
    }
}
