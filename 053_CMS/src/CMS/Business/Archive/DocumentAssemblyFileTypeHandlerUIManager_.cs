/*
 * Builds a process-wide lookup from file extension to user-interface assembly handler, filled from
 * plugins that implement IDocumentAssemblyFileTypeUiHandler. Each handler is registered under
 * every extension it lists, in lower case. When two handlers claim the same extension, the later
 * one in the plugin collection wins. The indexer picks a handler from the document's name and
 * falls back to an internal default that supports nothing and refuses collation, so an unknown
 * extension still yields a handler object instead of null.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using CMS.Business.Doc;
using CMS.Business.Util;
using CMS.Business.Plugin;

namespace CMS.Business.Archive
{
    public class DocumentAssemblyFileTypeHandlerUiManager
    {
        /// <summary>
        /// Created eagerly by the static initializer, so plugin discovery runs once, before the
        /// first read of Instance.
        /// </summary>
        private static DocumentAssemblyFileTypeHandlerUiManager instance = new DocumentAssemblyFileTypeHandlerUiManager();
        public static DocumentAssemblyFileTypeHandlerUiManager Instance { get { return instance; } }

        private Dictionary<string, IDocumentAssemblyFileTypeUiHandler> handlers = null;
        private IDocumentAssemblyFileTypeUiHandler unsupportedHandler = new DefaultDocumentAssemblyFileTypeUiHandler();

        private DocumentAssemblyFileTypeHandlerUiManager()
        {
            try
            {
                PluginManager pluginManager = new PluginManager();
                pluginManager.PluginType = typeof(IDocumentAssemblyFileTypeUiHandler);
                pluginManager.InterfacePlugin = true;
                ICollection pluginCollection = pluginManager.GetPlugins();
                handlers = new Dictionary<string, IDocumentAssemblyFileTypeUiHandler>();
                foreach (IDocumentAssemblyFileTypeUiHandler handler in pluginCollection)
                {
                    foreach (string fileType in handler.SupportedTypes)
                    {
                        // Assigning through the indexer overwrites an existing key instead of
                        // throwing on a duplicate.
                        handlers[fileType.ToLower()] = handler;
                    }
                }
            }
            catch (Exception e)
            {
                // The exception is logged and swallowed, so the singleton is still constructed.
                CMSLogger.Logger.Error(e);
            }
        }

        public IDocumentAssemblyFileTypeUiHandler this[IDocumentInfo documentInfo]
        {
            get
            {
                // Lower-casing here matches the lower-cased keys; for example, "Memo.DOCX" looks
                // up ".docx".
                string extension = System.IO.Path.GetExtension(documentInfo.Name).ToLower();
                return handlers.ContainsKey(extension) ? handlers[extension] : unsupportedHandler;
            }
        }
    }

    internal class DefaultDocumentAssemblyFileTypeUiHandler : IDocumentAssemblyFileTypeUiHandler
    {
        /// <summary>
        /// Returns a new empty list on every read.
        /// </summary>
        public List<string> SupportedTypes { get { return new List<string>(); } }

        public bool Supports(IDocumentInfo documentInfo)
        {
            return false;
        }

        public bool CanCollate(IDocumentInfo documentInfo)
        {
            return false;
        }        
    }
}
