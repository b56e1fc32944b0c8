/*
 * Builds a landscape PDF report of the appointments selected in a view and opens it.
 * PrintAppointmentMenuCommand is only a parent menu item holding two child commands. The
 * selected-appointments child copies and sorts the view's selection and writes a small info table
 * with the generation date and the date span covered. It then adds one row per appointment with
 * user, local start and end times, an attachment summary, subject and message. The file is saved
 * under a temporary name and passed to the document opener; an empty selection gives a message box
 * and no file.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Aspose.Pdf.Drawing;
using CMS.Business.Diary;
using CMS.Business.Doc;
using CMS.Ui.Diary.Beta.Forms;
using CMS.Ui.Forms.Doc;
using CMS.Ui.MenuCommands;
using CMS.Ui.Reporting;
using CMS.Ui.Util;
using Aspose.Pdf;
using CMS.Business.DataDriven;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Ui.Doc;

namespace CMS.Ui.Diary.Beta.Features.MenuCommands
{
	/// <summary>
	/// Carries no click handling; it only groups the two print options under a Print caption,
	/// passing the same view to each.
	/// </summary>
	public class PrintAppointmentMenuCommand : CMSMenuCommand
	{
		public PrintAppointmentMenuCommand(AppointmentFeatureControl appointmentControl) :
            base()
		{
            this.Text = "Print";
            this.ImageIndex = CMS.Ui.Images.CMSImageList.Instance.Print;

            base.MenuCommands.Add(new PrintSelectedAppointmentsMenuCommand(appointmentControl));
            base.MenuCommands.Add(new PrintAllAppointmentsMenuCommand(appointmentControl));
		}
	}

    #region Reports
    public class PrintSelectedAppointmentsMenuCommand : CMSMenuCommand
    {
        /// <summary>
        /// Kept for the click handler, which reads the view's current selection at print time.
        /// </summary>
        private AppointmentFeatureControl appointmentControl = null;

        public PrintSelectedAppointmentsMenuCommand(AppointmentFeatureControl appointmentControl) :
            base()
        {
            this.Text = "Selected Appointment(s)";
            this.ImageIndex = CMS.Ui.Images.CMSImageList.Instance.Print;

            this.appointmentControl = appointmentControl;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            // appointmentControl must be non-null here, since it is read without a check.
            if (appointmentControl.SelectedAppointments.Length == 0)
            {
                MessageBox.Show(
                    "There are currently no Selected Appointments in the view to be printed.",
                    DomainManager.Instance.Domain,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
            }
            else
            {
                // The wait cursor is reset to the default only at the end of the success path.
                Cursor.Current = Cursors.WaitCursor;

                Aspose.Pdf.Document doc = new Aspose.Pdf.Document();
                doc.PageInfo.IsLandscape = true;

                // Page 1
                Page pg = doc.Pages.Add();
                pg.PageInfo.Margin.Left = AsposeReportingHelper.Instance.BorderMargin;
                pg.PageInfo.Margin.Top = AsposeReportingHelper.Instance.BorderMargin;
                pg.PageInfo.Margin.Bottom = AsposeReportingHelper.Instance.BorderMargin;
                pg.PageInfo.Margin.Right = AsposeReportingHelper.Instance.BorderMargin;

                // Add page footer & header stamps
                TextStamp pageNo = new TextStamp("page $p of $P", AsposeReportingHelper.Instance.CellText);
                pageNo.TopMargin = 12;
                pageNo.LeftMargin = 300;
                pg.AddStamp(pageNo);

                // Get list of appointments
                ArrayList apps = new ArrayList();
                foreach (DiaryEntryInfo app in appointmentControl.SelectedAppointments)
                {
                    apps.Add(app);
                }
                // The title dates below rely on this order, taking the start of the first sorted
                // entry and the end of the last one.
                apps.Sort(new DiaryEntryComparer());

                // Get title info
                DateTime startDate = DateTimeUtil.CurrentUtcTime;
                DateTime endDate = DateTimeUtil.CurrentUtcTime;
                if (apps.Count > 0)
                {
                    startDate = DateTimeUtil.ToLocalDt(((DiaryEntryInfo)apps[0]).StartDate);
                    endDate = DateTimeUtil.ToLocalDt(((DiaryEntryInfo)apps[apps.Count - 1]).EndDate);
                }

                // Report info table
                Aspose.Pdf.Table infoTbl = new Aspose.Pdf.Table();
                // The two widths add up to 660 points across the landscape page.
                infoTbl.ColumnWidths = "165 495";
                AsposeTableHelper.SetDefaultCellSettings(infoTbl);
                pg.Paragraphs.Add(infoTbl);

                Aspose.Pdf.Row infoRow = new Aspose.Pdf.Row();
                infoTbl.Rows.Add(infoRow);
                // The first row is a caption band: a shaded Appointments cell beside an empty one.
                Cell infoTblCell = infoRow.Cells.Add("Appointments", AsposeReportingHelper.Instance.CaptionText);
                infoTblCell.BackgroundColor = AsposeReportingHelper.Instance.BorderColor;
                infoTblCell = infoRow.Cells.Add(string.Empty, AsposeReportingHelper.Instance.CaptionText);

                // Each inner array is a label/value pair that becomes one two-cell row; the
                // generation line joins date and time with ' : '.
                string[][] infoData = new string[][] {
                    new string[]{
                        "Report generation date",
                        System.DateTime.Now.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.AU_DATE_FORMAT)) +
                            " : " + System.DateTime.Now.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.USER_TIME)) + ""
                    },
                    new string[]{
                        "Start date",
                        startDate.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.AU_DATE_FORMAT))
                    },
                    new string[]{
                        "End date",
                        endDate.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.AU_DATE_FORMAT))
                    }
                };

                foreach (string[] keyValue in infoData)
                {
                    Aspose.Pdf.Row row = new Aspose.Pdf.Row();
                    infoTbl.Rows.Add(row);
                    row.Cells.Add(keyValue[0], AsposeReportingHelper.Instance.CellText);
                    row.Cells.Add(keyValue[1], AsposeReportingHelper.Instance.CellText);
                }


                // Appointment Table
                Aspose.Pdf.Table details = new Aspose.Pdf.Table();
                pg.Paragraphs.Add(details);
                details.Margin.Top = 5;
                // Six widths, one per header caption in order, totalling 70+60+60+120+140+220 =
                // 670.
                details.ColumnWidths = "70 60 60 120 140 220";
                AsposeTableHelper.SetDefaultCellSettings(details);
                // The header row is added before any data so it stays first in the table.
                Aspose.Pdf.Row header = details.Rows.Add();
                string[] apptHeaders = new string[] { "User", "Start", "End", "Attachments", "Subject", "Message"};
                foreach (string caption in apptHeaders)
                {
                    Cell cell = header.Cells.Add(caption, AsposeReportingHelper.Instance.HeaderText);
                    cell.BackgroundColor = AsposeReportingHelper.Instance.BorderColor;
                }

                foreach (DiaryEntryInfo app in apps)
                {
                    // add to tables
                    Aspose.Pdf.Row row = details.Rows.Add();
                    row.Cells.Add(app.User.FriendlyName, AsposeReportingHelper.Instance.CellText);
                    // Stored dates are converted to local time before formatting, matching the
                    // title dates.
                    row.Cells.Add(DateTimeUtil.ToString(DateTimeUtil.ToLocalDt(app.StartDate), true), AsposeReportingHelper.Instance.CellText);
                    row.Cells.Add(DateTimeUtil.ToString(DateTimeUtil.ToLocalDt(app.EndDate), true), AsposeReportingHelper.Instance.CellText);

                    // Attachments are flattened into one text cell: clients and cases as
                    // 'Name:Reference ', then contact names, then document names each followed by
                    // a space; e.g. a client Smith with reference C12 gives 'Smith:C12 '.
                    StringBuilder attach = new StringBuilder();
                    foreach (IClientInfoDescriptor cli in app.AttachedClients)
                    {
                        if (cli == null)
                            continue;
                        attach.Append(cli.Name);
                        attach.Append(":");
                        attach.Append(cli.Reference);
                        attach.Append(" ");
                    }
                    foreach (ICaseInfoDescriptor cas in app.AttachedCases)
                    {
                        if (cas == null)
                            continue;
                        attach.Append(cas.Name);
                        attach.Append(":");
                        attach.Append(cas.Reference);
                        attach.Append(" ");
                    }
                    foreach (IDDInfoDescriptor con in app.AttachedContacts)
                    {
                        if (con == null)
                            continue;
                        // Contacts carry only a descriptor, so the full record is fetched by ID to
                        // get a name; IDs with no record are skipped.
                        IDataDrivenInfo contact = EntityUtil.Instance.Session.FindByPrimaryKey(KnownDataDrivenEntities.CONTACT, con.ID);
                        if (contact == null)
                            continue;
                        attach.Append(contact.Name);
                    }
                    foreach (IDocumentInfoDescriptor doc2 in app.AttachedDocuments)
                    {
                        attach.Append(doc2.Name);
                        attach.Append(" ");
                    }

                    row.Cells.Add(attach.ToString(), AsposeReportingHelper.Instance.CellText);
                    row.Cells.Add(app.Subject, AsposeReportingHelper.Instance.CellText);
                    row.Cells.Add(app.Text, AsposeReportingHelper.Instance.CellText);
                }

                // Save the document and open
                string tempFileName = FileSystemLayer.GetTempDocumentName("Appointment Report - " + System.DateTime.Now.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.AU_DATE_FORMAT)), ".pdf");
                doc.Save(tempFileName);
                // The debug log records the reflected class and method name along with the path of
                // the file created.
                CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." 
                    + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + tempFileName + "'");
                DocumentOpenHelper.OpenDocument(tempFileName);

                Cursor.Current = Cursors.Default;

            }
        }

    }
    #endregion
}
