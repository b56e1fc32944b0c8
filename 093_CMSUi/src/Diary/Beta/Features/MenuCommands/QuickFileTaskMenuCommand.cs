/*
 * Files each selected task as a PDF file note in a folder of the case, client or data-driven
 * entity the task is linked to. OnClick skips unsaved tasks and tasks linked to anything else, and
 * finds or creates one root folder per linked entity, cached by entity ID for the run. It builds a
 * one-page Aspose PDF with a title, a FROM/TO/WHEN/SUBJECT table and the message body, saves it to
 * a temporary file and imports it into the folder. Each import that returns a document raises a
 * document CREATE notification and shows a taskbar message whose click opens the document through
 * ThreadSafeOpenDocument. Any exception is logged and ends the run.
 */
using System;
using System.Collections.Generic;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.Reminder;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.Doc.Controller;
using CMS.Ui.Notification;
using CMS.Ui.Util;

using Aspose.Pdf;
using Aspose.Pdf.Text;
using CMS.Business.Domain;
using CMS.Util;

namespace CMS.Ui.Diary.Beta.Features.MenuCommands
{
    public class QuickFileTaskMenuCommand : CMS.Ui.MenuCommands.CMSMenuCommand
    {
        private static string TITLE = "Quick File";

        private TaskListViewControl taskControl = null;

        //Constructor.
        public QuickFileTaskMenuCommand(TaskListViewControl taskControl)
        {
            this.taskControl = taskControl;
            this.Text = TITLE;
            this.ImageIndex = CMS.Ui.Images.CMSImageList.Instance.ModifyReminder;
        }

        //Executes the QuickFileTask menu command.
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (!iManagePermission())
            {
                return;
            }

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            try
            {
                // Holds one destination folder per linked entity ID, so tasks on the same entity
                // look it up or create it only once; a null folder is stored too, and then every
                // task for that entity is skipped.
                Dictionary<int, IFolderInfo> folderDictionary = new Dictionary<int, IFolderInfo>();

                //Iterate over each selected reminder.
                foreach (ReminderInfo task in taskControl.SelectedTasks)
                {
                    if (task.ID == InfoBase.INVALID_ID)
                    {
                        //Ignore here.
                        continue;
                    }

                    // Only case, client and data-driven entity links can be filed; a null Info
                    // matches none of these type tests, so unlinked tasks fall to the else branch
                    // as well.
                    if (task.Info is ICaseInfoDescriptor || task.Info is IClientInfoDescriptor
                        || task.Info is IDataDrivenEntityInfoDescriptor)
                    {
                        if (!folderDictionary.ContainsKey(task.Info.ID))
                        {
                            //Get or create the 'Correspondence' folder for the Case.
                            folderDictionary[task.Info.ID] = GetOrCreateFolder(task.Info.ID, CMSConfigurationSettings.GetConfigString("cms.quick.file.task.default.folder", "Correspondence"));
                        }
                    }
                    else
                    {
                        //The task is not related to anything we can file it against.
                        continue;
                    }

                    IFolderInfo destinationFolder = folderDictionary[task.Info.ID];
                    if (destinationFolder == null)
                    {
                        continue;
                    }

                    // A blank or whitespace-only subject becomes "No Subject", used both in the
                    // table and as the file name, giving "No Subject.pdf".
                    string documentName = string.IsNullOrWhiteSpace(task.Subject) ? "No Subject" : task.Subject;

                    //Create a Document for the MessageBody text.
                    
                    TextState defaultTextState = new TextState()
                    {
                        Font = FontRepository.FindFont("Arial"),
                        FontSize = 10
                    };
                    TextState defaultHeadingTextState = new TextState()
                    {
                        Font = FontRepository.FindFont("Arial"),
                        FontSize = 14,
                        HorizontalAlignment = HorizontalAlignment.Center,
                        FontStyle = FontStyles.Bold
                    };

                    // A fresh document is built for each task, so each task gives its own PDF.
                    Aspose.Pdf.Document document = new Aspose.Pdf.Document();

                    //Add page
                    Page page = document.Pages.Add();

                    //Add horizontal line
                    Aspose.Pdf.Drawing.Graph graph = new Aspose.Pdf.Drawing.Graph(200, 1);
                    page.Paragraphs.Add(graph);
                    // The same array is reused for the second rule further down, so both lines
                    // match.
                    float[] widths = { 1F, 0f, 450f, 0f };
                    Aspose.Pdf.Drawing.Line line = new Aspose.Pdf.Drawing.Line(widths);
                    line.GraphInfo.Color = Aspose.Pdf.Color.Gray;
                    graph.Shapes.Add(line);

                    //Create headings
                    TextFragment heading = new TextFragment();
                    heading.TextState.Font = FontRepository.FindFont("Arial");
                    heading.TextState.FontSize = 14;
                    heading.TextState.HorizontalAlignment = HorizontalAlignment.Center;
                    heading.TextState.FontStyle = FontStyles.Bold;
                    heading.Margin.Top = 30;
                    page.Paragraphs.Add(heading);

                    TextSegment headingSegment = new TextSegment();
                    heading.Segments.Add(headingSegment);
                    headingSegment.Text = "FILE NOTE (Task)\n\n";
                    headingSegment.TextState = defaultHeadingTextState;

                    //Create table on first page
                    Table table = new Table();
                    page.Paragraphs.Add(table);

                    //Set column widths of table
                    table.ColumnWidths = "2.5cm 14.81cm";

                    //Set padding of table cells
                    MarginInfo cellMargin = new MarginInfo();
                    double cellTop = 5;
                    double cellLeft = 5;
                    double cellRight = 5;
                    double cellBottom = 5;

                    cellMargin.Top = cellTop;
                    cellMargin.Left = cellLeft;
                    cellMargin.Right = cellRight;
                    cellMargin.Bottom = cellBottom;
                    table.DefaultCellPadding = cellMargin;

                    // The document is saved to this .pdf path and the same path is then passed to
                    // Import.
                    string tempFile = FileSystemLayer.GetTempFileName(".pdf");

                    //Create dictionary for Heading/SubHeading pairs
                    Dictionary<string, string> headingPairs = new Dictionary<string, string>{
                        { "FROM:" , task.FromUser.FriendlyName },
                        { "TO:" , task.ToUser.FriendlyName },
                        { "WHEN:" , task.When.ToString("f") },
                        { "SUBJECT:" , documentName }   
                    };
                    
                    // The heading style object is changed here, after the title segment was given
                    // it, to 10 pt and left-aligned for the table labels and the MESSAGE heading.
                    defaultHeadingTextState.FontSize = 10;
                    defaultHeadingTextState.HorizontalAlignment = HorizontalAlignment.Left;

                    // Adds one row per pair, the label in bold 10 pt and the value in plain 10 pt
                    // Arial; WHEN is written with the "f" pattern (long date, short time) straight
                    // from When, with no local-time conversion.
                    foreach (string key in headingPairs.Keys)
                    {
                        Row row = new Row();
                        table.Rows.Add(row);

                        //Add cell for first heading
                        Cell cell = row.Cells.Add(key, defaultHeadingTextState);
                        cell.VerticalAlignment = VerticalAlignment.Center;

                        //Add cell for first subheading
                        cell = row.Cells.Add(headingPairs[key], defaultTextState);
                    }

                    heading = new TextFragment();
                    heading.TextState.FontSize = 12;
                    heading.TextState.HorizontalAlignment = HorizontalAlignment.Center;
                    heading.Margin.Top = 30;
                    page.Paragraphs.Add(heading);

                    headingSegment = new TextSegment();
                    heading.Segments.Add(headingSegment);
                    headingSegment.Text = "MESSAGE\n\n";
                    headingSegment.TextState = defaultHeadingTextState;

                    //Add horizontal line
                    graph = new Aspose.Pdf.Drawing.Graph(200, 1);
                    page.Paragraphs.Add(graph);
                    line = new Aspose.Pdf.Drawing.Line(widths);
                    line.GraphInfo.Color = Aspose.Pdf.Color.Gray;
                    graph.Shapes.Add(line);

                    //Create file-note body text
                    if (!string.IsNullOrEmpty(task.MessageBody))
                    {
                        // The body block is left out when MessageBody is null or empty; the
                        // MESSAGE heading and rule above are still written.
                        TextFragment mainMessage = new TextFragment();
                        mainMessage.Margin.Top = 30;
                        page.Paragraphs.Add(mainMessage);

                        TextSegment mainMessageSegment = new TextSegment();
                        mainMessage.Segments.Add(mainMessageSegment);
                        mainMessageSegment.Text = task.MessageBody;
                        mainMessageSegment.TextState = defaultTextState;
                    }

                    // Save PDF document
                    document.Save(tempFile);

                    // The first argument is the client ID: for a case link the case's ClientId,
                    // otherwise the linked entity's own ID; then come the linked entity ID, the
                    // folder ID, the file name from the subject and the temporary file.
                    IDocumentInfo fileNote = DocumentController.Import((task.Info is ICaseInfoDescriptor ? (task.Info as ICaseInfoDescriptor).ClientId : task.Info.ID), task.Info.ID, destinationFolder.ID, string.Format("{0}.pdf", documentName), tempFile, null);
                    // A null result means no document came back, so no notification or taskbar
                    // message is shown for this task.
                    if (fileNote != null)
                    {

                        EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(
                            CMS.Business.Notification.NotificationClass.DOCUMENT, 
                            CMS.Business.Notification.NotificationType.CREATE, 
                            fileNote));
                        
                        string title = TaskbarNotifyController.FormatTitleMessage(DomainManager.Instance.Domain, "Task Quick File", fileNote.Name);

                        // The document info is the callback argument, so clicking the message
                        // passes it to ThreadSafeOpenDocument.
                        TaskbarNotifyController.DisplayMessage(title, "Click here to view", fileNote,new Action<object[]>(ThreadSafeOpenDocument), 5000);
                    }
                    
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Returns the entity's first root folder whose name equals folderName ignoring case, so
        /// "correspondence" matches "Correspondence"; when there are no root folders or none
        /// matches, a root folder with that name is created and returned.
        /// </summary>
        private IFolderInfo GetOrCreateFolder(int infoId, string folderName)
        {
            List<IFolderInfo> folders = DocumentFolderMgmtSessionSingleton.Instance.GetRootFolders(infoId);
            IFolderInfo targetFolder = null;

            if (folders.Count == 0)
            {
                //Create the folder.
                targetFolder = DocumentFolderMgmtSessionSingleton.Instance.CreateRootFolder(infoId, folderName, false);
            }
            else
            {
                foreach (IFolderInfo folder in folders)
                {
                    //Determine if the root folder exists
                    if (string.Compare(folder.Name, folderName, true) == 0)
                    {
                        targetFolder = folder;
                        break;
                    }
                }

                if (null == targetFolder)
                {
                    //Create the folder.
                    targetFolder = DocumentFolderMgmtSessionSingleton.Instance.CreateRootFolder(infoId, folderName, false);
                }
            }

            return targetFolder;
        }

        /// <summary>
        /// Taskbar click callback: opens every non-null document in args and logs any failure,
        /// including an element that is not an IDocumentInfo, instead of letting it escape.
        /// </summary>
        protected void ThreadSafeOpenDocument(object[] args)
        {
            try
            {
                foreach (IDocumentInfo info in args)
                {
                    if (null != info)
                    {
                        CMS.Ui.Forms.Doc.DocumentOpenHelper.OpenDocument(info);
                    }
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
        }
    }
}
