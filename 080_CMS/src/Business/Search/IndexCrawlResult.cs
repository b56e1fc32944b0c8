/*
 * Defines the result types that index crawler actions return, and a base class for those actions.
 * When it is constructed, AIndexCrawlerAction loads every IIndexContributer plugin once into a
 * dictionary keyed by ModelId. Subclasses look up a contributor per model through GetContributer.
 * They implement Action for each Lucene document and ProcessIndexCrawlCompletion for the
 * completion step.
 */
using System;
using CMS.Business.Search;
using Lucene.Net.Documents;
using System.Collections.Generic;

namespace CMS.Business.Search
{
    /// <summary>
    /// Carries a single RemoveAction flag, which can be set through the constructor or the
    /// property.
    /// </summary>
    public class ProcessIndexCrawlCompletionResult : IProcessIndexCrawlCompletionResult
    {
        private bool _removeAction = false;
        
        public ProcessIndexCrawlCompletionResult(bool removeAction)
        {
            _removeAction = removeAction;
        }

        #region IProcessIndexCrawlCompletionResult Members

        public bool RemoveAction
        {
            get
            {
                return _removeAction;
            }
            set
            {
                _removeAction = value;
            }
        }
        #endregion
    }

    /// <summary>
    /// The attribute lets binary serialization copy the three properties of a crawl result.
    /// </summary>
    [Serializable()]
    public class IndexCrawlResult
    {
        public bool Indexed { get; set; }
        public bool Deleted { get; set; }
        public string Message { get; set; }

        public IndexCrawlResult(bool indexed, bool deleted, string message)
        {
            Indexed = indexed;
            Deleted = deleted;
            Message = message;
        }
    }

    public abstract class AIndexCrawlerAction : IIndexCrawlerAction
    {
        private Dictionary<string, IIndexContributer> _contributers = null;

        public AIndexCrawlerAction()
        {
            LoadContributers();
        }

        /// <summary>
        /// Dictionary.Add throws on a repeated key, so two plugins with the same ModelId make the
        /// constructor fail. Every item in the plugin list must implement IIndexContributer, or the
        /// cast in the foreach throws.
        /// </summary>
        private void LoadContributers()
        {
            Business.Plugin.PluginManager pm = new Business.Plugin.PluginManager();
            pm.InterfacePlugin = true;
            pm.PluginType = typeof(IIndexContributer);
            System.Collections.ArrayList plugins = pm.GetPlugins();

            _contributers = new Dictionary<string, IIndexContributer>();
            foreach (IIndexContributer plugin in plugins)
            {
                _contributers.Add(plugin.ModelId, plugin);
            }
        }

        /// <summary>
        /// Returns null both for a null or empty model id and for an id that no loaded plugin
        /// registered.
        /// </summary>
        protected IIndexContributer GetContributer(string modelId)
        {
            if (string.IsNullOrEmpty(modelId)) { return null; }

            if (!_contributers.ContainsKey(modelId)) return null;
            return _contributers[modelId];
        }

        # region IIndexCrawlerAction Members

        public abstract string Name { get; }
        public abstract bool Enabled { get; }

        public abstract IndexCrawlResult Action(int luceneDocumentId, Document doc);
        public abstract IProcessIndexCrawlCompletionResult ProcessIndexCrawlCompletion();

        #endregion
    }

    
}
