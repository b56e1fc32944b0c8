/*
 * Renders every appointment shown in an appointment control into a landscape PDF report, writes it
 * to a temporary file and opens it. The click handler first turns away an empty view with a
 * message. Otherwise it builds one page holding a two-column summary table with the report date
 * and the covered date range. That is followed by a six-column table with one row per appointment,
 * sorted by DiaryEntryComparer. The names of attached clients, cases, contacts and documents are
 * joined into one cell, and contacts are looked up through the entity session.
 */
using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.Diary;
using CMS.Business.Doc;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Ui.Diary.Beta.Forms;
using CMS.Ui.Forms.Doc;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;
using CMS.Ui.Reporting;
using CMS.Ui.Util;

using Aspose.Pdf;


namespace CMS.Ui.Diary.Beta.Features.MenuCommands
{
	/// <summary>
	/// Prints all appointments in the view to a PDF report.
	/// </summary>
	public class PrintAllAppointmentsMenuCommand : CMSMenuCommand
	{
      /// <summary>
      /// Source of the appointments. It is read only when the item is clicked, so the report
      /// reflects the view at that moment.
      /// </summary>
      private AppointmentFeatureControl appointmentControl = null;

		/// <summary>
		/// Constructor
		/// </summary>
		public PrintAllAppointmentsMenuCommand(AppointmentFeatureControl appointmentControl)
		{
			this.Text = "All Appointments";
         base.ImageIndex	= CMSImageList.Instance.Print;
         
         this.appointmentControl = appointmentControl;
		}

	
		/// <summary>
		/// OnClick
		/// </summary>
		/// <param name="e"></param>
		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);

         // An empty view shows an information message and produces no file.
         if (appointmentControl.Appointments.Length == 0)
         {
            MessageBox.Show("There are currently no Appointments in the view to be printed.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
         }
         else
         {
            // The wait cursor is set back to the default only after the document has been saved
            // and opened.
            Cursor.Current = Cursors.WaitCursor;

            
            // open the pdf document for rendering
            Aspose.Pdf.Document polDocument = new Aspose.Pdf.Document();

            // Set page orientation to landscape
            polDocument.PageInfo.IsLandscape = true;

            // add a page to the PDF document
            Page polPage = polDocument.Pages.Add();

            // set the page margins
            polPage.PageInfo.Margin.Left   = AsposeReportingHelper.Instance.BorderMargin;
            polPage.PageInfo.Margin.Top    = AsposeReportingHelper.Instance.BorderMargin;
            polPage.PageInfo.Margin.Bottom = AsposeReportingHelper.Instance.BorderMargin;
            polPage.PageInfo.Margin.Right  = AsposeReportingHelper.Instance.BorderMargin;

            // add the page numbers
            TextStamp pageNumberStamp = new TextStamp("page $p of $P", AsposeReportingHelper.Instance.CellText);
            pageNumberStamp.TopMargin  = 12;
            pageNumberStamp.LeftMargin = 300;
            polPage.AddStamp(pageNumberStamp);

            // create a table
            Aspose.Pdf.Table pocPageTable = new Aspose.Pdf.Table();

            // set the column widths
            pocPageTable.ColumnWidths = "165 495";

            // set defaults based upon the report type
            AsposeTableHelper.SetDefaultCellSettings(pocPageTable);

            // add the table to the page
            polPage.Paragraphs.Add(pocPageTable);

            // add a header row
            Row polHeaderRow = new Row();
            pocPageTable.Rows.Add(polHeaderRow);

            // add cells
            Aspose.Pdf.Cell polCell = polHeaderRow.Cells.Add("Appointments", AsposeReportingHelper.Instance.CaptionText);
            polCell.BackgroundColor = AsposeReportingHelper.Instance.BorderColor;
            // An empty caption cell fills the second column so the header row covers both widths.
            polCell = polHeaderRow.Cells.Add(string.Empty, AsposeReportingHelper.Instance.CaptionText);

            // get appointments of the selected item
            ArrayList apponintments = new ArrayList();
            foreach (DiaryEntryInfo appointment in appointmentControl.Appointments)
            {
               apponintments.Add(appointment);
            }

            // sort diary entries
            apponintments.Sort(new DiaryEntryComparer());

            DateTime startDate = DateTime.Now;
            DateTime endDate   = DateTime.Now;

            // The range comes from the ends of the sorted list: the first entry's start and the
            // last entry's end, both converted to local time. With no entries, both stay at the
            // current time.
            if (apponintments.Count > 0)
            {
               startDate = DateTimeUtil.ToLocalDt(((DiaryEntryInfo)apponintments[0]).StartDate);
               endDate   = DateTimeUtil.ToLocalDt(((DiaryEntryInfo)apponintments[apponintments.Count - 1]).EndDate);
            }

            // create data
            string[][] loaData = new string[][] {   new string[] { "Report generation date", DateTime.Now.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.REPORT_DATE)) + " : " + DateTime.Now.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.REPORT_TIME)) }, 
                                                            new string[] { "Start date", startDate.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.REPORT_DATE)) }, 
                                                            new string[] { "End date", endDate.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.REPORT_DATE)) }	                                           
                                                         };

            // add data
            foreach (string[] str in loaData)
            {
               // Each summary pair becomes a row of two text cells, label then value, e.g. 'Start
               // date' followed by the first appointment's start date in report date format.
               Row polRow = new Row();
               pocPageTable.Rows.Add(polRow);

               polRow.Cells.Add(str[0], AsposeReportingHelper.Instance.CellText);
               polRow.Cells.Add(str[1], AsposeReportingHelper.Instance.CellText);

            }

            Table pocTable = new Table();
            polPage.Paragraphs.Add(pocTable);
            // Leaves a small gap between the summary table and the appointment table.
            pocTable.Margin.Top			   = 5;
            // Six widths, 670 in all, matching the six headers below. Every appointment row must
            // add its cells in the same order: user, start, end, attachments, subject, message.
            pocTable.ColumnWidths		   = "70 60 60 120 140 220";	// set the column widths
            AsposeTableHelper.SetDefaultCellSettings(pocTable);	                  // set defaults based upon the report type

            Row headerRow = pocTable.Rows.Add();
            string[] headers = new string[] { "User", "Start", "End", "Attachments", "Subject", "Message" };
            foreach (string colHeader in headers)
            {
               Aspose.Pdf.Cell poCell = headerRow.Cells.Add(colHeader,  AsposeReportingHelper.Instance.HeaderText);
               poCell.BackgroundColor = AsposeReportingHelper.Instance.BorderColor;
            }

            //add appointment data
            foreach (DiaryEntryInfo diaryEntry in apponintments)
            {
               string status = string.Empty;
               Row poCurrentRow = pocTable.Rows.Add();
               
               //add the @from
               poCurrentRow.Cells.Add(diaryEntry.User.FriendlyName, AsposeReportingHelper.Instance.CellText); // from

               // add the start datetime
               poCurrentRow.Cells.Add(DateTimeUtil.ToString(DateTimeUtil.ToLocalDt(diaryEntry.StartDate), true), AsposeReportingHelper.Instance.CellText);

               // add the end datetime
               poCurrentRow.Cells.Add(DateTimeUtil.ToString(DateTimeUtil.ToLocalDt(diaryEntry.EndDate), true), AsposeReportingHelper.Instance.CellText);

               // attachments
               StringBuilder attachments = new StringBuilder();

               // client
               foreach (IClientInfoDescriptor client in diaryEntry.AttachedClients)
               {
                  // Null entries in the attachment collections are skipped rather than printed.
                  if (client == null)
                     continue;

                  // Clients and cases appear as name, colon, reference and a trailing space; e.g.
                  // a client 'Smith' with reference 'C1' adds 'Smith:C1 '.
                  attachments.Append(client.Name);
                  attachments.Append(":");
                  attachments.Append(client.Reference);
                  attachments.Append(" ");
               }

               // case
               foreach(ICaseInfoDescriptor caseD in diaryEntry.AttachedCases)
               {
                  if ( caseD == null )
                     continue;

                  attachments.Append(caseD.Name);
                  attachments.Append(":");
                  attachments.Append(caseD.Reference);
                  attachments.Append(" ");
               }

               // contact
               foreach (IContactInfoDescriptor contact in diaryEntry.AttachedContacts)
               {
                  if (contact == null )
                     continue;

                  // Contacts carry only an ID here, so the name is fetched from the entity
                  // session; a contact that cannot be found is left out.
                  IDataDrivenInfo info = EntityUtil.Instance.Session.FindByPrimaryKey(KnownDataDrivenEntities.CONTACT, contact.ID );

                  if (info == null)
                     continue;

                  attachments.Append(info.Name);
                  attachments.Append(" ");
               }

               // document
               foreach (IDocumentInfoDescriptor document in diaryEntry.AttachedDocuments)
               {
                  // Documents contribute just their name followed by a space.
                  attachments.Append(document.Name);
                  attachments.Append(" ");
               }

               poCurrentRow.Cells.Add(attachments.ToString(), AsposeReportingHelper.Instance.CellText); // attachments

               // add the subject
               poCurrentRow.Cells.Add(diaryEntry.Subject, AsposeReportingHelper.Instance.CellText);
            
               // add the text
               poCurrentRow.Cells.Add(diaryEntry.Text, AsposeReportingHelper.Instance.CellText);
            }

            // The file name is 'Appointment Report - ' plus today's date in report date format,
            // with a .pdf extension.
            string path = FileSystemLayer.GetTempDocumentName("Appointment Report - " + DateTime.Now.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.REPORT_DATE)), ".pdf" );

            polDocument.Save( path );
            // Logs the temp path under the class and method name, which are found through
            // reflection at run time.
            CMSLogger.Logger.Debug(System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + " - Created temp file '" + path + "'");
            // The saved PDF is handed to the document helper to be opened.
            DocumentOpenHelper.OpenDocument( path );
            Cursor.Current = Cursors.Default;
         }
		}
	}
}
