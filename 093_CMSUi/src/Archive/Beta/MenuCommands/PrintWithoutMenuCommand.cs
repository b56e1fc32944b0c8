/*
 * Adds a "Print without Letterhead" parent menu with two child entries that print Word-family
 * documents after blanking chosen headers and footers. The parent is shown only when every
 * selected document has one of eight allowed extensions, and it is then enabled for a non-Invalid
 * state with RETRIEVE supported. Each child is built with a list of header and footer types. For
 * each document it downloads the file, copies it to a temporary file, edits the copy with
 * Aspose.Words, saves it and launches the associated application with the Print verb. All edits go
 * to the temporary copy, never to the downloaded file.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Aspose.Words;
using Aspose.Words.Tables;
using CMS.Business.DataDriven;
using CMS.Business.Exceptions;
using CMS.Business.Doc;
using CMS.Business.Doc.Audit;
using CMS.Business.Domain;
using CMS.Business.Security.Shared;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.Doc;
using CMS.Ui.Doc.Controller;
using CMS.Ui.MenuCommands;
using CMS.Ui.Images;
using CMS.Ui.Util;

namespace CMS.Ui.Archive.Beta.MenuCommands
{
    public class PrintWithoutMenuCommand : ExplorerDocumentMenuCommand
    {
        /// <summary>
        /// A child entry that carries its own list of header and footer types to blank. Its
        /// PrintDocuments runs on a worker thread and reads that list.
        /// </summary>
        public class PrintWithoutHeaderFooterMenuCommand : ExplorerDocumentMenuCommand
        {
            private List<HeaderFooterType> remove = new List<HeaderFooterType>();
            public PrintWithoutHeaderFooterMenuCommand(string text, List<InfoDocument> documents, List<HeaderFooterType> remove)
                : base(documents)
            {
                Text = text;
                this.documents = documents;
                // The list is stored by reference and read later on the worker thread as each
                // section is processed.
                this.remove = remove;
            }

            #region Protected methods
            protected override void OnClick(EventArgs e)
            {
                base.OnClick(e);

                try
                {
                    Cursor.Current = Cursors.WaitCursor;

                    ProgressWindow progress = new ProgressWindow();
                    if (UniqueInfoId != InfoBase.INVALID_ID)
                    {
                        progress.TimesheetCase = documents[0].InfoDescriptor as ICaseInfoDescriptor;
                    }

                    progress.Text = "Printing";
                    object[] input = { progress, DocumentInfos };
                    // Uses this class's own PrintDocuments instead of the shared action, so that
                    // the header and footer edits are applied.
                    Thread thread = new Thread(PrintDocuments);
                    thread.SetApartmentState(ApartmentState.STA);
                    thread.Start(input);
                    progress.ShowDialog();
                }
                catch (Exception exception)
                {
                    CMSLogger.Logger.Error(exception);
                    Cursor.Current = Cursors.Default;
                    MessageBox.Show("Failed to Print the document(s).", DomainManager.Instance.Domain + " - Print Document", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            }

            private void PrintDocuments(object threadState)
            {
                Cursor.Current = Cursors.WaitCursor;

                object[] input = threadState as object[];
                if (input == null)
                {
                    return;
                }

                IProgressCallback progress = input[0] as IProgressCallback;
                List<IDocumentInfo> documents = input[1] as List<IDocumentInfo>;

                // A bad argument or an empty list returns before Begin, so no progress range is
                // set.
                if (progress == null || documents == null || documents.Count == 0)
                {
                    return;
                }

                try
                {
                    progress.Begin(0, documents.Count);

                    for (int index = 0; index < documents.Count; index++)
                    {
                        IDocumentInfo document = documents[index];

                        if (document == null)
                        {
                            continue;
                        }

                        progress.SetText("Printing " + document.Name);
                        progress.StepTo(index);

                        if (progress.IsAborting)
                        {
                            progress.End();
                            return;
                        }

                        string filename = CMS.Ui.Doc.Controller.DocumentController.DownloadDocument(document, progress);
                        // The temporary copy keeps the downloaded file's extension, which also
                        // decides which application the Print verb later launches.
                        string tempFileName = FileSystemLayer.GetTempFileName(FileSystemLayer.GetExtension(filename));
                        FileSystemLayer.FileCopy(filename, tempFileName);
                        CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + tempFileName + "'");
                        // Clears attributes such as read-only on the copy, so that the later Save
                        // can overwrite it.
                        File.SetAttributes(tempFileName, FileAttributes.Normal);
                        Aspose.Words.Document aw = new Aspose.Words.Document(tempFileName);
                        foreach (Section section in aw.Sections)
                        {
                            // A new list is made for each section, so additions for one section do
                            // not carry into the next.
                            List<HeaderFooterType> sectionRemove = new List<HeaderFooterType>(remove);
                            // When a section has no distinct first-page header, its first page
                            // uses the primary header, so the primary type is added too. For
                            // example, remove = {HeaderFirst} on such a section gives
                            // {HeaderFirst, HeaderPrimary}, while a section with a distinct first
                            // page keeps {HeaderFirst}.
                            if (!section.PageSetup.DifferentFirstPageHeaderFooter && remove.Contains(HeaderFooterType.HeaderFirst))
                            {
                                sectionRemove.Add(HeaderFooterType.HeaderPrimary);
                            }
                            // The same rule applies to footers: FooterFirst pulls in FooterPrimary
                            // when the first page shares the primary footer.
                            if (!section.PageSetup.DifferentFirstPageHeaderFooter && remove.Contains(HeaderFooterType.FooterFirst))
                            {
                                sectionRemove.Add(HeaderFooterType.FooterPrimary);
                            }
                            foreach (HeaderFooter headerFooter in section.HeadersFooters)
                            {
                                foreach (HeaderFooterType removeTpye in sectionRemove)
                                {
                                    if (headerFooter.HeaderFooterType == removeTpye)
                                    {
                                        headerFooter.Range.Replace(new Regex(@"[^\r\n\u0007]", RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout), " ");
                                        foreach (Paragraph paragraph in headerFooter.Paragraphs)
                                        {
                                            // Tables are collected into an array before the loop
                                            // so they can be removed during iteration. The search
                                            // covers the whole header or footer, so after the
                                            // first paragraph no tables are left.
                                            foreach (Table table in headerFooter.GetChildNodes(NodeType.Table, true).ToArray())
                                            {
                                                // One empty paragraph is written for each table row
                                                // before the table is removed; a three-row table,
                                                // for example, gives three Writeln calls.
                                                DocumentBuilder builder = new DocumentBuilder(aw);
                                                builder.MoveToParagraph(0, 0);
                                                for (int i = 0; i < table.Rows.Count; i++)
                                                {
                                                    builder.Writeln();
                                                }

                                                table.Remove();
                                            }
                                            // Removes shapes, such as images, from the paragraph,
                                            // because blanking the text leaves them in place.
                                            foreach (Node node in paragraph.GetChildNodes(NodeType.Shape, true))
                                            {
                                                node.Remove();
                                            }
                                        }
                                        // Stops comparing types once this header or footer has
                                        // matched, so it is processed only once even if its type
                                        // was added twice.
                                        break;
                                    }
                                }
                            }
                        }
                        // The edited document is saved over the temporary copy, and that copy is
                        // the file sent to print.
                        aw.Save(tempFileName);

                        ProcessStartInfo startInfo = new ProcessStartInfo();
                        startInfo.CreateNoWindow = true;
                        startInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                        // UseShellExecute hands the file to its associated application with the
                        // print verb. The document is logged as printed once the process has been launched.
                        startInfo.UseShellExecute = true;
                        startInfo.Verb = "Print";
                        startInfo.FileName = tempFileName;
                        // Process.Start returns once the handler is launched; it does not wait for
                        // printing to finish.
                        System.Diagnostics.Process.Start(startInfo);
                        CMS.Ui.Util.BusinessAdapter.Instance.Document.Log(document, DocumentHistoryInfo.Operations.PRINTED, null);
                        if (progress.IsAborting)
                        {
                            progress.End();
                            return;
                        }
                    }
                }
                catch (UserCancelledException)
                {
                    // A cancel returns quietly, and the finally block still ends the progress and
                    // restores the cursor.
                    return;
                }
                catch (Exception exception)
                {
                    // Any other error is logged and stops the remaining documents.
                    CMSLogger.Logger.Error("Failed to print", exception);
                }
                finally
                {
                    progress.End();
                    Cursor.Current = Cursors.Default;
                }
            }
            #endregion
        }

        #region Constructors

        public PrintWithoutMenuCommand(List<InfoDocument> documents)
            : base(documents)
        {
            Text = "Print without Letterhead";
            ImageIndex = CMSImageList.Instance.Print;

            // Both children pass only First types, and the section loop adds the Primary types
            // when a section has no distinct first page.
            MenuCommands.Add(new PrintWithoutHeaderFooterMenuCommand("Without Header/Footer", documents, new List<HeaderFooterType>() { { HeaderFooterType.HeaderFirst }, { HeaderFooterType.FooterFirst } }));
            MenuCommands.Add(new PrintWithoutHeaderFooterMenuCommand("Without Header", documents, new List<HeaderFooterType>() { { HeaderFooterType.HeaderFirst } }));
        }

        #endregion Constructors

        #region Public methods

        /// <summary>
        /// Sets the context menu command state.
        /// </summary>
        /// <value>The context menu command state.</value>
        public override ExplorerContextState ContextMenuCommandState
        {
            set
            {
                // The list is rebuilt on every state change. The comparison ignores case, so
                // "Letter.DOCX" passes while "scan.pdf" fails.
                List<string> allowedExtensions = new List<string>();
                allowedExtensions.Add(".dot");
                allowedExtensions.Add(".doc");
                allowedExtensions.Add(".docx");
                allowedExtensions.Add(".dotx");
                allowedExtensions.Add(".html");
                allowedExtensions.Add(".rtf");
                allowedExtensions.Add(".dotm");
                allowedExtensions.Add(".docm");
                foreach (InfoDocument infoDocument in this.documents)
                {
                    string filenameExtension = Path.GetExtension(infoDocument.Document.Name);
                    bool isAllowed = false;
                    foreach (string allowedFilename in allowedExtensions)
                    {
                        if (string.Compare(filenameExtension, allowedFilename, true) == 0)
                        {
                            isAllowed = true;
                            break;
                        }
                    }

                    // A single document outside the list hides and disables the whole entry,
                    // whatever the state, and the switch below is skipped.
                    if (!isAllowed)
                    {
                        Enabled = Visible = false;
                        return;
                    }
                }

                // Visible is reset here because an earlier selection may have hidden the entry.
                Visible = true;
                switch (value)
                {
                    case ExplorerContextState.Invalid:
                        Enabled = false;
                        return;

                    default:
                        List<string> unchecked_ = new List<string>(0);

                        Enabled = IsSupported(SecurityContextManager.SecurityAction.RETRIEVE, unchecked_);
                        break;
                }
            }
        }
        #endregion Public methods
    }
}
