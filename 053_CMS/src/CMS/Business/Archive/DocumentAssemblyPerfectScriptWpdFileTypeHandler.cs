/*
 * Handles .wpd documents during assembly. GetTags extracts the file's plain text through a wrapper
 * and finds tags in it with the angle-bracket tag interpreter. DoTextSubstitution writes tag
 * values back into the downloaded file through a replacement wrapper. GetTags throws when the type
 * is unsupported or the file is missing, while DoAssembly and DoTextSubstitution return an empty
 * string on failure. DoAssembly accepts exactly one document and produces a temp copy. Compile
 * always succeeds and collation is never allowed.
 */
using System;
using System.Collections.Generic;

using CMS.Business.Doc;
using CMS.Business.Tag.Language;
using CMS.Business.Tag.Language.Interpreters;
using CMS.Business.Util;

namespace CMS.Business.Archive
{
    public class DocumentAssemblyPerfectScriptWpdFileTypeHandler : IDocumentAssemblyFileTypeHandler
    {
        private static string PROCESSING_SCRIPT = "TALDARENWpdToTextApp.cmd";
        private static string REPLACING_SCRIPT = "TALDARENWpdReplaceTextApp.cmd";

        private List<string> supportedTypes = null;
        public DocumentAssemblyPerfectScriptWpdFileTypeHandler()
        {
            this.supportedTypes = new List<string>();
            this.supportedTypes.Add(".wpd");
        }

        public List<string> SupportedTypes
        {
            get { return supportedTypes; }
        }

        public bool Supports(IDocumentInfo documentInfo)
        {
            string extension = System.IO.Path.GetExtension(documentInfo.Name).ToLower();
            foreach (string fileType in supportedTypes)
            {
                // The comparison ignores case; since the extension is already lower-cased, the
                // result is the same as an exact match against the lower-case list.
                if (String.Compare(extension, fileType, true) == 0)
                {
                    return true;
                }
            }

            return false;
        }

        public List<ITag> GetTags(IDocumentInfo documentInfo)
        {
            List<ITag> tags = new List<ITag>();
            if (!Supports(documentInfo))
            {
                throw new ApplicationException(documentInfo.Name + " is not supported");
            }

            // Item1 is the path to read, and Item2 decides whether that file is deleted once its
            // text has been interpreted.
            Tuple<string, bool> download = AssembledDocumentFactory.DownloadOrDecryptDocument(documentInfo);
            string location = download.Item1;
            bool local = download.Item2;

            if (!FileSystemLayer.FileExists(location))
            {
                CMSLogger.Logger.Error("File does not exists in location '" + location + "'.");
                // Unlike DoTextSubstitution, a missing file here throws instead of returning an
                // empty result.
                throw new ApplicationException(documentInfo.Name + " does not exist");
            }

            //Loading from file
            WordPerfectExtractTextWrapper converter = new WordPerfectExtractTextWrapper();
            string text = converter.GetText(location);

            //Interpreted text
            List<ITag> analyzed = new PrimitiveTagProfileAngleBrackets().Interpret(text);

            if (local)
            {
                FileSystemLayer.DeleteIfExists(location);
            }

            return analyzed;
        }

        /// <summary>
        /// Always reports success and leaves output untouched.
        /// </summary>
        public bool Compile(IDocumentInfo documentInfo, CMS.Business.Doc.Transfer.IFileTransferContext ftContext, ref List<ICompilerOutput> output, bool final)
        {
            // Ignore it
            return true;
        }

        public bool CanCollate(IDocumentInfo documentInfo)
        {
            return false;
        }

        public string DoAssembly(int fsId, int infoId, List<IDocumentInfo> documents)
        {
            // Exactly one template document is required; any other count yields an empty string.
            if (documents.Count != 1)
            {
                return String.Empty;
            }

            string filename = AssembledDocumentFactory.DownloadDocument(documents[0]);

            if (!FileSystemLayer.FileExists(filename))
            {
                CMSLogger.Logger.Error(String.Format("Template '{0}' does not exist", filename));
                return String.Empty;
            }

            string dstLocation = FileSystemLayer.GetTempFileName(FileSystemLayer.GetExtension(documents[0].Name));
            // An existing file at the temp path stops the method with an empty string instead of
            // being overwritten.
            if (FileSystemLayer.FileExists(dstLocation))
            {
                CMSLogger.Logger.Error(String.Format("File already exists in location '{0}'.", dstLocation));
                return String.Empty;
            }

            // Assembly here is a plain copy; no tag values are filled in at this step.
            FileSystemLayer.FileCopy(filename, dstLocation);
            CMSLogger.Logger.Debug(System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + " - Created temp file '" + dstLocation + "'");
            return dstLocation;
        }

        public string DoTextSubstitution(ref IDocumentInfo documentInfo, IDocumentInfo originalInfo, List<ITag> tags)
        {
            if (!Supports(documentInfo))
            {
                return String.Empty;
            }

            // Substitution edits the downloaded file itself, and the method returns that same
            // path.
            string location = AssembledDocumentFactory.DownloadDocument(documentInfo);
            if (!FileSystemLayer.FileExists(location))
            {
                CMSLogger.Logger.Error("File does not exists in location '" + location + "'.");
                return String.Empty;
            }

            Dictionary<string, string> itemsToReplace = new Dictionary<string, string>();
            // A later tag with the same Name overwrites an earlier value; for example, two tags
            // named Client with values A and then B leave only B.
            foreach (ITag tag in tags)
            {
                itemsToReplace[tag.Name] = tag.Value;
            }

            WordPerfectReplacementWrapper wrapper = new WordPerfectReplacementWrapper();
            wrapper.Filename = location;
            wrapper.Replacements = itemsToReplace;
            // Applies every name-to-value pair to the file at Filename, so both properties must be
            // set before this call.
            wrapper.ReplaceAll();
            return location;
        }
    }
}
