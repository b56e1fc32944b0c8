/*
 * Keeps a process-wide map from file extension to document assembly handler, filled once from
 * plugins that implement IDocumentAssemblyFileTypeHandler. Lookup uses the lower-cased extension
 * of the document name. When several plugins claim the same extension, the later one replaces the
 * earlier. Extensions no plugin claims get a fallback handler. The fallback finds no tags and
 * reports compilation as a success. For assembly it returns a temp copy of the single document,
 * and for substitution it returns the downloaded path unchanged, so files of that type pass
 * through without any tag processing.
 */
using System;
using System.Collections.Generic;

using CMS.Business.Doc;
using CMS.Business.Plugin;
using CMS.Business.Util;

namespace CMS.Business.Archive
{
    public class DocumentAssemblyFileTypeHandlerManager
    {
        /// <summary>
        /// Eager static construction means plugins are loaded once per application domain.
        /// </summary>
        private static DocumentAssemblyFileTypeHandlerManager instance = new DocumentAssemblyFileTypeHandlerManager();
        public static DocumentAssemblyFileTypeHandlerManager Instance { get { return instance; } }

        private Dictionary<string, IDocumentAssemblyFileTypeHandler> handlers = null;
        private IDocumentAssemblyFileTypeHandler unsupportedHandler = new DefaultDocumentAssemblyFileTypeHandler();

        private DocumentAssemblyFileTypeHandlerManager()
        {
            try
            {
                PluginManager pluginManager = new PluginManager();
                pluginManager.PluginType = typeof(IDocumentAssemblyFileTypeHandler);
                pluginManager.InterfacePlugin = true;
                System.Collections.ICollection pluginCollection = pluginManager.GetPlugins();
                handlers = new Dictionary<string, IDocumentAssemblyFileTypeHandler>();
                foreach (IDocumentAssemblyFileTypeHandler handler in pluginCollection)
                {
                    foreach (string fileType in handler.SupportedTypes)
                    {
                        // Keys are normalised to lower case, so the case a plugin uses when
                        // registering does not matter.
                        handlers[fileType.ToLower()] = handler;
                    }
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
        }

        public IDocumentAssemblyFileTypeHandler this[IDocumentInfo documentInfo]
        {
            get
            {
                // For example, "Report.WPD" gives ".wpd"; a document without an extension looks up
                // the empty key.
                string extension = System.IO.Path.GetExtension(documentInfo.Name).ToLower();
                return handlers.ContainsKey(extension) ? handlers[extension] : unsupportedHandler;
            }
        }
    }

    internal class DefaultDocumentAssemblyFileTypeHandler : IDocumentAssemblyFileTypeHandler
    {
        public List<string> SupportedTypes { get { return new List<string>(); } }

        public bool Supports(IDocumentInfo documentInfo)
        {
            return false;
        }

        public List<CMS.Business.Tag.Language.ITag> GetTags(IDocumentInfo documentInfo)
        {
            return new List<CMS.Business.Tag.Language.ITag>();
        }

        /// <summary>
        /// Reports success without adding anything to output.
        /// </summary>
        public bool Compile(IDocumentInfo documentInfo, CMS.Business.Doc.Transfer.IFileTransferContext ftContext, ref List<ICompilerOutput> output, bool final)
        {
            // Ignore it
            return true;
        }

        public string DoAssembly(int fsId, int infoId, List<IDocumentInfo> documents)
        {
            // Exactly one source document is accepted; zero or several documents yield an empty
            // string instead of a path.
            if (documents.Count != 1)
            {
                return String.Empty;
            }

            // The existence check below guards against a returned path that has no file behind it.
            string filename = AssembledDocumentFactory.DownloadDocument(documents[0]);

            if (!FileSystemLayer.FileExists(filename))
            {
                CMSLogger.Logger.Error(String.Format("Template '{0}' does not exist", filename));
                return String.Empty;
            }

            // The temp name carries the source document's extension; an existing file at that path
            // stops the method with an empty string instead of being overwritten.
            string dstLocation = FileSystemLayer.GetTempFileName(FileSystemLayer.GetExtension(documents[0].Name));
            if (FileSystemLayer.FileExists(dstLocation))
            {
                CMSLogger.Logger.Error(String.Format("File already exists in location '{0}'.", dstLocation));
                return String.Empty;
            }

            FileSystemLayer.FileCopy(filename, dstLocation);
            CMSLogger.Logger.Debug(System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + " - Created temp file '" + dstLocation + "'");
            // Returns the path of the copy and leaves the downloaded file untouched.
            return dstLocation;
        }

        /// <summary>
        /// Performs no substitution: the tags are ignored, and the method returns the downloaded
        /// document's path, or an empty string if no file exists there.
        /// </summary>
        public string DoTextSubstitution(ref IDocumentInfo documentInfo, IDocumentInfo originalInfo, List<CMS.Business.Tag.Language.ITag> tags)
        {
            string location = AssembledDocumentFactory.DownloadDocument(documentInfo);
            if (!FileSystemLayer.FileExists(location))
            {
                CMSLogger.Logger.Error(String.Format("The Document {0} does not exist.", location));
                return String.Empty;
            }

            return location;
        }
    }
}
