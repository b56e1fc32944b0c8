/*
 * Converts Word documents and email files into PDF or Word output files. WordToPDF can try Word
 * automation first; otherwise it uses Aspose.Words, turning REF fields into plain text with the
 * nested FieldsHelper visitor and then saving with revisions shown. EmailToPDF renders an email to
 * MHTML in memory, reloads that as an Aspose.Words document and saves it to a temporary file in
 * the requested format. The overloads without a target path write to temporary files and log their
 * names.
 */
using System;
using System.IO;
using System.Reflection;
using Aspose.Email;
using Aspose.Words;
using Aspose.Words.Fields;
using Aspose.Words.Saving;
using System.Globalization;
using Aspose.Words.Layout;
using CMS.Config;
using CMS.Business.Util;
using Aspose.Words.Tables;

namespace CMS.Business.Doc {
    public class DocumentConvert
    {
        static DocumentConvert()
        {
        }


        /// <summary>
        /// Convert the given Microsoft word document to pdf document.
        /// </summary>
        /// <param name="wordDocPath">
        /// Microsoft word document path.
        /// </param>
        /// <returns>
        /// Returns the converted pdf doc path. if the convertion of the document is failed, 
        /// it will throw an exception.
        /// </returns>
        public static string WordToPDF(string wordDocPath, string pdfDocPath)
        {
            bool isConversionDone = false;
            // When cms.wordtopdf.interop is on, Word automation is tried first. Any exception it
            // throws is swallowed, and the Aspose.Words path below runs instead.
            if (CMSConfigurationSettings.GetConfigBoolean("cms.wordtopdf.interop", false))
            {
                try
                {
                    MSOfficeWordToPDFConvertor.ConvertToPdf(wordDocPath, pdfDocPath);
                    isConversionDone = true;
                }
                catch (Exception)
                {
                }
            }

            if (isConversionDone == false)
            {
                //Open the Word document.
                Document docx = new Document(wordDocPath);

                // REF fields are flattened to their displayed text before saving, so the PDF shows
                // the field result rather than a live field.
                FieldsHelper.ConvertFieldsToStaticText(docx, FieldType.FieldRef);

                // Any existing file at the target path is removed before saving.
                FileSystemLayer.DeleteIfExists(pdfDocPath);

                // Tracked changes are rendered with marks, bars and the original text, with format
                // changes and deletions shown in balloons.
                RevisionOptions ro = docx.LayoutOptions.RevisionOptions;
                ro.ShowRevisionMarks = true;
                ro.ShowRevisionBars = true;
                ro.ShowOriginalRevision = true;
                ro.ShowInBalloons = ShowInBalloons.FormatAndDelete;
                PdfSaveOptions pso = new PdfSaveOptions();
                // Bookmarks become PDF outline entries at level 1.
                pso.OutlineOptions.DefaultBookmarksOutlineLevel = 1;
                pso.SaveFormat = Aspose.Words.SaveFormat.Pdf;

                //Save the pdf.
                docx.Save(pdfDocPath, pso);

            }
            //return the pdf path.
            return pdfDocPath;
        }

        /// <summary>
        /// Converts into a new temporary .pdf file and logs its path. The caller is left owning
        /// that file.
        /// </summary>
        public static string WordToPDF(string wordDocPath)
        {
            string converted = WordToPDF(wordDocPath, FileSystemLayer.GetTempFileName(".pdf"));

            CMSLogger.Logger.Debug(MethodInfo.GetCurrentMethod().ReflectedType.Name + "." +
                MethodInfo.GetCurrentMethod().Name + " - Created temp file '" + converted + "'");

            return converted;
        }

        public static string EmailToPDF(string filename) {
            return DocumentConvert.EmailToPDF(filename, Aspose.Words.SaveFormat.Pdf);
        }

        /// <summary>
        /// Runs the same conversion as EmailToPDF but saves in Word .doc format.
        /// </summary>
        public static string EmailToWord(string filename) {
            return DocumentConvert.EmailToPDF(filename, Aspose.Words.SaveFormat.Doc);
        }

        /// <summary>
        /// The output extension comes from the SaveFormat name, so SaveFormat.Pdf gives a temp file
        /// ending in .Pdf and SaveFormat.Doc one ending in .Doc. Errors are logged with the file
        /// name and rethrown unchanged.
        /// </summary>
        public static string EmailToPDF(string filename, Aspose.Words.SaveFormat extension) {
            try {
                // convert .eml to MHT
                MailMessage message = MailMessage.Load(filename);
                using (MemoryStream memstream = new MemoryStream()) {
                    MhtSaveOptions level1SaveOptions = new MhtSaveOptions();
                    // Header dates use the current culture's long date plus 24-hour time, shifted
                    // by the local time zone's offset at the message date.
                    level1SaveOptions.FormatTemplates["DateTime"] = CultureInfo.CurrentCulture.DateTimeFormat.LongDatePattern + " HH:mm";
                    message.TimeZoneOffset = TimeZone.CurrentTimeZone.GetUtcOffset(message.Date);
                    message.Save(memstream, level1SaveOptions);

                    // reset the stream back to the beginning
                    memstream.Position = 0;

                    // wrap in a Word document
                    Aspose.Words.LoadOptions loadOptions = new Aspose.Words.LoadOptions();
                    // The MHTML bytes are read back as an Aspose.Words document so they can be
                    // saved in any SaveFormat.
                    loadOptions.LoadFormat = Aspose.Words.LoadFormat.Mhtml;
                    Document wordDoc = new Aspose.Words.Document(memstream, loadOptions);

                    // convert to the requested format
                    string outfile = FileSystemLayer.GetTempFileName(String.Format(".{0}", extension));
                    wordDoc.Save(outfile, extension);

                    CMSLogger.Logger.Debug(MethodInfo.GetCurrentMethod().ReflectedType.Name + "." +
                        MethodInfo.GetCurrentMethod().Name + " - Created temp file '" + outfile + "'");
                    memstream.Close();
                    return outfile;
                }
            } catch (Exception e) {
                CMSLogger.Logger.Error("Failed to convert email to PDF for: " + filename, e);
                throw;
            }
        }



        /// <summary>
        /// This is a document visitor class that converts fields of a given type to static text.
        /// </summary>
        public class FieldsHelper : DocumentVisitor
        {
            // The list of nodes that should not be processed
            private System.Collections.ArrayList mNodesToSkip
                = new System.Collections.ArrayList();

            // Current depth of fields
            private int mFieldDepth = 0;
            // Target field type that should be converted to static text
            private FieldType mTargetFieldType;

            /// <summary>
            /// Converts all fields of the specified type to static text.
            /// </summary>
            public static void ConvertFieldsToStaticText(CompositeNode compositeNode,
                FieldType targetFieldType)
            {
                // Traverses the whole node tree once, removing nodes during the traversal itself.
                FieldsHelper helper = new FieldsHelper(targetFieldType);
                compositeNode.Accept(helper);
            }

            private FieldsHelper(FieldType targetFieldType)
            {
                mTargetFieldType = targetFieldType;
            }

            /// <summary>
            /// A target field's start opens its field code: depth rises and the start node is
            /// deleted. While depth is above zero, everything visited up to the separator is
            /// deleted, including nested fields of other types, runs and tables. Only the result
            /// text between separator and end remains.
            /// </summary>
            public override VisitorAction VisitFieldStart(FieldStart fieldStart)
            {
                if (fieldStart.FieldType.Equals(mTargetFieldType))
                {
                    mFieldDepth++;
                    fieldStart.Remove();
                }
                else
                {
                    CheckDepthAndRemoveNode(fieldStart);
                }

                return VisitorAction.Continue;
            }

            /// <summary>
            /// The separator closes the code part of a target field, so depth falls and nodes after
            /// it are kept.
            /// </summary>
            public override VisitorAction VisitFieldSeparator(FieldSeparator fieldSeparator)
            {
                if (fieldSeparator.FieldType.Equals(mTargetFieldType))
                {
                    mFieldDepth--;
                    fieldSeparator.Remove();
                }
                else
                {
                    CheckDepthAndRemoveNode(fieldSeparator);
                }

                return VisitorAction.Continue;
            }

            /// <summary>
            /// Field ends of the target type are dropped, leaving the result runs as plain text.
            /// </summary>
            public override VisitorAction VisitFieldEnd(FieldEnd fieldEnd)
            {
                if (fieldEnd.FieldType.Equals(mTargetFieldType))
                    fieldEnd.Remove();
                else
                    CheckDepthAndRemoveNode(fieldEnd);

                return VisitorAction.Continue;
            }

            public override VisitorAction VisitRun(Run run)
            {
                CheckDepthAndRemoveNode(run);

                return VisitorAction.Continue;
            }

            /// <summary>
            /// If a field code spans a paragraph break, the paragraph's surviving children are
            /// moved to the front of the next paragraph, and the emptied paragraph is removed.
            /// Prepending LastChild each time keeps the children in order. The moved nodes go into
            /// mNodesToSkip so that later visits inside the field code do not delete them.
            /// </summary>
            public override VisitorAction VisitParagraphEnd(Paragraph paragraph)
            {
                if (mFieldDepth > 0)
                {
                    Node sibling = paragraph.NextSibling;
                    while (sibling != null && sibling.NodeType != NodeType.Paragraph)
                    {
                        sibling = sibling.NextSibling;
                    }
                    while (paragraph.HasChildNodes)
                    {
                        mNodesToSkip.Add(paragraph.LastChild);
                        ((Paragraph)sibling).PrependChild(paragraph.LastChild);
                    }
                    paragraph.Remove();
                }

                return VisitorAction.Continue;
            }

            public override VisitorAction VisitTableStart(Table table)
            {

                CheckDepthAndRemoveNode(table);

                return VisitorAction.Continue;
            }

            /// <summary>
            /// Removes the node only while inside a target field's code, and only if
            /// VisitParagraphEnd did not move it there.
            /// </summary>
            private void CheckDepthAndRemoveNode(Node node)
            {
                if ((mFieldDepth > 0) && !mNodesToSkip.Contains(node))
                    node.Remove();
            }
        }
    }
}
