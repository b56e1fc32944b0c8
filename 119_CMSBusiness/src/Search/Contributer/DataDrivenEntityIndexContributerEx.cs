/*
 * Exposes one indexing contributor for each searchable data-driven one-to-many model. The list is
 * rebuilt from the models in DDMdlCache each time Contributers is read. The class's own
 * IIndexContributerEx members do no indexing: they return empty strings, an empty field list or
 * dictionary, null documents and null results. Indexing, abstracts and result building therefore
 * happen in the EntityContributorDelegate instances it hands out, each bound to one model.
 */
using CMS.Business.DataDriven;
using CMS.Business.Notification;
using CMS.Business.Search;
using CMS.Business.Util;
using Lucene.Net.Analysis;
using Lucene.Net.Documents;
using Lucene.Net.Search.Highlight;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace CMS.Business.Search.Contributer
{
    public class DataDrivenEntityIndexContributerEx : IIndexContributerEx
    {
        #region IIndexContributerEx Members

        public ISearchMgmtSession SearchMgmtSession
        {
            set { _searchMgmtSession = value; }
        }

        /// <summary>
        /// Returns a new, empty dictionary on every call, whatever the document holds.
        /// </summary>
        public Dictionary<string, string> GetIndexedFields(Document luceneDocument)
        {
            var saerchFields = new Dictionary<string, string>();
            return saerchFields;
        }

        public string InfoType
        {
            get { return string.Empty; }
        }

        public string ModelId
        {
            get { return string.Empty; }
        }

        public string ModelVersion
        {
            get { return string.Empty; }
        }

        public List<string> SearchFields
        {
            get { return new List<string>(); }
        }

        public string NotifyClass
        {
            get { return string.Empty; }
        }

        public NotificationType NotifyType
        {
            get { return NotificationType.CREATE; }
        }

        #endregion

        private ISearchMgmtSession _searchMgmtSession = null;

        public List<IIndexContributer> Contributers
        {
            // Builds a new list on every read, so repeated reads give distinct delegate objects
            // that reflect the models cached at that moment.
            get
            {
                var contributers = new List<IIndexContributer>();
                // A model is kept only when its searchable attribute equals "True" ignoring case:
                // "true" or "TRUE" qualify, while "yes" or a missing attribute do not.
                foreach (var model in DDMdlCache.Instance.GetModels(true).Values)
                {
                    //only create contributors for one-to-many models that are flagged as searchable
                    if (model is DataDrivenGenericOneToManyModel && model.Attributes.ContainsKey("searchable") && string.Compare(model.Attributes["searchable"], Boolean.TrueString, true) == 0)
                    {

                        // The document model is matched by exact ordinal equality, while the
                        // entity model ID is matched ignoring case.
                        if (model.ID == KnownDataDrivenEntities.DOCUMENT || string.Compare(model.ID, KnownDataDrivenEntities.ENTITY, true) == 0)
                            continue; //don't make a contributer for the generic document or entity model

                        // Each delegate keeps the model it was built from and takes its InfoType,
                        // ModelId and search fields from it.
                        contributers.Add(new EntityContributorDelegate(model));
                    }
                }

                return contributers;
            }
        }

        #region IIndexContributerEx Members


        /// <summary>
        /// Always REQUIRED, as for the per-model contributors.
        /// </summary>
        public RequiresIndexResult RequiredIndexing(IInfo info)
        {
            return RequiresIndexResult.REQUIRED;
        }

        public string ConstructAbstract(IInfo info)
        {
            return string.Empty;
        }

        public string GetAbstract(Document luceneDocument, Analyzer analyzer, Highlighter highlighter)
        {
            return string.Empty;
        }

        public Document ConstructLuceneDocument(IInfo info, string content)
        {
            // Returning null means this wrapper never yields a Lucene document itself; only the
            // delegates build documents.
            return null;
        }

        public Document ConstructLuceneDocument(IInfo info)
        {
            return null;
        }

        public IInfo ResolveInfo(object eventObject)
        {
            return null;
        }

        /// <summary>
        /// Returns null rather than an empty dictionary, so callers get no results from the wrapper
        /// itself.
        /// </summary>
        public ConcurrentDictionary<int, ISearchResult> BuildSearchResults(List<int> resultIds, ISearchDetails searchDetails, CMS.Business.User.IUserInfo userInfo)
        {
            return null;

        }

        #endregion
    }
}
