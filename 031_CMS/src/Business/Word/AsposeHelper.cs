/*
 * Wraps Aspose.Words and Aspose.Cells calls used to build documents from templates. It covers
 * field updates under a configurable wait, appending one document to another, paragraph styles,
 * swapping "<tag>" placeholders for text or a barcode image, stripping control characters, and
 * reading headings. AsposeWordHelper and AsposeCellHelper are each created once on first access to
 * Instance. Word tag replacement first passes the text straight to Range.Replace; if that throws
 * ArgumentException, it retries through a callback fed from a static field guarded by a lock on
 * the Word helper's instance. ExtractHeadings throws InvalidTemplateException when heading levels
 * skip a step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Aspose.Words;
using Aspose.Words.Drawing;
using Aspose.Words.Fields;
using Aspose.Words.Replacing;
using CMS.Business.Exceptions;
using CMS.Business.Util;
using CMS.Config;


namespace CMS.Business.Word
{
    /// <summary>
    /// The private constructor means callers can only get the object through Instance, which
    /// creates it on first read and returns the same one afterwards.
    /// </summary>
    public class AsposeWordHelper
    {
        public static AsposeWordHelper Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new AsposeWordHelper();
                }

                return instance;
            }
        }

        private string barcodeFile = string.Empty;

        private AsposeWordHelper()
        {
        }

        #region Public Methods

        /// <summary>
        /// Runs the document field update on a thread-pool task and blocks until it finishes or the
        /// timeout passes. It returns false on timeout. It returns true when the task completes,
        /// including when the update threw and _UpdateFields logged the exception.
        /// </summary>
        public bool UpdateFields(Document document)
        {
            var source  = new CancellationTokenSource();
            var token   = source.Token;
            // Timeout is in milliseconds, read from configuration, with 10000 used when the key is
            // absent.
            var timeout = CMSConfigurationSettings.GetConfigInt("cms.aspose.update.fields.timeout", 10000);

            return System.Threading.Tasks.Task.Factory.StartNew(() => _UpdateFields(document), token).Wait(timeout, token);
        }

        /// <summary>
        /// Same timed wait as the Document overload, but it updates only the fields inside the
        /// given range.
        /// </summary>
        public bool UpdateFields(Aspose.Words.Range range)
        {
            var source  = new CancellationTokenSource();
            var token   = source.Token;
            var timeout = CMSConfigurationSettings.GetConfigInt("cms.aspose.update.fields.timeout", 10000);

            return System.Threading.Tasks.Task.Factory.StartNew(() => _UpdateFields(range), token).Wait(timeout, token);
        }

        /// <summary>
        /// A null document is a silent no-op. Any exception from UpdateFields is logged and
        /// swallowed, so the waiting task always completes normally.
        /// </summary>
        private void _UpdateFields(Document document)
        {
            try
            {
                if (document == null)
                {
                    return;
                }

                document.UpdateFields();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// The null check sits outside the try, but it has the same effect: a null range returns at
        /// once and failures are only logged.
        /// </summary>
        private void _UpdateFields(Aspose.Words.Range range)
        {
            if (range == null)
            {
                return;
            }

            try
            {
                range.UpdateFields();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// A fresh builder is used, so the break goes at that builder's starting cursor position,
        /// not at any position held by another builder.
        /// </summary>
        public void InsertPageBreak(Document wordDocument)
        {
            var builder = new DocumentBuilder(wordDocument);
            builder.InsertBreak(BreakType.PageBreak);
        }

        /// <summary>
        /// Merges the content of every source section into the destination's last section, so no
        /// new section breaks are added. Page setup, headers and footers of the source sections are
        /// not carried as separate sections.
        /// </summary>
        public void AppendDoc( Document dstDoc, Document srcDoc)
        {
            foreach( Section srcSection in srcDoc)
            {
                // Nodes belong to one document, so each section must be imported before it can be
                // added. UseDestinationStyles resolves clashing style names in favour of the
                // destination's definitions.
                var importedNode = dstDoc.ImportNode(srcSection, true, ImportFormatMode.UseDestinationStyles);

                // Append the content of the imported section to the last section of the destination document.
                dstDoc.LastSection.AppendContent((Section) importedNode);
            }
        }

        /// <summary>
        /// Unlike AppendDoc, each imported source section is added as a separate section at the end
        /// of the destination, keeping its own section properties.
        /// </summary>
        public void AppendDocAsNewSection(Document dstDoc, Document srcDoc)
        {
            foreach (Section srcSection in srcDoc)
            {
                var importedNode = dstDoc.ImportNode(srcSection, true, ImportFormatMode.UseDestinationStyles);
                dstDoc.AppendChild(importedNode);
            }
        }


        /// <summary>
        /// The null check relies on the Styles name lookup returning null for an unknown name. A
        /// missing style is then added as a paragraph style, and later calls with the same name
        /// reuse it.
        /// </summary>
        public Style GetOrCreateListStyle(Document document, string styleName)
        {
            var style = document.Styles[styleName];

            if (style == null)
            {
                style = document.Styles.Add(StyleType.Paragraph, styleName);
            }

            return style;
        }

        public void SetNormalStyle(DocumentBuilder docBuilder)
        {
            // Apply the Normal style to the current paragraph
            var headingLevelStyle = docBuilder.Document.Styles[StyleIdentifier.Normal];

            docBuilder.CurrentParagraph.ParagraphFormat.Style = headingLevelStyle;
        }

        /// <summary>
        /// A new AsposeImageReplace per call keeps the barcode path per call rather than on this
        /// shared singleton.
        /// </summary>
        public void InsertBarcode(Document doc, string barcodeTag, string barcodeFile)
        {
            var asposeImageReplace = new AsposeImageReplace();
            asposeImageReplace.Replace(doc, barcodeTag, barcodeFile);
        }

        /// <summary>
        /// Copies the Hashtable into a Dictionary using ToString on each value. A non-string key
        /// fails the foreach cast, and a null value throws before any replacement happens.
        /// </summary>
        [Obsolete("Replaced by Dictionary<string, string> method")]
        public int ReplaceTags(Document doc, Hashtable replacements)
        {
            Dictionary<string, string> textReplacementList = new Dictionary<string, string>();
            foreach (string tag in replacements.Keys)
            {
                textReplacementList.Add(tag, replacements[tag].ToString());
            }

            return ReplaceTags(doc, textReplacementList);
        }

        /// <summary>
        /// For each tag with a non-empty value, replaces every case-insensitive "&lt;tag&gt;" in
        /// the whole document and sums the counts Aspose reports. Tags whose value is null or empty
        /// are skipped, so their placeholders stay in the document. Only '?' in the tag is escaped;
        /// every other character keeps its regex meaning. For example, tag "Ref?" becomes the
        /// pattern "&lt;Ref\?&gt;", which matches "&lt;ref?&gt;".
        /// </summary>
        public int ReplaceTags(Document doc, Dictionary<string, string> textReplacementList)
        {
            int replacedTags = 0;
            foreach (string tag in textReplacementList.Keys)
            {
                if (string.IsNullOrEmpty(textReplacementList[tag]))
                {
                    continue;
                }

                // Avoid OETPL-3196
                var pattern = new Regex(string.Format("<{0}>", tag).Replace("?", "\\?"), RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout);  // needed for case insensitivity
                try
                {
                    // On the first attempt the value is passed directly as the replacement string.
                    // If Aspose rejects it with ArgumentException, the catch below retries the
                    // same tag through a callback that sets the replacement text itself.
                    replacedTags += doc.Range.Replace(pattern, textReplacementList[tag]);
                }

                catch (ArgumentException)
                {
                    try
                    {
                        // instance is non-null here, because the constructor is private and this
                        // method can only be reached through Instance. The lock keeps concurrent
                        // callers from overwriting the static _replacement between the assignment
                        // and the handler's construction.
                        lock (instance)
                        {
                            // The handler copies the value in its constructor, so the static field
                            // only has to stay stable until the next line builds the handler.
                            _replacement = textReplacementList[tag];
                            replacedTags += doc.Range.Replace(pattern, "", new FindReplaceOptions(new ReplaceEvaluatorHandler(_replacement)));
                        }
                    }
                    catch (ArgumentException ae)
                    {
                        // A second failure is logged and that tag is left unreplaced. The loop
                        // continues with the remaining tags, and the returned count excludes this
                        // one.
                        CMSLogger.Logger.Error("Failed to replace precedent tag '<" + tag + ">' with " + textReplacementList[tag], ae);
                    }
                    
                }
            }

            // The total counts matches across all tags, not tags. Three occurrences of one tag add
            // 3.
            return replacedTags;
        }


        /// <summary>
        /// Finds "&lt;barcodeTag&gt;" case-insensitively and hands each match to a callback that
        /// puts the image at that spot. The tag text is not escaped, so regex characters in it act
        /// as regex.
        /// </summary>
        class AsposeImageReplace
        {
            private string barcodeFile = string.Empty;

            public AsposeImageReplace()
            {

            }

            public void Replace(Document doc, string barcodeTag, string barcodeFile)
            {
                string search = string.Format("<{0}>", barcodeTag);
                // The expression contained in the Word document that we want to replace.
                Regex regex = new Regex(search, RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout);  // needed for case insensitivity

                // Replace the matched tag with an image.
                this.barcodeFile = barcodeFile;
                // The empty replacement string is only a placeholder; the callback decides for
                // each match whether to skip it or insert the image.
                doc.Range.Replace(regex, "", new FindReplaceOptions(new ReplaceBarcodeEvaluatorHandler(this.barcodeFile)));
            }

            // barcode in header might be a text or a table placeholder
            // table placeholder: will not work the replace, because it is not a shape, but a node
            private class ReplaceBarcodeEvaluatorHandler : IReplacingCallback
            {
                public ReplaceBarcodeEvaluatorHandler(string barcodeFile)
                {
                    this.barcodeFile = barcodeFile;
                }
                
                string barcodeFile = string.Empty;
                
                /// <summary>
                /// An empty path returns Skip, which leaves the tag text in place. Otherwise it
                /// inserts the image file at the match. If the image lands inside a text box, it
                /// removes the box's left and top inner margins and sizes the image to the box. In
                /// any other case the image becomes inline. Finally it clears the matched text.
                /// </summary>
                public ReplaceAction Replacing(ReplacingArgs e)
                {
                    if (string.IsNullOrEmpty(barcodeFile))
                    {
                        return ReplaceAction.Skip;
                    }

                    // The builder needs the owning Document; e.MatchNode.Document is cast because
                    // the match may sit in a header or other story of that same document.
                    var builder = new DocumentBuilder(e.MatchNode.Document as Document);
                    
                    // Move the cursor to the current match node.
                    builder.MoveTo(e.MatchNode);

                    //Insert the barcode at location of the match.
                    Shape shape = builder.InsertImage(barcodeFile);

                    // original placeholder in table in header
                    Shape dummyShape = (Shape)shape.GetAncestor(typeof(Shape));
                    // GetAncestor returns the nearest enclosing Shape or null. Only a text box
                    // counts as a placeholder to fill; for example, a 100x40 box gives the image
                    // 100x40.
                    if (dummyShape != null && dummyShape.ShapeType == ShapeType.TextBox)
                    {
                        dummyShape.TextBox.InternalMarginLeft = 0;
                        dummyShape.TextBox.InternalMarginTop = 0;

                        shape.Width = dummyShape.Width;
                        shape.Height = dummyShape.Height;
                    }
                    else
                    {
                        shape.WrapType = WrapType.Inline;
                    }

                    // Setting an empty replacement and returning Replace deletes the matched
                    // "<tag>" text, leaving only the inserted image.
                    e.Replacement = string.Empty;

                    return ReplaceAction.Replace;
                }
            }
        }

        //The callback for FindReplace that will replace '<tag>' with the replacement text.
        private class ReplaceEvaluatorHandler : IReplacingCallback
        {
            /// <summary>
            /// Copied at construction, so a later write to the static _replacement does not change
            /// what this handler inserts.
            /// </summary>
            string _replacement = string.Empty;

            public ReplaceEvaluatorHandler(string replacement)
            {
                _replacement = replacement;
            }

            //Called by Aspose.Words for every successful match of the regular expression inside the document text.
            public ReplaceAction Replacing(ReplacingArgs args)
            {
                args.Replacement = _replacement;

                //Specify that Aspose.Words should replace this occurrence of the pattern.
                return ReplaceAction.Replace;
            }
        }
        #endregion

        #region

        private static char[] ASPOSE_CONTROL_CHARS =
        {
                    (char) 7,
                    (char) 14,
                    (char) 8194,
                    (char) 21,
                    (char) 20,
                    (char) 19,
                    (char) 11,
                    (char) 10,
                    (char) 30,
                    (char) 160,
                    (char) 12,
                    (char) 13,
                    (char) 12,
                    (char) 32,
                    (char) 9,
            };

        /// <summary>
        /// Holds the singleton for Instance. ReplaceTags also uses it as its lock object.
        /// </summary>
        static AsposeWordHelper instance = null;

        #endregion

        #region

        /// <summary>
        /// Shared by every caller. ReplaceTags writes it only inside lock(instance), just before
        /// passing it to a new ReplaceEvaluatorHandler.
        /// </summary>
        static string _replacement = string.Empty;

        /// <summary>
        /// Null becomes an empty string. Otherwise it scans the original characters from last to
        /// first and removes each one listed in the switch from the working copy at the same index.
        /// Going backwards keeps the earlier indices valid, because a removal shifts only
        /// characters already visited. For example, "a\tb\r": i=3 removes '\r' giving "a\tb", i=2
        /// keeps 'b', i=1 removes '\t' giving "ab", and i=0 keeps 'a'.
        /// </summary>
        public string RemoveContolCharacters(string myString)
        {

            if (myString == null)
                return string.Empty;

            string newString = myString;
            char[] chars = myString.ToCharArray();


            // The index is decremented inside the switch expression, so the loop visits positions
            // length-1 down to 0.
            for (int i = chars.Length; i > 0;)
            {
                switch (chars[--i])
                {
                    case (char)7:
                    case (char)9:
                    case (char)10:
                    case (char)11:
                    case (char)12:
                    case (char)13:
                    case (char)14:
                    case (char)19:
                    case (char)20:
                    case (char)21:
                    case (char)30:
                    case (char)8194:
                        newString = newString.Remove(i, 1);
                        break;
                }
            }
            return newString;
        }
        #endregion

        #region

        /// <summary>
        /// Loads the file and collects every Heading1–Heading9 paragraph that is a direct child of
        /// a section body, in document order, as its level and text. Paragraphs nested in tables or
        /// other containers are not visited. It then requires each heading to be at most one level
        /// deeper than the one before, starting from 0. Sequences 1,2,2,3,1 and 1,2,3,1,2 pass.
        /// Sequence 1,3 throws because 3-1=2, and a first heading at level 2 throws because 2-0=2.
        /// Moving up any number of levels is allowed.
        /// </summary>
        public LinkedList<HeadingDetail> ExtractHeadings(string documentLocation)
        {
            LinkedList<HeadingDetail> headers = new LinkedList<HeadingDetail>();
            Document doc = new Document(documentLocation);

            if (doc == null)
            {
                CMSLogger.Logger.Error("Failed to open - " + documentLocation);
                return headers;
            }
            string headerText = string.Empty;



            foreach (Section section in doc.Sections)
            {
                foreach (Node node in section.Body.ChildNodes)
                {
                    Paragraph para = node as Paragraph;
                    if (para != null)
                    {
                        HeadingDetail h = new HeadingDetail();
                        if (para.ParagraphFormat.StyleIdentifier == StyleIdentifier.Heading1)
                            h.Level = 1;
                        else if (para.ParagraphFormat.StyleIdentifier == StyleIdentifier.Heading2)
                            h.Level = 2;
                        else if (para.ParagraphFormat.StyleIdentifier == StyleIdentifier.Heading3)
                            h.Level = 3;
                        else if (para.ParagraphFormat.StyleIdentifier == StyleIdentifier.Heading4)
                            h.Level = 4;
                        else if (para.ParagraphFormat.StyleIdentifier == StyleIdentifier.Heading5)
                            h.Level = 5;
                        else if (para.ParagraphFormat.StyleIdentifier == StyleIdentifier.Heading6)
                            h.Level = 6;
                        else if (para.ParagraphFormat.StyleIdentifier == StyleIdentifier.Heading7)
                            h.Level = 7;
                        else if (para.ParagraphFormat.StyleIdentifier == StyleIdentifier.Heading8)
                            h.Level = 8;
                        else if (para.ParagraphFormat.StyleIdentifier == StyleIdentifier.Heading9)
                            h.Level = 9;
                        else
                            continue;

                        // The text export ends with the paragraph break, which is trimmed. A
                        // heading paragraph with no visible text is dropped rather than recorded.
                        headerText = para.ToString(SaveFormat.Text).TrimEnd("\r\n".ToCharArray());
                        if (!string.IsNullOrEmpty(headerText))
                        {
                            h.Name = headerText.TrimEnd("\r\n".ToCharArray());
                            headers.AddLast(h);
                        }
                    }
                }
            }

            // Starting from 0 forces the first recorded heading to be level 1.
            int prevLevel = 0;
            foreach (HeadingDetail h in headers)
            {
                int levelDifference = h.Level - prevLevel;
                prevLevel = h.Level;

                if (levelDifference > 1)//<- Heading level not what we expected!!
                {
                    throw new InvalidTemplateException("The template format is incorrect");
                }
            }
            return headers;
        }
        #endregion
    }

    #region AsposeCells Helper

    /// <summary>
    /// Created once on first read of Instance, the same way as AsposeWordHelper.
    /// </summary>
    public class AsposeCellHelper
    {
        private static AsposeCellHelper instance;

        public static AsposeCellHelper Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new AsposeCellHelper();
                }
                return instance;
            }
        }

        private AsposeCellHelper() { }

        /// <summary>
        /// Checks every non-empty cell of every worksheet against each tag. When the cell text
        /// contains the exact, case-sensitive "&lt;tag&gt;" and the answer is non-empty, it
        /// replaces every occurrence in that cell and writes the result back as text. The count
        /// rises once per cell and tag pair, not once per occurrence. Values must be strings, or
        /// the cast throws.
        /// </summary>
        [Obsolete("Replaced by Dictionary<string, string> method")]
        public int ReplaceTags(Aspose.Cells.Workbook excelWB, Hashtable replacements)
        {
            int count = 0;
            for (int i = 0; i < excelWB.Worksheets.Count; i++)
            {
                Aspose.Cells.Worksheet worksheet = excelWB.Worksheets[i];
                for (int j = 0; j < worksheet.Cells.Count; j++)
                {
                    Aspose.Cells.Cell cell = worksheet.Cells[j];
                    if (cell.StringValue != string.Empty)
                    {
                        foreach (string tag in replacements.Keys)
                        {
                            string answerText = (string)replacements[tag];
                            StringBuilder tagText = new System.Text.StringBuilder("<").Append(tag).Append(">");
                            // StringValue is read again for each tag, so a later tag sees the text
                            // left by an earlier replacement in the same cell.
                            if (cell.StringValue.Contains(tagText.ToString()) && answerText != string.Empty)
                            {
                                cell.PutValue(cell.StringValue.Replace(tagText.ToString(), answerText));
                                count++;
                            }
                        }
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// Same walk and counting as the Hashtable overload, but the new text is stored with type
        /// conversion. A cell that ends up as "42" can become a number instead of text.
        /// </summary>
        public int ReplaceTags(Aspose.Cells.Workbook excelWB, Dictionary<string, string> replacements)
        {
            int count = 0;
            for (int i = 0; i < excelWB.Worksheets.Count; i++)
            {
                Aspose.Cells.Worksheet worksheet = excelWB.Worksheets[i];
                for (int j = 0; j < worksheet.Cells.Count; j++)
                {
                    Aspose.Cells.Cell cell = worksheet.Cells[j];
                    if (cell.StringValue != string.Empty)
                    {
                        foreach (var tag in replacements.Keys)
                        {
                            var answerText = replacements[tag];
                            StringBuilder tagText = new System.Text.StringBuilder("<").Append(tag).Append(">");
                            if (cell.StringValue.Contains(tagText.ToString()) && answerText != string.Empty)
                            {
                                cell.PutValue(cell.StringValue.Replace(tagText.ToString(), answerText), true);   // Performs type inference
                                count++;
                            }
                        }
                    }
                }
            }

            return count;
        }
    }
    #endregion

    #region Exceptions
    /// <summary>
    /// Thrown by ExtractHeadings when heading levels jump by more than one. The serialization
    /// constructor lets it cross serialization boundaries like its CMSException base.
    /// </summary>
    [Serializable()]
    public class InvalidTemplateException : CMSException
    {
        public InvalidTemplateException() : base() { }
        public InvalidTemplateException(string msg) : base(msg) { }
        public InvalidTemplateException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }
    #endregion
}
