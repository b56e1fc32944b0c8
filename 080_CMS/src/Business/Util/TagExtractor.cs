using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using Aspose.Cells;
using Aspose.Words;
using CMS.Business.Precedent;
using CMS.Business.Template;
using CMS.Business.Util;
using CMS.Config;
using log4net;
using CMS.Business.Word;

namespace CMS.Business.Util
{
    public class TagExtractor
    {

        /// <summary>
        /// Wraps a tag with its spaces removed, and Equals compares holders case-insensitively, so
        /// "&lt;Client Name&gt;" and "&lt;clientname&gt;" count as equal.
        /// </summary>
        private class TagHolder
        {
            public string Tag
            {
                get
                {
                    return tag;
                }
            }

            private string tag = string.Empty;

            public TagHolder(string tag)
            {
                // Spaces are removed anywhere in the tag, e.g. "< a b >" becomes "<ab>".
                this.tag = tag.Replace(" ", string.Empty);
            }

            public override bool Equals(object obj)
            {
                return CaseInsensitiveComparer.Default.Compare(tag, ((TagHolder)obj).Tag) == 0;
            }

            public override int GetHashCode()
            {
                return tag.GetHashCode();
            }
        }


        private TagExtractor() { }

        /// <summary>
        /// Lowercases the extension before comparing, so "Form.DOTX" is accepted; a name without an
        /// extension gives "" and is rejected.
        /// </summary>
        public static bool CanLoad(string filename)
        {
            string extension = Path.GetExtension(filename).ToLower();

            foreach (string ext in SUPPORTED_IMPORT_EXTENSIONS)
            {
                if (extension == ext)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the letter/digit runs enclosed by hyphens, with the hyphens removed, e.g.
        /// "Letter-ABC-final.doc" gives ["ABC"]. A closing hyphen is consumed by its match, so
        /// "-b-c-" yields only "b". Null or empty input gives an empty list.
        /// </summary>
        public static List<string> ExtractFromDocumentName(string name)
        {
            List<string> tags = new List<string>();
            if (string.IsNullOrEmpty(name))
            {
                return tags;
            }

            Regex tag_regex = new Regex(DOCUMENT_NAME_TAG, RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout);
            MatchCollection matches = tag_regex.Matches(name);
            foreach (Match match in matches)
            {
                foreach (Capture capture in match.Captures)
                {
                    tags.Add(capture.Value.Replace("-", string.Empty));
                }
            }
            return tags;
        }

        /// <summary>
        /// Chooses the loader by lowercased extension: .dot, .doc and .docx open as Word, and .xls
        /// and .xlt open as an Excel workbook. Every other extension, .xlsx included, returns an
        /// empty list without opening the file.
        /// </summary>
        public static ArrayList Extract(string documentName)
        {
            string ext = Path.GetExtension(documentName).ToLower();
            switch (ext)
            {
                case ".dot":
                case ".doc":
                case ".docx":
                    Document wordDocument = new Document(documentName);
                    return Extract(wordDocument);
                case ".xls":
                case ".xlt":
                    Aspose.Cells.Workbook excelWB = new Aspose.Cells.Workbook(documentName);
                    return Extract(excelWB);
                default:
                    return new ArrayList(0);
            }
        }

        /// <summary>
        /// Will extract all tags from a word document against a word regular expression
        /// any unsupported characters are replaced with a white space
        /// </summary>
        /// <param name="wordDocument">Document the doucment</param>
        /// the tags extracted from the document supported by cms.
        public static ArrayList Extract(Document wordDocument)
        {
            // A null document throws; any failure during extraction is logged and null is returned
            // instead of a list.
            if (wordDocument == null)
            {
                throw new ArgumentException("TagExtractor::Extract() wordDocument cannot be null");
            }
            try
            {
                CMSLogger.Logger.Debug("Extracting Tags for Precedent " + wordDocument.OriginalFileName);
                AsposeTagExtractor tagExtractor = new AsposeTagExtractor(wordDocument);
                return tagExtractor.getTags();
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
            return null;
        }

        /// <summary>
        /// Will extract all tags from a Excel document against a word regular expression.
        /// Any unsupported characters are replaced with a white space
        /// </summary>
        /// <param name="excelWB"></param>
        public static ArrayList Extract(Aspose.Cells.Workbook excelWB)
        {
            // Same contract as the Word overload: null throws, and extraction failures are logged
            // and give null.
            if (excelWB == null)
            {
                throw new ArgumentException("TagExtractor::Extract() excelWB cannot be null");
            }
            try
            {
                CMSLogger.Logger.Debug("Extracting Tags for Precedent " + excelWB);
                AsposeTagExtractor tagExtractor = new AsposeTagExtractor(excelWB);
                return tagExtractor.getTags();
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Failed to extract excel tags - ", e);
            }
            return null;
        }

        /// <summary>
        /// Keeps only complete &lt;...&gt; runs built from letters, digits, dots and colons, and
        /// concatenates them. NUL characters are skipped, any other character abandons the open
        /// tag, and a second '&lt;' restarts it. For "a &lt;b c&gt; &lt;d.e&gt;" the space drops
        /// the first tag, giving "&lt;d.e&gt;".
        /// </summary>
        private static string ReadDocumentText(string content)
        {
            StringBuilder stringBuilder = new StringBuilder();

            char[] chars = content.ToCharArray();
            StringBuilder tag = null;
            foreach (char c in chars)
            {
                if (Char.IsLetterOrDigit(c) || Char.IsNumber(c) || c == OPENTAG || c == CLOSETAG || c == UNICODE_PADDING || c == DOT || c == COLON)
                {
                    if (c == UNICODE_PADDING)
                    {
                        continue;
                    }
                    if (c == OPENTAG)
                    {
                        tag = new StringBuilder();
                        tag.Append(c);
                    }
                    else if (tag != null && c != OPENTAG && c != CLOSETAG)
                    {
                        tag.Append(c);
                    }
                    else if (tag != null && c == CLOSETAG)
                    {
                        tag.Append(c);
                        stringBuilder.Append(tag);
                        tag = null;
                    }
                }
                else
                {
                    tag = null;
                }
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Expects TagHolder items, so any other element type fails the cast; returns each tag with
        /// its angle brackets removed, in the same order.
        /// </summary>
        private static ArrayList ValidateTags(ArrayList sourceTags)
        {
            ArrayList validPrecedentTags = new ArrayList(sourceTags.Count);
            foreach (TagHolder holder in sourceTags)
            {
                validPrecedentTags.Add(holder.Tag.Replace(OPENTAG_STR, string.Empty).Replace(CLOSETAG_STR, string.Empty));
            }
            return validPrecedentTags;
        }

        /// <summary>
        /// Compiles the specified file into a xml formated file.
        /// The file must be of a supported type
        /// </summary>
        /// <param name="rootPath"></param>
        /// <param name="filename"></param>
        public static string Compile(string rootPath, string filename)
        {
            // A first-time compilation takes a fresh id from UidGenerater.Instance.Next.
            return Compile(rootPath, filename, UidGenerater.Instance.Next);
        }

        /// <summary>
        /// Compiles the specified file into a xml formated file.
        /// The file must be of a supported type
        /// </summary>
        /// <param name="rootPath"></param>
        /// <param name="filename"></param>
        /// <param name="id"></param>
        public static string Compile(string rootPath, string filename, int id)
        {
            // ID is not necessarily unique. Creating a unique ID should fix the duplicate key error.
            if (id == -1)
            {
                // -1 is what GetFileID returns when no compilation exists, so Recompile of a
                // never-compiled file also arrives here.
                id = UidGenerater.Instance.Next;
            }
            // Removes every occurrence of rootPath, not only a leading one. With root "C:\p" and
            // file "C:\p\a\x.doc" this gives "\a\x.doc", written as name "x", extension ".doc" and
            // logical path "\a\x.doc".
            string stripedPath = filename.Replace(rootPath, string.Empty);
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append(filename);
            stringBuilder.Append(COMPILE_EXT);
            string compiledFilename = stringBuilder.ToString();
            // An existing compilation is returned as is, even if the source file's tags have
            // changed since; nothing is re-extracted.
            if (File.Exists(compiledFilename))
            {
                return stripedPath;
            }
            XmlTextWriter xmlTextWriter = null;
            try
            {
                // Written as UTF-16 with indentation in the layout file(id, name, extension,
                // logicalpath) > tags > tag(name), which GetFileID and the Load methods read back.
                xmlTextWriter = new XmlTextWriter(compiledFilename, Encoding.Unicode);
                xmlTextWriter.Formatting = System.Xml.Formatting.Indented;

                xmlTextWriter.WriteStartElement("file");
                xmlTextWriter.WriteAttributeString("id", id.ToString());
                xmlTextWriter.WriteAttributeString("name", Path.GetFileNameWithoutExtension(stripedPath));
                xmlTextWriter.WriteAttributeString("extension", Path.GetExtension(stripedPath));
                xmlTextWriter.WriteAttributeString("logicalpath", stripedPath);

                // A null result from a failed extraction makes the loop below throw, which lands
                // in the general catch and removes the partial file.
                ArrayList tags = Extract(filename);

                xmlTextWriter.WriteStartElement("tags");
                foreach (string tag in tags)
                {
                    xmlTextWriter.WriteStartElement("tag");
                    xmlTextWriter.WriteAttributeString("name", tag);
                    xmlTextWriter.WriteEndElement();
                }
                xmlTextWriter.WriteEndElement();
                xmlTextWriter.WriteEndElement();
                xmlTextWriter.Flush();
                xmlTextWriter.Close();

            }
            catch (IOException ioe)
            {
                // I/O failures, such as an unwritable folder, reach the caller after the writer is
                // closed; no file cleanup is attempted on this path.
                CMSLogger.Logger.Error("Failed to create compiled file-" + compiledFilename, ioe);
                CloseWriter(xmlTextWriter);
                throw ioe;
            }
            catch (Exception exception)
            {
                // Any other failure is logged, the half-written compilation is deleted where
                // possible, and the stripped path is still returned, so callers see no error.
                CMSLogger.Logger.Error("Failed to write compiled file-" + compiledFilename, exception);
                CloseWriter(xmlTextWriter);
                try
                {
                    if (File.Exists(compiledFilename))
                    {
                        File.Delete(compiledFilename);
                    }
                }
                catch (Exception)
                {
                    // We don't really care - if we cannot delete a compiled file just leave alone.
                }
            }
            return stripedPath;
        }

        /// <summary>
        /// Closes a writer that may be null and ignores the close's own exceptions, so they cannot
        /// replace the error being handled.
        /// </summary>
        private static void CloseWriter(XmlTextWriter writer)
        {
            if (writer == null)
            {
                return;
            }
            try
            {
                writer.Close();
            }
            catch (Exception)
            {
                // The writer is being abandoned after a failure; nothing more to do.
            }
        }

        public static string Recompile(string rootPath, string filename)
        {
            return Recompile(rootPath, filename, filename);
        }

        /// <summary>
        /// Reads the id from the old compilation before deleting it, then compiles the new file
        /// under that id, so a renamed or changed file keeps its id. With no old compilation the id
        /// is -1 and Compile assigns a new one.
        /// </summary>
        public static string Recompile(string rootPath, string oldFilename, string newFilename)
        {
            int id = GetFileID(oldFilename);

            DeleteCompilation(oldFilename);

            return Compile(rootPath, newFilename, id);
        }

        public static int GetFileID(string filename)
        {
            // The compilation lives beside its source, e.g. "x.doc" has "x.doc.compiled.xml".
            string compiledFilename = string.Format("{0}{1}", filename, COMPILE_EXT);

            if (!File.Exists(compiledFilename))
            {
                CMSLogger.Logger.Warn(string.Format("The compilation {0} does not exist for {1}.", compiledFilename, filename));
                return -1;
            }

            XmlTextReader xmlTextReader = new XmlTextReader(compiledFilename);
            // Clearing the resolver stops external DTDs or entities from being fetched while the
            // compilation is read.
            xmlTextReader.XmlResolver = null;
            // MoveToContent lands on the root file element, MoveToAttribute selects id, and
            // ReadAttributeValue steps into its text, so id="42" returns 42.
            xmlTextReader.MoveToContent();
            xmlTextReader.MoveToAttribute("id");
            xmlTextReader.ReadAttributeValue(); //  read the value attribute
            xmlTextReader.ReadAttributeValue();
            string idStr = xmlTextReader.Value;
            xmlTextReader.Close();

            return Convert.ToInt32(idStr);
        }

        /// <summary>
        /// Deleting a missing compilation does nothing, and delete failures are ignored; the method
        /// reports neither case.
        /// </summary>
        public static void DeleteCompilation(string filename)
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append(filename);
            stringBuilder.Append(COMPILE_EXT);

            string compiledFilename = stringBuilder.ToString();
            if (!File.Exists(compiledFilename))
            {
                return;
            }

            try
            {
                File.Delete(compiledFilename);
            }
            catch (Exception)
            {
                // We don't really care - if we cannot delete a compiled file just leave alone.
                return;
            }
        }

        /// <summary>
        /// Loads the precedent template file. Will only laod the precedent if the template file has been compiled
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="rootPath"></param>
        /// <returns></returns>
        public static PrecedentTemplateInfo LoadPrecedentTemplate(string filename, string rootPath)
        {
            // Returns null when the file has no compilation, rather than compiling it. The file
            // element fills ID, Name and LogicalPath, Location is set to the source file rather
            // than the compilation, and each tag element adds its name. Any read or parse failure
            // is logged and gives null.
            try
            {
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.Append(filename);
                stringBuilder.Append(COMPILE_EXT);

                string compiledFilename = stringBuilder.ToString();
                if (!File.Exists(compiledFilename))
                {
                    return null;
                }
                PrecedentTemplateInfo precedent = new PrecedentTemplateInfo();
                ArrayList tags = new ArrayList();

                XmlTextReader xmlTextReader = new XmlTextReader(compiledFilename);
                xmlTextReader.XmlResolver = null;
                xmlTextReader.WhitespaceHandling = WhitespaceHandling.None;
                while (!xmlTextReader.EOF)
                {
                    // Read returns false at the end of input, after which EOF ends the loop.
                    if (xmlTextReader.Read())
                    {

                        if (xmlTextReader.NodeType == XmlNodeType.EndElement)
                        {
                            continue;
                        }

                        switch (xmlTextReader.Name)
                        {
                            case "file":
                                precedent.ID = ReadInt(xmlTextReader, "id");
                                precedent.Name = ReadString(xmlTextReader, "name");
                                precedent.LogicalPath = ReadString(xmlTextReader, "logicalpath");
                                precedent.Location = filename;
                                break;
                            case "tag":
                                tags.Add(ReadString(xmlTextReader, "name"));
                                break;
                        }
                    }
                }
                precedent.Tags = tags;
                xmlTextReader.Close();
                return precedent;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Failed to load precedent - " + filename, e);
                return null;
            }
        }

        /// <summary>
        /// Loads the specified word template.
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="rootPath"></param>
        /// <returns></returns>
        public static WordTemplateInfo LoadWordTemplate(string filename, string rootPath)
        {
            // Reads the compilation the same way as LoadPrecedentTemplate, except that no logical
            // path is kept on the result.
            try
            {
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.Append(filename);
                stringBuilder.Append(COMPILE_EXT);

                string compiledFilename = stringBuilder.ToString();
                if (!File.Exists(compiledFilename))
                {
                    return null;
                }
                WordTemplateInfo template = new WordTemplateInfo();
                ArrayList tags = new ArrayList();

                XmlTextReader xmlTextReader = new XmlTextReader(compiledFilename);
                xmlTextReader.XmlResolver = null;
                xmlTextReader.WhitespaceHandling = WhitespaceHandling.None;
                while (!xmlTextReader.EOF)
                {
                    if (xmlTextReader.Read())
                    {

                        if (xmlTextReader.NodeType == XmlNodeType.EndElement)
                        {
                            continue;
                        }

                        switch (xmlTextReader.Name)
                        {
                            case "file":
                                template.ID = ReadInt(xmlTextReader, "id");
                                template.Name = ReadString(xmlTextReader, "name");
                                template.Location = filename;
                                break;
                            case "tag":
                                tags.Add(ReadString(xmlTextReader, "name"));
                                break;
                        }
                    }
                }
                template.Tags = tags;
                xmlTextReader.Close();
                return template;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Failed to load word template - " + filename, e);
                return null;
            }
        }

        /// <summary>
        /// Convert.ToInt32 of a missing attribute (null) gives 0; non-numeric text throws, which
        /// the Load methods catch.
        /// </summary>
        private static int ReadInt(XmlTextReader reader, string name)
        {
            return Convert.ToInt32(reader[name]);
        }

        /// <summary>
        /// Returns null when the element has no such attribute.
        /// </summary>
        private static string ReadString(XmlTextReader reader, string name)
        {
            return reader[name];
        }

        /// <summary>
        /// Lists every file under path, skipping names that start with "~$" and the compilations
        /// themselves. With stripPath true each file is compiled and its root-relative path is
        /// added; with false the full path is added and nothing is compiled. A per-file exception
        /// is logged and that file omitted. Compile's own swallowed failures still return a path,
        /// so such a file stays listed. A missing folder gives an empty list.
        /// </summary>
        public static ArrayList GetTaggedFiles(string path, bool stripPath)
        {
            ArrayList files = new ArrayList();
            try
            {
                if (!Directory.Exists(path))
                {
                    return files;
                }

                ArrayList precedents = new ArrayList();
                // "*.*" with SearchOption.AllDirectories takes every file in the folder and all
                // its subfolders.
                precedents.AddRange(Directory.GetFiles(path, ALL_FILE_TYPES, SearchOption.AllDirectories));
                foreach (string precedent in precedents)
                {
                    try
                    {
                        if (Path.GetFileName(precedent).StartsWith("~$") || precedent.EndsWith(COMPILE_EXT) == true)
                        {
                            continue;
                        }

                        files.Add(stripPath ? Compile(path, precedent) : precedent);
                    }
                    catch (Exception exception)
                    {
                        CMSLogger.Logger.Error("Failed to compile file-" + precedent, exception);
                        continue;
                    }
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Failed to GetTaggedFiles", e);
            }
            return files;
        }


        /// <summary>
        /// Holds one source, set by whichever constructor is used; getTags checks the workbook
        /// first and returns null if neither was given.
        /// </summary>
        private class AsposeTagExtractor
        {
            private ArrayList tags = new ArrayList();
            private Document wordDocument = null;
            private Workbook excelWB = null;

            public AsposeTagExtractor(Workbook excelWB)
            {
                this.excelWB = excelWB;
            }

            public AsposeTagExtractor(Document wordDocument)
            {
                this.wordDocument = wordDocument;
            }

            public ArrayList getTags()
            {
                if (excelWB != null)
                {
                    return GetExcelTags();
                }
                else if (wordDocument != null)
                {
                    return GetWordTags();
                }
                return null;
            }

            #region Excel
            /// <summary>
            /// Scans every string cell of every sheet and keeps the text between the brackets of
            /// each TAG match. For example "&lt;Name&gt;" at index 0 with length 6 gives
            /// Substring(1, 4) = "Name". Unlike the Word path, duplicates are kept and colon
            /// prefixes are not removed.
            /// </summary>
            private ArrayList GetExcelTags()
            {
                ArrayList tags = new ArrayList();
                // TAG matches case-insensitively and allows only letters, digits, dots and colons
                // between the brackets, so "<first name>" with a space is not found.
                Regex tag_regex = new Regex(TAG, RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout);
                WorksheetCollection worksheets = excelWB.Worksheets;
                for (int i = 0; i < worksheets.Count; i++)
                {
                    Worksheet sheet = worksheets[i];
                    Cells currentcells = sheet.Cells;
                    for (int j = 0; j < currentcells.Count; j++)
                    {
                        Cell currentCell = currentcells[j];
                        if (currentCell.Type == CellValueType.IsString)
                        {
                            // See if it contains a tag.
                            string sCellData = currentCell.StringValue;
                            MatchCollection matches = tag_regex.Matches(sCellData);
                            foreach (Match match in matches)
                            {
                                // If it contains a tag check if the tag does not exist and add it if needed.
                                if (match.Success)
                                {
                                    string tag = sCellData.Substring(match.Index + 1, match.Length - 2);
                                    tags.Add(tag);
                                }
                            }
                        }
                    }
                }
                return tags;
            }

            #endregion

            #region Word
            /// <summary>
            /// Will extract all tags from a word document against a word regular expression
            /// any unsupported characters are replaced with a white space
            /// </summary>
            private ArrayList GetWordTags()
            {
                // Range.Replace is used only as a search: the callback records each distinct match
                // and skips every replacement, so the document text is unchanged. The raw matches
                // then lose brackets and spaces, and a single colon prefix is dropped
                // ("<user:name>" gives "name"). Values with more than one colon or nothing after
                // it, such as "<a:b:c>" or "<a:>", are discarded. Different raw tags can still
                // give equal results, e.g. "<user:name>" and "<name>".
                try
                {
                    Regex tag_regex = new Regex(TAG, RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout);

                    FindTagEvaluatorHandler findTagEvaluatorHandler = new FindTagEvaluatorHandler(tags);
                    wordDocument.Range.Replace(tag_regex, "", new Aspose.Words.Replacing.FindReplaceOptions(findTagEvaluatorHandler));

                    ArrayList validPrecedentTags = new ArrayList(tags.Count);

                    // If there is an identifier before the tag (e.g. "user:name"), then keep only the part after the colon
                    foreach (string tag in tags)
                    {
                        string validTag = tag.Replace(OPENTAG_STR, string.Empty).Replace(CLOSETAG_STR, string.Empty).Replace(" ", string.Empty);
                        if (validTag.IndexOf(COLON) == -1)
                        {
                            validPrecedentTags.Add(validTag);
                            continue;
                        }
                        string[] identifiers = validTag.Split(COLON);

                        if (identifiers.Length != 2 || string.IsNullOrEmpty(identifiers[1])) // Make sure, the format is right.
                        {
                            continue;
                        }
                        validPrecedentTags.Add(identifiers[1]);
                    }

                    // Clears the shared list so a later getTags call on the same extractor starts
                    // empty.
                    tags.Clear();
                    return validPrecedentTags;

                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error("Failed to get tags for document " + wordDocument, e);
                }
                return null;
            }


            private class FindTagEvaluatorHandler : Aspose.Words.Replacing.IReplacingCallback
            {
                private ArrayList tags = null;

                public FindTagEvaluatorHandler(ArrayList tags)
                {
                    this.tags = tags;
                }

                /// <summary>
                /// Contains compares case-sensitively, so "&lt;Name&gt;" and "&lt;NAME&gt;" are
                /// both recorded; both branches return ReplaceAction.Skip.
                /// </summary>
                public Aspose.Words.Replacing.ReplaceAction Replacing(Aspose.Words.Replacing.ReplacingArgs args)
                {
                    string tag = args.Match.Value;
                    if (tag == null || tag.Length == 0 || tags.Contains(tag))
                    {
                        // Leave the value as is.
                        return Aspose.Words.Replacing.ReplaceAction.Skip;
                    }
                    tags.Add(tag);
                    return Aspose.Words.Replacing.ReplaceAction.Skip;
                }
            }
            #endregion
        }

        #region RegularExpression Constants
        public static string[] MAILMERGEMACROS = new string[] { "autoexec", "autonew", "autoopen", "autoclose", "autoexit" };

        /// <summary>
        /// matches all occurences of texts between two greater/less than symbols
        /// </summary>
        public static string TAG = @"<(([a-z]+|[A-Z]+|[0-9]+|\.+|:)+)>";
        /// <summary>
        /// Letters or digits between two hyphens, used by ExtractFromDocumentName; the hyphens are
        /// part of the match and are stripped afterwards.
        /// </summary>
        public static string DOCUMENT_NAME_TAG = @"-(([a-z]+|[A-Z]+|[0-9]+)+)-";

        /// <summary>
        /// ReadDocumentText drops NUL characters without ending an open tag.
        /// </summary>
        public static char UNICODE_PADDING = '\0';

        /// <summary>
        /// The char forms delimit tags in ReadDocumentText; the string forms are used to strip
        /// brackets from matched tags.
        /// </summary>
        public static char OPENTAG = '<';
        public static char CLOSETAG = '>';
        public static string OPENTAG_STR = "<";
        public static string CLOSETAG_STR = ">";

        public static char DOT = '.';
        public static char COLON = ':';

        public static string BARCODE = "barcode:";

        public static string LETTERHEAD = "letterhead:";

        public static char[] EXCLUDE_CHARACTERS = new char[] { TagExtractor.DOT, TagExtractor.COLON };

        /// <summary>
        /// Word and excel supported extensions
        /// </summary>
        public static string[] SUPPORTED_EXTRACT_EXTENSIONS = new string[] { ".doc", ".docx", ".dot", ".dotx", ".xls", ".xlsx", ".xlt", ".xltx" };

        /// <summary>
        /// Supported import extensions
        /// </summary>
        public static string[] SUPPORTED_IMPORT_EXTENSIONS = new string[] { ".doc", ".docx", ".dot", ".dotx", ".xls", ".xlsx", ".xlt", ".xltx" };

        /// <summary>
        /// Word and excel supported file types
        /// </summary>
        public static string[] SUPPORTED_FILE_TYPES = new string[] { "*.do*", "*.xl*", "*.xoml" };

        /// <summary>
        /// A compiled precedent.
        /// </summary>
        public static string COMPILE_EXT = ".compiled.xml";

        /// <summary>
        /// It is for getting all files.
        /// </summary>
        public static string ALL_FILE_TYPES = "*.*";

        #endregion

    }
}
