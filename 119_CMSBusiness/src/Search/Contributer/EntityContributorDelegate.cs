/*
 * Indexes records of one data-driven model, the one passed to the constructor, and turns search
 * hits back into results for that model. For indexing, ResolveInfo turns an event object into an
 * IDataDrivenInfo, ConstructLuceneDocument fills a Lucene document from the record's data-driven
 * fields, and ConstructAbstract renders its display properties as text. At query time,
 * SearchFields lists the fields to search, GetAbstract reads the stored abstract from a hit, and
 * BuildSearchResults loads descriptors for the hit IDs after a READ check on security models.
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
using CMSLogger = CMS.Business.Util.CMSLogger;
namespace CMS.Business.Search.Contributer
{
    /// <summary>
    /// Created by DataDrivenEntityIndexContributerEx.Contributers with one model each; the model
    /// must be non-null because the model-based members dereference it.
    /// </summary>
    class EntityContributorDelegate : IIndexContributer
    {
        #region IIndexContributer Members

        public ISearchMgmtSession SearchMgmtSession
        {
            set { _searchMgmtSession = value; }
        }

        /// <summary>
        /// Always a new empty dictionary; nothing is read from the document.
        /// </summary>
        public Dictionary<string, string> GetIndexedFields(Document luceneDocument)
        {
            var saerchFields = new Dictionary<string, string>();
            
            return saerchFields;
        }

        #endregion


        private ISearchMgmtSession _searchMgmtSession = null;
        /// <summary>
        /// Set once in the constructor; InfoType, ModelId, NotifyClass, SearchFields and
        /// BuildSearchResults all read it.
        /// </summary>
        private IDataDrivenModel model = null;

        public EntityContributorDelegate(IDataDrivenModel model)
        {
            this.model = model;
            
        }

        #region IIndexContributerEx

        public string InfoType
        {
            // InfoType and NotifyClass both use the model name, while ModelId uses the model ID.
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
                // Searches only this one model's fields, with the ID field appended after them.
                List<String> searchFields = LuceneHelper.GetDDSearchFields(new List<IDataDrivenModel>() {model});

                searchFields.Add(LuceneHelper.ID);
                
                return searchFields;
            }
        }

        

        public RequiresIndexResult RequiredIndexing(IInfo info)
        {
            return RequiresIndexResult.REQUIRED;
        }

        public string ConstructAbstract(IInfo info)
        {
            // Any info that is not an IDataDrivenInfo, including null, yields an empty abstract
            // before the try is entered.
            var ddinfo = info as IDataDrivenInfo;
            if (ddinfo == null)
                return string.Empty;
            try
            {
                //list of each field/value pair that can be displayed
                List<string> displayPair = new List<string>();
                var displayProperties = ddinfo.DisplayProperties;
               
               // Each key becomes one "key: value" line, in the order the keys are enumerated;
               // Title = Pump repair and Status = Open give "Title: Pump repair" and "Status:
               // Open", each followed by a newline, the last one included. A null value makes
               // ToString throw, and the catch turns that into a logged error and an empty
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
            // The analyzer and highlighter are not consulted: the text is the stored ABSTRACT
            // field of the hit, or an empty string when the document lacks it.
            string lqPath = luceneDocument.Get(LuceneHelper.ABSTRACT);
            if (lqPath == null)
                return string.Empty;
            else return lqPath;
        }

        public Document ConstructLuceneDocument(IInfo info, string content)
        {
            // The content argument is dropped; the document is built from the info alone.
            return ConstructLuceneDocument(info);
        }

        public Document ConstructLuceneDocument(IInfo info)
        {
            try
            {
                Document document = new Document();

                // A non-data-driven info returns null from inside the try, with no log entry.
                var ddinfo = info as IDataDrivenInfo;
                if (ddinfo == null)
                    return null;
                // The document returned by AddDDFields replaces the local one and is what the
                // caller receives.
                document = LuceneHelper.AddDDFields(document, ddinfo);


                return document;
            }
            catch (Exception ex)
            {
                // Any exception while adding fields is logged with the info's ID, and the record
                // gets no document.
                CMSLogger.Logger.Error("Error constructing lucene for case id=" + info.ID, ex);
                return null;
            }
        }

        public IInfo ResolveInfo(Object eventObject)
        {
            // The info test comes first, so an object that is both an info and a descriptor is
            // returned as is rather than reloaded.
            if (eventObject is IDataDrivenInfo)
            {
                return eventObject as IDataDrivenInfo;
                
            }
            else if (eventObject is IDataDrivenEntityInfoDescriptor)
            {
                var ddDescriptor = eventObject as IDataDrivenEntityInfoDescriptor;

                // A descriptor is replaced by the full record, loaded through the entity session
                // by model ID and record ID.
                return EntityUtil.Instance.Session.FindByPrimaryKey(ddDescriptor.ModelId, ddDescriptor.ID);
                
            }

            return null;
        }

        public ConcurrentDictionary<int, ISearchResult> BuildSearchResults(List<int> resultIds, ISearchDetails searchDetails, CMS.Business.User.IUserInfo userInfo)
        {
            var searchResultsDictionary = new ConcurrentDictionary<int, ISearchResult>();

            // The READ check runs only for models that RoleController reports as security models.
            // Any exception from it, whatever its cause, ends the call with an empty dictionary,
            // so this model contributes no hits.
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
                    // Each hit ID becomes an "id = value" condition joined with OR, so IDs 4 and 9
                    // give two parameters matching either record.
                    queryList.Add(new DDQueryParameter("id", docId, " OR ", " = "));
                }
                
                var casesForSearchResults = DataDrivenEntityPersistence.Instance.FindAllDescriptors(model, queryList);

                // Results are keyed by each descriptor's own ID; a repeated ID overwrites the
                // earlier entry.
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
                // After a failed lookup the error is logged and the method returns null, unlike
                // the empty dictionary returned when the READ check throws.
                CMSLogger.Logger.Error(e);
                
            }
            return null;
        }

        #endregion
    }
}
