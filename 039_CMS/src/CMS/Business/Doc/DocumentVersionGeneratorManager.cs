using System;
using System.Collections.Generic;
using CMS.Business.Util;
using CMS.Business.Plugin;

namespace CMS.Business.Doc
{
    /// <summary>
    /// A manager for document version generators, a singleton class whose major purpose is
    /// to keep track of (and load) version generation plugins.
    /// </summary>
    public class DocumentVersionGeneratorManager
    {
        private List<IDocumentVersionGenerator> _generators = null;
        /// <summary>
        /// Default constructor
        /// </summary>
        private DocumentVersionGeneratorManager()
        {
            // Load all the generators from the plugins
            _generators = LoadGenerators();
        }

        /// <summary>
        /// Returns a collection of loaded version generators
        /// </summary>        
        public List<IDocumentVersionGenerator> VersionGenerators
        {
            get { return _generators; }
        }

        #region singleton
        private static DocumentVersionGeneratorManager _instance;
        /// <summary>
        /// Accessor for the singleton instance
        /// </summary>
        public static DocumentVersionGeneratorManager Instance
        {
            get
            {
                // There is no lock, so two threads could each build an instance and load the
                // plugins twice.
                if (_instance == null)
                {
                    _instance = new DocumentVersionGeneratorManager();
                }
                return _instance;
            }
        }
        #endregion

        /// <summary>
        /// Loads the plugged in document version generators.  If there was an error
        /// loading any plugins an empty array is returned.
        /// </summary>
        /// <returns></returns>
        private List<IDocumentVersionGenerator> LoadGenerators()
        {
            try
            {
                List<IDocumentVersionGenerator> generators = new List<IDocumentVersionGenerator>();

                // retrieve all version generator plugins
                PluginManager pm = new PluginManager();
                pm.InterfacePlugin = true;
                pm.PluginType = typeof(IDocumentVersionGenerator);
                // The cast happens in the foreach, so a plugin that doesn't implement the
                // interface throws and lands in the catch below.
                foreach (IDocumentVersionGenerator ver in pm.GetPlugins())
                {
                    generators.Add(ver);
                }

                return generators;
            }
            catch (Exception exc)
            {
                CMSLogger.Logger.Error(exc);
                // Any plugin failure drops all of the generators, not only the one that failed.
                // Callers get an empty list, never null.
                return new List<IDocumentVersionGenerator>(0);
            }
        }

    }
}
