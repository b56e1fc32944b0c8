/*
 * Adapts Word-family documents (.doc, .docx, .dot, .dotx, .docm, .dotm, .rtf, .html) to the
 * document assembly pipeline through Aspose.Words. It reads tags out of templates, compiles them,
 * fills tag values back into generated documents and merges several source documents into one
 * bundle. Tag discovery runs the tag interpreter over a downloaded copy and then adds form field
 * and optional merge field names as empty tags. Text substitution downloads the document,
 * preprocesses and compiles it, then writes headers, footers, form fields, merge fields, barcodes
 * and custom properties back into the same file. A document whose only child is named "Tags" takes
 * a redirected path that reads replacement text from a table in that child.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

using CMS.Business.Booklet;
using CMS.Business.Brief;
using CMS.Business.Doc;
using CMS.Business.Doc.Impl;
using CMS.Business.Doc.Transfer;
using CMS.Business.Tag.Language;
using CMS.Business.Tag.Language.Interpreters;
using CMS.Business.Tag.Language.Standard;
using CMS.Business.Tag.Util;
using CMS.Business.Util;
using CMS.Business.Word;
using CMS.Config;

using Aspose.Words;
using Aspose.Words.Fields;
using Aspose.Words.MailMerging;
using Aspose.Words.Replacing;
using Aspose.Words.Saving;
using Aspose.Words.Tables;

using log4net;

namespace CMS.Business.Archive
{
    public class DocumentAssemblyAsposeWordsFileTypeHandler : IDocumentAssemblyFileTypeHandlerDirect, IDocumentAssemblyFileTypeHandler
    {
        /// <summary>
        /// Query strings passed to Aspose's SelectNodes: the leading "//" selects every FormField
        /// or FieldStart node at any depth, not only direct children.
        /// </summary>
        private const string FORMFIELD_NODE = "//FormField";
        private const string FIELDSTART_NODE = "//FieldStart";

        /// <summary>
        /// Extensions, each with a leading dot, that Supports compares against; filled once by the
        /// constructor and never changed inside this class.
        /// </summary>
        private List<string> supportedTypes = null;

        /// <summary>
        /// map word types to our types, we have some assumptions here that all templates will be saved as their
        /// "normal" counter parts ie dot files are saved as doc files
        /// </summary>
        public DocumentAssemblyAsposeWordsFileTypeHandler()
        {
            // Templates and their normal counterparts are listed side by side, so ".dot" and
            // ".doc" both pass Supports and are read the same way.
            supportedTypes = new List<string>();
            supportedTypes.Add(".dot");
            supportedTypes.Add(".doc");
            supportedTypes.Add(".docx");
            supportedTypes.Add(".dotx");
            supportedTypes.Add(".html");
            supportedTypes.Add(".rtf");
            supportedTypes.Add(".dotm");
            supportedTypes.Add(".docm");
        }

        /// <summary>
        /// Returns the live list rather than a copy, so anything a caller adds or removes changes
        /// what Supports accepts on this instance.
        /// </summary>
        public List<string> SupportedTypes
        {
            get { return supportedTypes; }
        }

        public bool Supports(IDocumentInfo documentInfo)
        {
            // Path.GetExtension keeps the dot and the original case, so "Letter.DOCX" gives
            // ".DOCX", which matches ".docx" in the case-insensitive comparison below; a name with
            // no extension gives an empty string and matches nothing.
            string file = Path.GetExtension(documentInfo.Name);
            foreach (string extension in supportedTypes)
            {
                if (0 == string.Compare(file, extension, true))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Public entry for tag discovery: a cached result from DocumentTagUtil is returned at
        /// once, otherwise the document is downloaded and interpreted.
        /// </summary>
        public List<ITag> GetTags(IDocumentInfo documentInfo)
        {
            List<ITag> tags = new List<ITag>();

            // Find fills the list through ref and returns true on a cache hit, in which case no
            // file is downloaded or opened.
            if (DocumentTagUtil.Find(documentInfo.ID, ref tags))
            {
                return tags;
            }
            // Collects the ids of every document the interpreter touches, so the saved cache entry
            // can be tied to them.
            List<int> visited = new List<int>();
            try
            {
                // An Aspose UnsupportedFileFormatException, even on a supported extension, is
                // logged as a warning and turned into an empty tag list instead of failing the
                // caller.
                return GetTags(documentInfo, ref visited);
            }
            catch (UnsupportedFileFormatException)
            {
                CMSLogger.Logger.Warn("Aspose does not support file type for document - " + documentInfo);

                return new List<ITag>();
            }
        }

        /// <summary>
        /// We download the document, process it and delete the downloaded version so we do not leave 
        /// temporary files hanging around.
        /// </summary>
        /// <param name="documentInfo"></param>
        /// <returns></returns>
        private List<ITag> GetTags(IDocumentInfo documentInfo, ref List<int> visited)
        {
            // Checked before downloading, so an unsupported name never costs a download.
            if (!Supports(documentInfo))
            {
                throw new ApplicationException(documentInfo.Name + " is not supported");
            }

            // get the old file, this may be local already
            Tuple<string, bool> downloaded = AssembledDocumentFactory.DownloadOrDecryptDocument(documentInfo);
            // Item1 is the local path; Item2 says whether that path is a temporary copy that this
            // method must remove.
            string filename = downloaded.Item1;
            bool tempFile = downloaded.Item2;

            // The download helper can hand back a path without a file; this stops before Aspose is
            // asked to open a missing file.
            if (!FileSystemLayer.FileExists(filename))
            {
                CMSLogger.Logger.Error(string.Format("File does not exists in location '{0}'.", filename));
                throw new ApplicationException(string.Format("'{0}' does not exist", documentInfo.Name));
            }

            // Interprets the file, adds form fields and saves the tags to the cache before the
            // temporary copy is deleted below.
            List<ITag> tags = GetTags(documentInfo, filename, ref visited);

            // Only temporary copies are deleted; a file that was already local is left in place.
            if (tempFile)
            {
                FileSystemLayer.DeleteIfExists(filename);
            }
            return tags;
        }

        /// <summary>
        /// Works on a file that is already on disk; both the download path and Compile reuse it.
        /// </summary>
        private List<ITag> GetTags(IDocumentInfo documentInfo, string filename, ref List<int> visited)
        {
            if (!Supports(documentInfo))
            {
                throw new ApplicationException(documentInfo.Name + " is not supported");
            }

            // A fresh, empty per-document tag dictionary means each call interprets from scratch
            // and shares no state with earlier calls.
            TagDocumentInterpreterManager interpreter =
                new TagDocumentInterpreterManager(new Dictionary<int, List<ITag>>(), documentInfo);

            List<ITag> tags = interpreter.Interpret(filename);
            // Merges the interpreter's ids into the caller's list without duplicates, so repeated
            // calls with the same list keep each id once.
            foreach (int id in interpreter.Visited)
            {
                if (!visited.Contains(id))
                {
                    visited.Add(id);
                }
            }

            // Form fields and merge fields are appended after interpretation, so tags written in
            // the text come first and field names that repeat an existing tag are left to
            // TagHelper.Add.
            GetFormFields(tags, filename);
            // Caches the combined list under the document id together with the visited ids, which
            // is what GetTags(IDocumentInfo) later finds.
            DocumentTagUtil.Save(documentInfo.ID, tags, visited);
            return tags;
        }

        /// <summary>
        /// Validates an uploaded file by running the interpreter over it; when final is true and no
        /// errors are reported, the discovered tags are also stored in the tag cache.
        /// </summary>
        public bool Compile(IDocumentInfo documentInfo, IFileTransferContext ftContext, ref List<ICompilerOutput> output, bool final)
        {
            // Builds the target path from the transfer file plus the document's extension, e.g.
            // unique name "u123" and "Memo.docx" give "u123.docx".
            string filename = string.Format("{0}{1}", ftContext.UniqueName, FileSystemLayer.GetExtension(documentInfo.Name));

            // The rename happens before the Supports check, so the file carries the extension on
            // disk even when the method returns false.
            FileSystemLayer.MoveFile(ftContext.UniqueName, filename);

            // check the supported types, then just copy the file across
            if (!Supports(documentInfo))
            {
                output.Add(new CompilerOutput(CompilerOutputType.Warning, string.Format("The file type '{0}' is not supported.", documentInfo.Name), string.Empty));

                return false;
            }

            // A final compile first drops the session's cached tags for this id, so the Save below
            // is not mixed with stale entries.
            if (final)
            {
                DocumentTagUtil.Instance.Session.Purge(documentInfo.ID);
            }

            // here we call the interpreter, process the document and save it
            TagDocumentInterpreterManager interpreter =
                new TagDocumentInterpreterManager(new Dictionary<int, List<ITag>>(), documentInfo);
            // Only the compiler output of this run matters here; the returned tags are gathered
            // again through GetTags when saving.
            interpreter.Interpret(filename);
            output.AddRange(interpreter.CompilerOutput);

            // Tags are stored only for a final compile with no errors in the combined output list,
            // including errors added by earlier callers.
            if (!CompilerOutput.HasErrors(output) && final)
            {
                // GetTags saves once with this local visited list; the Save on the next line then
                // stores the same tags with the visited ids of this compile's interpreter.
                List<int> pv = new List<int>();
                DocumentTagUtil.Save(documentInfo.ID, GetTags(documentInfo, filename, ref pv), interpreter.Visited);
            }
            // Failure to delete the working file is logged and does not change the compile result.
            try
            {
                FileSystemLayer.DeleteIfExists(filename);
            }
            catch (Exception x)
            {
                CMSLogger.Logger.Error(x);
            }

            return !CompilerOutput.HasErrors(output);
        }

        /// <summary>
        /// Collation is allowed for exactly the file types this handler supports.
        /// </summary>
        public bool CanCollate(IDocumentInfo documentInfo)
        {
            return Supports(documentInfo);
        }

        /// <summary>
        /// Preprocesses the given file and then compiles the tags into it.
        /// </summary>
        /// <param name="documentInfo"></param>
        /// <returns></returns>
        public bool DoTextSubstitution(ref string filename, IDocumentInfo documentInfo, List<ITag> tags)
        {
            // Working file path is passed by ref because the preprocessor may replace it with a
            // new file, and the caller then reads the final path from the same variable.
            if (!FileSystemLayer.FileExists(filename))
            {
                CMSLogger.Logger.Error(string.Format("The Document {0} does not exist.", filename));
                return false;
            }

            if (CMSLogger.Logger.IsDebugEnabled)
            {
                CMSLogger.Logger.Debug(string.Format("About to PreProcess {0} for Text Substitution.", filename));
            }

            string preprocessed = string.Empty;

            // Preprocessing runs before compilation; on failure the out string holds the message
            // that is logged.
            StandardTagDocumentPreprocessor preprocessor = new StandardTagDocumentPreprocessor();
            if (!preprocessor.Preprocess(documentInfo, ref filename, out preprocessed))
            {
                CMSLogger.Logger.Error(preprocessed);
                return false;
            }

            if (CMSLogger.Logger.IsDebugEnabled)
            {
                CMSLogger.Logger.Debug(string.Format("About to Compile {0} for Complex Text Substitution.", filename));
            }

            try
            {
                // A new compiler and compiler state per call; the state is not returned, so header
                // and footer preparation is left to the other overload.
                ITagCompiler compiler = new TagDocumentCompiler();
                ICompilerState state = new CompilerState();
                if (!compiler.Compile(documentInfo, tags, filename, ref state))
                {
                    CMSLogger.Logger.Error(string.Format("Compilation Failure for {0}.", filename));
                    return false;
                }
            }
            catch (Exception x)
            {
                CMSLogger.Logger.Error(x);
            }
            return true;
        }

        /// <summary>
        /// pass in the tag document
        /// </summary>
        /// <param name="documentInfo"></param>
        /// <param name="originalInfo"></param>
        /// <param name="tags"></param>
        /// <returns></returns>
        public string DoTextSubstitution(ref IDocumentInfo documentInfo, IDocumentInfo originalInfo, List<ITag> tags)
        {
            // Returns an empty string rather than a path on every early failure, so callers test
            // the result for emptiness.
            if (!Supports(documentInfo))
            {
                CMSLogger.Logger.Error(string.Format("The Document {0} is Not Supported by this Handler.", documentInfo.Name));
                return string.Empty;
            }

            // DownloadDocument is used here rather than DownloadOrDecryptDocument, and the
            // downloaded file is itself the result that gets modified and returned.
            string filename = AssembledDocumentFactory.DownloadDocument(documentInfo);
            if (!FileSystemLayer.FileExists(filename))
            {
                CMSLogger.Logger.Error(string.Format("The Document {0} does not exist.", filename));
                return string.Empty;
            }

            if (CMSLogger.Logger.IsDebugEnabled)
            {
                CMSLogger.Logger.Debug(string.Format("About to PreProcess {0} for Text Substitution.", filename));
            }
            // first decide if the tags are held in a separate tags document
            List<IDocumentInfo> tagDocuments = DocumentMgmtSessionSingleton.MasterSession.GetChildDocuments(originalInfo.ID, false);
            // Redirects only when the original has exactly one child and its name without
            // extension is "Tags" in any case, e.g. "TAGS.docx"; two children, or one named
            // "Tags2", take the normal path.
            if (tagDocuments.Count == 1 && 0 == string.Compare(FileSystemLayer.GetFileNameWithoutExtension(tagDocuments[0].Name), "Tags", true))
            {
                return DoRedirectedTextSubstitution(ref documentInfo, tagDocuments[0], tags, filename);
            }

            string preprocessed = string.Empty;

            StandardTagDocumentPreprocessor preprocessor = new StandardTagDocumentPreprocessor();
            // Preprocessing uses the original's info, not the generated document's, because the
            // tags belong to the original template.
            if (!preprocessor.Preprocess(originalInfo, ref filename, out preprocessed))
            {
                CMSLogger.Logger.Error(preprocessed);
                return string.Empty;
            }

            if (CMSLogger.Logger.IsDebugEnabled)
            {
                CMSLogger.Logger.Debug(string.Format("About to Compile {0} for Complex Text Substitution.", filename));
            }

            // Created outside the try so the header and footer step below can read whatever the
            // compiler recorded, even after a failure.
            ICompilerState state = new CompilerState();
            try
            {
                ITagCompiler compiler = new TagDocumentCompiler();
                // The generated document briefly takes the original's id and version so the
                // compiler works under the original's identity; the saved values put the generated
                // document's own id and version back afterwards.
                int orig = documentInfo.ID;
                int origv = documentInfo.Version;
                documentInfo.ID = originalInfo.ID;
                (documentInfo as DocumentInfo).Version = originalInfo.Version;
                if (!compiler.Compile(documentInfo, tags, filename, ref state))
                {
                    CMSLogger.Logger.Error(string.Format("Compilation Failure for {0}.", filename));
                    throw new ApplicationException(string.Format("It was not possible to perform text substitution for {0}.", documentInfo.Name));
                }
                documentInfo.ID = orig;
                (documentInfo as DocumentInfo).Version = origv;
            }
            catch (Exception y)
            {
                CMSLogger.Logger.Error(y);
            }

            // Reopened from disk because compilation wrote to the file; OpenDocument takes the
            // path by ref and may change it.
            Document document = TagDocument.OpenDocument(ref filename);

            // The document is saved only when header or footer preparation reports a change, which
            // avoids an extra write.
            if (TaggedDocumentHelper.PrepareHeaderFooter(document, state))
            {
                AsposeSaveHelper.AsposeSave(document, filename, FileSystemLayer.GetExtension(documentInfo.Name));
            }

            // The setting defaults to true, so form fields, merge fields and custom properties are
            // refreshed unless it is turned off.
            if (CMSConfigurationSettings.GetConfigBoolean("cms.document.refresh.tags", true))
            {
                SetFormFields(tags, documentInfo, filename);
            }

            if (CMSLogger.Logger.IsDebugEnabled)
            {
                CMSLogger.Logger.Debug(string.Format("Document Text Substitution completed for [{0}:{1}].", documentInfo.Name, filename));
            }

            // Path of the substituted file, which may differ from the downloaded path after
            // preprocessing or opening.
            return filename;
        }

        /// <summary>
        /// Produces one temporary file from the given documents and returns its path, or null on
        /// failure; documents must hold at least one entry because the first one is read before any
        /// check.
        /// </summary>
        public string DoAssembly(int fsId, int infoId, List<IDocumentInfo> documents)
        {
            // The temp name takes the first document's extension, e.g. ".rtf" for "a.rtf", even
            // though a multi-document bundle is later saved with the extension picked by
            // Extension.
            string assembled = FileSystemLayer.GetTempFileName(FileSystemLayer.GetExtension(documents[0].Name));

            // An existing file at the new temp path is treated as a failure rather than
            // overwritten.
            if (FileSystemLayer.FileExists(assembled))
            {
                CMSLogger.Logger.Error("File already exists in location '" + assembled + "'.");
                return null;
            }

            switch (documents.Count)
            {
                // A single document is copied byte for byte, without opening it in Aspose, and
                // keeps its own format.
                case 1:
                    {
                        if (!Supports(documents[0]))
                        {
                            return null;
                        }
                        string source = AssembledDocumentFactory.DownloadDocument(documents[0]);
                        if (!FileSystemLayer.FileExists(source))
                        {
                            CMSLogger.Logger.Error(string.Format("The source document {0} does not exist.", documents[0].ID));
                            return null;
                        }
                        FileSystemLayer.FileCopy(source, assembled);
                    }
                    break;
                // Several documents are joined in list order; documents of unsupported types are
                // skipped.
                default:
                    {
                        // start with the first doc
                        IBundleBuilder assembler = null;
                        // A missing download for any supported document stops the whole bundle
                        // with null, leaving nothing partly assembled on disk.
                        foreach (IDocumentInfo info in documents)
                        {
                            // just skip them, we do not really care if there are other documents present
                            if (!Supports(info))
                            {
                                continue;
                            }

                            string source = AssembledDocumentFactory.DownloadDocument(info);

                            if (!FileSystemLayer.FileExists(source))
                            {
                                CMSLogger.Logger.Error(string.Format("The source document {0} does not exist.", info.ID));
                                return null;
                            }

                            // The first supported document becomes the base of the bundle, and
                            // every later supported one is appended to it.
                            if (assembler == null)
                            {
                                // if we get here then we are at the first source document, pass in the source...this
                                // could be a problem if we cannot read the file for some reason here hence we are using 
                                // supports first...
                                assembler = new WordBundleBuilder(new Document(source));
                            }
                            else
                            {
                                assembler.AddDocument(source, info.Name);
                            }
                        }

                        // Saved in the format chosen by Extension from all documents, including
                        // the skipped ones.
                        AsposeSaveHelper.AsposeSave(assembler, assembled, Extension(documents));
                    }
                    break;
            }

            CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + assembled + "'");
            return assembled;
        }

        /// <summary>
        /// This private method to handle composite documents where the text tags are contained in a separate document.
        /// The composite document does only some of the work, inserting header and footer files is done where the 
        /// tags document is processed.
        /// </summary>
        /// <param name="documentInfo"></param>
        /// <param name="tagDocumentInfo"></param>
        /// <param name="tags"></param>
        /// <param name="filename"></param>
        /// <returns></returns>
        private string DoRedirectedTextSubstitution(ref IDocumentInfo documentInfo, IDocumentInfo tagDocumentInfo, List<ITag> tags, string filename)
        {
            // the string filename passed in at the start is the actual target file that we need to process
            // make a local copy
            string tagsFilename = FileSystemLayer.GetTempFileName(FileSystemLayer.GetExtension(tagDocumentInfo.Name));
            // Works on a private temp copy of the tags document so the substitution below can
            // change it without touching the downloaded original.
            FileSystemLayer.FileCopy(AssembledDocumentFactory.DownloadDocument(tagDocumentInfo), tagsFilename);

            CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + tagsFilename + "'");

            // A separate handler instance runs the full preprocess and compile on the tags copy,
            // so the replacement text carries compiled values and headers or footers.
            DocumentAssemblyAsposeWordsFileTypeHandler handler = new DocumentAssemblyAsposeWordsFileTypeHandler();
            // this call should do everything including create compound tags...
            handler.DoTextSubstitution(ref tagsFilename, tagDocumentInfo, tags);
            // tags document now contains the correct header and footer, we extract this and read the text
            Document tagsDocument = new Document(tagsFilename);
            // Keys are case-insensitive, so "Client" and "CLIENT" share one entry and the later
            // row wins.
            Dictionary<string, string> replacementTags = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            // Only direct children of the first section's body are counted, so a table nested
            // deeper or placed in another section is ignored and the dictionary stays empty.
            if (tagsDocument.FirstSection.Body.GetChildNodes(NodeType.Table, false).Count > 0)
            {
                Table originalTable = tagsDocument.FirstSection.Body.GetChildNodes(NodeType.Table, false)[0] as Table;
                // Each row maps tag names in the first cell to replacement text in the second
                // cell.
                foreach (Row row in originalTable.Rows)
                {
                    // One cell can name several tags separated by commas, e.g. "Name, Client"
                    // yields the keys "Name" and "Client", both mapped to the second cell's text.
                    foreach (string k in row.Cells[0].Range.Text.Split(','))
                    {
                        replacementTags[k.Trim(new char[] { '\u0007' }).Trim()] = row.Cells[1].Range.Text.Trim(new char[] { '\u0007' });
                    }
                }
            }
            // The tags copy is removed once its table has been read into the dictionary.
            FileSystemLayer.DeleteIfExists(tagsFilename);

            // filename is the generated document downloaded by the caller; replacements are made
            // in it directly.
            Document originalDocument = new Document(filename);
            int replacementCount = 0;
            // Each key becomes its own regex pass over the whole document range, and the counts
            // are added up.
            foreach (string tag in replacementTags.Keys)
            {
                // The key is escaped by LiterializeExpression into a pattern, and the pass is
                // case-insensitive with Singleline set so '.' also matches newlines.
                string regex = TagHelper.LiterializeExpression(tag);
                // here we ignore case!
                replacementCount += originalDocument.Range.Replace(new Regex(regex, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout), string.Empty,
                    new FindReplaceOptions(new TagDocumentCompiler.SimpleTextReplacementHandler(replacementTags[tag])));
            }

            // The file is rewritten only when at least one replacement was made.
            if (0 != replacementCount)
            {
                // Attributes are reset to normal first so that, for instance, a read-only flag
                // does not block the save.
                if (FileSystemLayer.FileExists(filename))
                {
                    FileSystemLayer.SetFileToNormalAttribute(filename);
                }

                // Saved with plain Document.Save, so Aspose picks the format from the file name's
                // extension.
                originalDocument.Save(filename);
            }

            return filename;
        }

        /// <summary>
        /// Chooses the save format for a bundle: the first .docx, .dotx or .dot met in list order
        /// decides at once, otherwise the last document's own extension is used.
        /// </summary>
        private string Extension(List<IDocumentInfo> documents)
        {
            // Returned only when the list is empty.
            string extension = ".doc";

            // decide on the file extension we are going to use, we might need to relax this later on
            // but it should be okay for now
            foreach (IDocumentInfo info in documents)
            {
                // Example: [a.rtf, b.docx] returns ".docx" at the second item; [a.doc, b.rtf]
                // returns ".rtf"; [a.dot, b.docx] returns ".doc" because ".dot" is met first.
                string e = FileSystemLayer.GetExtension(info.Name);
                if (0 == string.Compare(e, ".docx", true))
                {
                    return ".docx";
                }
                if (0 == string.Compare(e, ".dotx", true))
                {
                    return ".docx";
                }
                if (0 == string.Compare(e, ".dot", true))
                {
                    return ".doc";
                }
                // Kept in the file's original case, e.g. ".DOC" stays ".DOC".
                extension = e;
            }
            return extension;
        }

        /// <summary>
        /// Search the doc for special fields and add them to the tags list
        /// </summary>
        /// <param name="filename"></param>
        public static bool GetFormFields(List<ITag> tags, string filename)
        {
            // Any failure while opening or scanning the file is logged and returns false, leaving
            // tags with whatever was added before the failure.
            try
            {
                // OpenDocument takes the path by ref; the caller's own variable is not changed
                // because filename is a local parameter here.
                Document document = TagDocument.OpenDocument(ref filename);

                List<string> all = new List<string>();

                // Every form field in the document, at any depth, is read in document order.
                foreach (FormField formField in document.SelectNodes(FORMFIELD_NODE))
                {
                    // The help text takes precedence over the field name, so a field named "Text1"
                    // with help text "Client" produces a tag called "Client".
                    string name = (!string.IsNullOrEmpty(formField.HelpText)) ? formField.HelpText : formField.Name;

                    // Empty names are skipped, and the duplicate check is case-sensitive, so
                    // "Client" and "client" are both kept at this step.
                    if (string.IsNullOrEmpty(name) || all.Contains(name))
                        continue;

                    all.Add(name);
                }

                // Merge fields are scanned only when the setting is on; its default is false.
                if (CMSConfigurationSettings.GetConfigBoolean("cms.tags.word.mergefields", false))
                {
                    // The deep search returns every FieldStart in the document; only merge field
                    // starts are used.
                    foreach (FieldStart fieldStart in document.GetChildNodes(NodeType.FieldStart, true))
                    {
                        if (fieldStart == null || fieldStart.FieldType != FieldType.FieldMergeField)
                            continue;

                        // The wrapper reads the name from the field result text between the
                        // separator and the end, not from the field code.
                        MergeField mf = new MergeField(fieldStart);
                        if (!string.IsNullOrEmpty(mf.Name) && !all.Contains(mf.Name))
                            all.Add(mf.Name);
                    }
                }

                // Each collected name becomes an empty-valued tag formatted by TagBase.FormatName
                // with the standard opening and closing markers, and TagHelper.Add decides how it
                // joins the list.
                foreach (string ff in all)
                {
                    // Uses the same opening and closing markers as other special tags, so these
                    // field tags match text tags of the same name.
                    PrimitiveTag tag = new PrimitiveTag(TagBase.FormatName(ff), SpecialTagConstants.OPENING, SpecialTagConstants.CLOSING);
                    tag.Value = string.Empty;
                    TagHelper.Add(tag, tags);
                }

                // True when at least one field name was found, whether or not TagHelper.Add put a
                // new tag into the list.
                return all.Count != 0;
            }
            catch (Exception x)
            {
                CMSLogger.Logger.Error(x);
                return false;
            }
        }

        /// <summary>
        /// Mail merge callback that writes a field's value as plain text at the merge field; image
        /// fields are left unchanged.
        /// </summary>
        public class FieldMerger : IFieldMergingCallback
        {
            /// <summary>
            /// Just put the text straight in 
            /// </summary>
            /// <param name="args"></param>
            public void FieldMerging(FieldMergingArgs args)
            {
                // A null value returns before Text is set, so Aspose uses its default merge for
                // that field.
                if (args.FieldValue == null)
                {
                    return;
                }
                try
                {
                    DocumentBuilder builder = new DocumentBuilder(args.Document);
                    // The default merge text is cleared, so only the text written by the builder
                    // ends up in the document.
                    args.Text = string.Empty;
                    // Moves the cursor just after the named merge field without deleting the
                    // field; if no such field is found, nothing is written.
                    if (builder.MoveToMergeField(args.FieldName, true, false))
                    {
                        // The value is cast to string, so a non-string value throws here and is
                        // caught and logged below.
                        builder.Write((string)args.FieldValue);
                    }
                }
                catch (Exception x)
                {
                    CMSLogger.Logger.Error(x);
                }
            }

            /// <summary>
            /// Empty on purpose for image fields, so Aspose's default image merge runs.
            /// </summary>
            public void ImageFieldMerging(ImageFieldMergingArgs args)
            {
                return;
            }
        }

        /// <summary>
        /// Set the fields in the form to the correct values if we have a value that fits the expected
        /// name.
        /// </summary>
        /// <param name="tags"></param>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static bool SetFormFields(List<ITag> tags, IDocumentInfo documentInfo, string filename)
        {
            try
            {
                // Parallel lists for the mail merge: index i of fieldNames goes with index i of
                // fieldValues.
                List<string> fieldNames = new List<string>();
                List<object> fieldValues = new List<object>();

                Document document = TagDocument.OpenDocument(ref filename);

                bool save = false;


                // Case-insensitive lookup of the tag used to fill each form field; in this first
                // pass the first non-empty value for a name wins.
                Dictionary<string, ITag> work = new Dictionary<string, ITag>(StringComparer.OrdinalIgnoreCase);
                foreach (ITag tag in tags)
                {
                    // Tags with an empty value never enter the lookup, so they cannot clear a form
                    // field.
                    if (!string.IsNullOrEmpty(tag.Value) && !work.ContainsKey(tag.Name))
                    {
                        work[tag.Name] = tag;
                    }

                    // The merge lists take the first occurrence of each name, empty values
                    // included, with a case-sensitive duplicate check.
                    if (!fieldNames.Contains(tag.Name))
                    {
                        fieldNames.Add(tag.Name);
                        fieldValues.Add(tag.Value);
                    }
                }

                // The setting defaults to true; this pass also lets later non-empty tags override
                // the lookup, so the last non-empty value for a name wins.
                if (CMSConfigurationSettings.GetConfigBoolean("cms.populate.custom.document.properties", true))
                {
                    foreach (ITag tag in tags)
                    {
                        // Example: tags Client="A" then Client="B" give "A" from the first pass,
                        // and "B" once this pass has run.
                        if (!string.IsNullOrEmpty(tag.Value))
                        {
                            work[tag.Name] = tag;
                        }

                        // Removing before adding replaces an existing property of the same name,
                        // so the property ends up with the value of the last tag of that name,
                        // even an empty one.
                        if (document.CustomDocumentProperties.Contains(tag.Name))
                            document.CustomDocumentProperties.Remove(tag.Name);

                        document.CustomDocumentProperties.Add(tag.Name, tag.Value);

                        save = true;
                    }
                }

                // The setting defaults to false; merge failures are logged and the rest of the
                // method still runs.
                if (CMSConfigurationSettings.GetConfigBoolean("cms.tags.word.mergefields", false))
                {
                    try
                    {
                        // Fields are updated after the merge so fields that depend on merged text
                        // show the new values.
                        document.MailMerge.Execute(fieldNames.ToArray(), fieldValues.ToArray());
                        AsposeWordHelper.Instance.UpdateFields(document);
                        save = true;
                    }
                    catch (Exception x)
                    {
                        CMSLogger.Logger.Error("Failed to execute merge field replacement", x);
                    }
                }

                // Refreshes only barcode display fields, and only those whose text mentions a tag
                // name.
                foreach (FieldStart fs in document.SelectNodes(FIELDSTART_NODE))
                {
                    if (fs.ParentNode == null || fs.FieldType != FieldType.FieldDisplayBarcode)
                    {
                        continue;
                    }

                    // Text of the barcode field's parent node, such as its paragraph, which
                    // includes the field code and so any tag name used there.
                    string field = fs.ParentNode.Range.Text;

                    bool found = false;
                    // Case-insensitive substring test, so a tag named "Id" also matches a field
                    // that mentions "Client_ID".
                    foreach (ITag tag in tags)
                    {
                        if (-1 != field.IndexOf(tag.Name, StringComparison.CurrentCultureIgnoreCase))
                        {
                            found = true;
                            break;
                        }
                    }
                    if (found)
                    {
                        AsposeWordHelper.Instance.UpdateFields(fs.ParentNode.Range);
                        save = true;
                    }
                }

                // Form fields go through the same help-text-first naming as GetFormFields, so a
                // tag found by one method is written back by the other.
                foreach (FormField ff in document.SelectNodes(FORMFIELD_NODE))
                {
                    // Form fields with no matching non-empty tag are left unchanged.
                    string name = (!string.IsNullOrEmpty(ff.HelpText)) ? ff.HelpText : ff.Name;

                    if (string.IsNullOrEmpty(name) || !work.ContainsKey(name))
                        continue;

                    ITag tag = work[name];

                    try
                    {
                        bool update = false;
                        // The value is written according to the field's input type; a failure on
                        // one field is logged and the others are still processed.
                        switch (ff.TextInputType)
                        {
                            case TextFormFieldType.Regular:
                                switch (ff.Type)
                                {
                                    case FieldType.FieldFormTextInput:
                                        if (0 != string.Compare(ff.Result, tag.Value, true))
                                        {
                                            ff.SetTextInputValue(tag.Value);
                                            save = update = true;
                                        }
                                        break;
                                    case FieldType.FieldFormCheckBox:
                                        // The tag text is converted to the form field checkbox
                                        // result string before comparing, so equal values cause no
                                        // change.
                                        string result = PrimitiveTagHelper.ToFormFieldCheckBoxString(tag.Value);
                                        if (0 != string.Compare(result, ff.Result, true))
                                        {
                                            ff.Result = result;
                                            save = update = true;
                                        }
                                        break;
                                }
                                break;
                            // Number fields are compared as text, and when they differ the value
                            // goes through Convert.ToInt32, so non-numeric text throws and is
                            // caught and logged below.
                            case TextFormFieldType.Number:
                                if (0 != string.Compare(ff.Result, tag.Value, true))
                                {
                                    // Example: a field showing "7" and tag value "12" gives
                                    // SetTextInputValue(12).
                                    ff.SetTextInputValue(Convert.ToInt32(tag.Value));
                                    save = update = true;
                                }
                                break;
                            // Date fields are written without comparing first, so they always mark
                            // the document for saving.
                            case TextFormFieldType.Date:
                                ff.SetTextInputValue(Convert.ToDateTime(tag.Value));
                                save = update = true;
                                break;
                        }

                        // Only changed fields have their range updated, so results reflect the new
                        // value.
                        if (update)
                        {
                            ff.Range.UpdateFields();
                        }
                    }
                    catch (Exception x)
                    {
                        CMSLogger.Logger.Error(x);
                    }
                }

                // The file is written only when some step changed the document, and the format
                // follows documentInfo's extension.
                if (save)
                {
                    AsposeSaveHelper.AsposeSave(document, filename, FileSystemLayer.GetExtension(documentInfo.Name));
                }

                return save;
            }
            catch (Exception x)
            {
                CMSLogger.Logger.Error(x);
                return false;
            }
        }

        /// <summary>
        /// Wraps a merge field made of sibling nodes in order: FieldStart, a code run,
        /// FieldSeparator, result runs and FieldEnd, and lets its displayed name be read or
        /// replaced.
        /// </summary>
        internal class MergeField
        {
            /// <summary>
            /// All three nodes are found once in the constructor; the other members rely on them
            /// being siblings under one parent.
            /// </summary>
            private readonly Node fieldStart, fieldSeparator, fieldEnd;

            /// <summary>
            /// Gets or sets field name.
            /// </summary>
            public string Name
            {
                get
                {
                    // Reads the result text and strips the chevrons Word shows around unmerged
                    // names, e.g. "«Client»" becomes "Client".
                    return GetTextSameParent(fieldSeparator.NextSibling, fieldEnd).Trim(new char[] { '«', '»' });
                }
                set
                {
                    // The first result run takes the new text, the remaining result runs up to the
                    // end node are removed, and the field code is rewritten to match.
                    Run run = (Run)fieldSeparator.NextSibling;
                    run.Text = value;
                    RemoveSameParent(run.NextSibling, fieldEnd);
                    // Keeps the code in step with the shown result, so the merge engine also sees
                    // the new name.
                    UpdateFieldCode(value);
                }
            }

            /// <summary>
            /// Throws unless given a merge field start, and throws when no separator follows,
            /// because the result text lies between separator and end.
            /// </summary>
            public MergeField(FieldStart fieldStart)
            {
                if (fieldStart.Equals(null))
                    throw new ArgumentNullException("fieldStart");
                if (!fieldStart.FieldType.Equals(FieldType.FieldMergeField))
                    throw new ArgumentException("Field start type must be FieldMergeField.");

                this.fieldStart = fieldStart;
                // Searches forward from the start node itself along its siblings only, so the
                // separator must share the start's parent.
                fieldSeparator = FindNextSibling(this.fieldStart, NodeType.FieldSeparator);
                if (fieldSeparator == null)
                    throw new InvalidOperationException("Cannot find field separator.");
                // Searches from the separator onward; may be null if no FieldEnd sibling follows.
                fieldEnd = FindNextSibling(fieldSeparator, NodeType.FieldEnd);
            }

            /// <summary>
            /// Splits a field code into the keyword, the name and the rest, e.g. " MERGEFIELD
            /// Client \* MERGEFORMAT" gives start "MERGEFIELD", name "Client", end "\*
            /// MERGEFORMAT".
            /// </summary>
            private static readonly Regex gRegex = new Regex(@"\s*(?<start>\S+)\s+(?<name>\S+)\s+(?<end>.+)"
                , RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout);

            /// <summary>
            /// Takes a regex match of a fldCode run and re-creates the field code with the field name replaced.
            /// The current field name is taken out of the field code and replace with the field name passed in.
            /// </summary>
            /// <param name="fieldName"></param>
            private void UpdateFieldCode(string fieldName)
            {
                // Assumes the node right after the field start is a run holding the field code
                // text.
                Run fldCodeRun = (Run)fieldStart.NextSibling;
                Match match = gRegex.Match(fldCodeRun.Text);
                // Example: renaming to "Customer" turns "MERGEFIELD Client \* MERGEFORMAT" into
                // "MERGEFIELD Customer \* MERGEFORMAT".
                string newFieldCode = string.Format("{0} {1} {2}"
                    , match.Groups["start"].Value, fieldName, match.Groups["end"].Value);

                fldCodeRun.Text = newFieldCode;

                // Any further code runs before the separator are removed, so the whole code now
                // lives in the single rewritten run.
                RemoveSameParent(fldCodeRun.NextSibling, fieldSeparator);
            }

            /// <summary>
            /// Linear walk over siblings that includes startNode itself; returns null when no
            /// sibling of that type is found.
            /// </summary>
            private Node FindNextSibling(Node startNode, NodeType nodeType)
            {
                for (Node curNode = startNode; curNode != null; curNode = curNode.NextSibling)
                    if (curNode.NodeType.Equals(nodeType))
                        return curNode;

                return null;
            }

            /// <summary>
            /// Returns text of all nodes from startNode until endNode, taking into account paragraphs and tables.
            /// </summary>
            /// <param name="startNode"></param>
            /// <param name="endNode"></param>
            /// <returns></returns>
            private string GetTextSameParent(Node startNode, Node endNode)
            {
                // Both nodes must share one parent, otherwise walking NextSibling from the start
                // would never reach the end node.
                if (endNode != null && startNode.ParentNode != endNode.ParentNode)
                    throw new ArgumentException("Start and end nodes are expected to have the same parent.");

                // The end node is excluded, so only the result runs between separator and end are
                // joined.
                StringBuilder builder = new StringBuilder();
                // Extract the text of each node from the first node up to (but not including) the second node.
                for (Node curNode = startNode; !curNode.Equals(endNode); curNode = curNode.NextSibling)
                {
                    builder.Append(curNode.Range.Text);
                }

                return builder.ToString();
            }

            /// <summary>
            /// Removes nodes from startNode until endNode (but not including that node).
            /// </summary>
            /// <param name="startNode"></param>
            /// <param name="endNode"></param>
            private void RemoveSameParent(Node startNode, Node endNode)
            {
                // The same-parent rule as in GetTextSameParent applies; a null end node removes
                // every sibling after the start.
                if (endNode != null && startNode.ParentNode != endNode.ParentNode)
                    throw new ArgumentException("Start and end nodes are expected to have the same parent.");

                Node curNode = startNode;
                while (curNode != null && curNode != endNode)
                {
                    // The next sibling is read before Remove, because a removed node is detached
                    // and no longer leads to the rest of the list.
                    Node nextNode = curNode.NextSibling;
                    curNode.Remove();
                    curNode = nextNode;
                }
            }
        }
    }
}
