/*
 * Adds an "All" print menu item that turns every appointment in the scheduler's active view into a
 * PDF report. It also defines AppointmentPrinter, the report builder that the "Selected" print
 * item uses too. Each scheduler appointment is mapped back to the IDiaryAppointment stored in its
 * "AppointmentObject" custom field. Recurring entries are first expanded to their specific
 * occurrence. The printer sorts the list and writes a summary table and an appointment table. It
 * then saves the PDF to a temporary file and opens it.
 */
using System.Collections.Generic;
using DevExpress.XtraScheduler;
using CMS.Diary.Calendar.Shared;
using CMS.Diary.Calendar.Ui;
using CMS.Ui.Images;
using CMS.Business.Util;
using System;
using System.Reflection;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using Aspose.Pdf;
using CMS.Ui.Forms.Doc;
using CMS.Ui.Reporting;


namespace CMS.Ui.Calendar
{
    public class PrintAllAppointmentsMenu : DevExpress.Utils.Menu.DXMenuItem
    {
        // Fields
        private SchedulerControl _schedulerControl = null;

        // Methods
        public PrintAllAppointmentsMenu(SchedulerControl control)
        {
            base.Caption = "All";
            base.Image = CMSImageList.Instance.Icons.Images[CMSImageList.Instance.Print];
            this._schedulerControl = control;
        }

        protected override void OnClick()
        {
            try
            {
                base.OnClick();
                // The wait cursor is reset in finally. There is no catch block, so a failure while
                // collecting or printing goes back to the menu's caller.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                AppointmentUiController controller = new AppointmentUiController();
                List<IDiaryAppointment> appointments = new List<IDiaryAppointment>();
                foreach (Appointment appt in this._schedulerControl.ActiveView.GetAppointments())
                {
                    // The scheduler appointment carries the diary object in a custom field; the
                    // as-cast gives null if the field holds something else.
                    IDiaryAppointment diaryAppointment = appt.CustomFields["AppointmentObject"] as IDiaryAppointment;
                    if (appt.RecurrencePattern != null)
                    {
                        // Occurrences of a series share one pattern and diary object.
                        // GetOccurrence builds the instance at this RecurrenceIndex so that each
                        // printed row shows that occurrence's own dates.
                        appointments.Add(controller.GetOccurrence(appt.RecurrencePattern, diaryAppointment, appt.RecurrenceIndex));
                    }
                    else
                    {
                        appointments.Add(diaryAppointment);
                    }
                }
                AppointmentPrinter printer = new AppointmentPrinter();
                printer.PrintAppointments(appointments);
            }
            finally
            { 
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }
    }

    /// <summary>
    /// Builds a landscape PDF with a caption and summary table followed by one row for each
    /// appointment, then saves it to a temporary file and opens it.
    /// </summary>
    internal class AppointmentPrinter
    {
        public void PrintAppointments(List<IDiaryAppointment> appointments)
        {
            // The session is resolved by name once and used for every row to look up calendar
            // names.
            IDiaryCalendarMgmtSession session = SessionResolver.Resolve<IDiaryCalendarMgmtSession>("DiaryCalendarMgmtSession");

            Aspose.Pdf.Document pdfDocument = new Aspose.Pdf.Document();
            pdfDocument.PageInfo.IsLandscape = true;

            Page page = pdfDocument.Pages.Add();
            page.PageInfo.Margin.Left = AsposeReportingHelper.Instance.BorderMargin;
            page.PageInfo.Margin.Top = AsposeReportingHelper.Instance.BorderMargin;
            page.PageInfo.Margin.Bottom = AsposeReportingHelper.Instance.BorderMargin;
            page.PageInfo.Margin.Right = AsposeReportingHelper.Instance.BorderMargin;

            // $p and $P are Aspose placeholders for the current page number and the total page
            // count. The stamp is added to this first page object.
            TextStamp pageNumbers = new TextStamp("page $p of $P", AsposeReportingHelper.Instance.CellText);
            pageNumbers.TopMargin = 12.0f;
            pageNumbers.LeftMargin = 300.0f;
            page.AddStamp(pageNumbers);

            Table reportTable = new Table();
            // The two columns are 165 and 495 points wide, 660 in total.
            reportTable.ColumnWidths = "165 495";
            AsposeTableHelper.SetDefaultCellSettings(reportTable);
            page.Paragraphs.Add(reportTable);
            Row row = new Row();
            reportTable.Rows.Add(row);
            Cell cell = row.Cells.Add("Appointments", AsposeReportingHelper.Instance.CaptionText);
            cell.BackgroundColor = AsposeReportingHelper.Instance.BorderColor;
            // The second cell of the caption row is left blank so the caption sits over the label
            // column only.
            cell = row.Cells.Add(string.Empty, AsposeReportingHelper.Instance.CaptionText);
            // The list is sorted before its first and last entries are used for the date range.
            // Sorting changes the caller's list in place.
            appointments.Sort(new DiaryAppointmentComparer());
            // With an empty list, both dates stay at the current UTC time and are not converted to
            // local time. With appointments, they are converted to local time.
            DateTime start = CMS.Business.Util.DateTimeUtil.CurrentUtcTime;
            DateTime end = CMS.Business.Util.DateTimeUtil.CurrentUtcTime;
            if (appointments.Count > 0)
            {
                start = DateTimeUtil.ToLocalDt(appointments[0].StartDate);
                // The start comes from the first sorted appointment's StartDate and the end from
                // the last one's EndDate. For example, with three sorted appointments, the first
                // entry's StartDate and the third entry's EndDate are used.
                end = DateTimeUtil.ToLocalDt(appointments[appointments.Count - 1].EndDate);
            }

            // Each inner array is a label and value pair that becomes one two-cell row. The
            // generation date is written as the date, " : ", then the time in 24-hour form.
            string[][] parameters = new string[][]{
                new string[]{"Report generation date", DateTime.Now.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.DDMMYYYY)) + " : " + DateTime.Now.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.MILITARYTIME))},
                new string[]{"Start date", start.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.DDMMYYYY))},
                new string[]{"End date", end.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.DDMMYYYY))}};

            foreach (string[] parameter in parameters)
            {
                Row parameterRow = new Row();
                reportTable.Rows.Add(parameterRow);
                parameterRow.Cells.Add(parameter[0], AsposeReportingHelper.Instance.CellText);
                parameterRow.Cells.Add(parameter[1], AsposeReportingHelper.Instance.CellText);
            }
            Table appointmentTable = new Table();
            page.Paragraphs.Add(appointmentTable);
            // This leaves a 5-point gap between the summary table and the appointment table.
            appointmentTable.Margin.Top = 5;

            // The six widths match the six column headings below and add up to 670 points.
            appointmentTable.ColumnWidths = "70 60 60 120 140 220";
            appointmentTable.DefaultCellBorder = AsposeReportingHelper.Instance.Border;
            appointmentTable.DefaultCellTextState = AsposeReportingHelper.Instance.CellText;
            appointmentTable.DefaultCellPadding = AsposeReportingHelper.Instance.DefaultCellPadding;

            Row headerRow = appointmentTable.Rows.Add();
            string[] columnHeadings = new string[] { "Calendar", "Start", "End", "Attachments", "Subject", "Message" };
            foreach (string col in columnHeadings)
            {
                Cell c = headerRow.Cells.Add(col, AsposeReportingHelper.Instance.HeaderText);
                c.BackgroundColor = AsposeReportingHelper.Instance.BorderColor;
            }
            foreach (IDiaryAppointment appt in appointments)
            {
                string attachments = string.Empty;
                Row r = appointmentTable.Rows.Add();
                // A calendar that cannot be found gives an empty Calendar cell instead of skipping
                // the row.
                IDiaryCalendar calendar = session.GetCalendar(appt.CalendarId);
                r.Cells.Add(calendar != null ? calendar.Name : string.Empty, AsposeReportingHelper.Instance.CellText);
                r.Cells.Add(DateTimeUtil.ToString(DateTimeUtil.ToLocalDt(appt.StartDate), true), AsposeReportingHelper.Instance.CellText);
                r.Cells.Add(DateTimeUtil.ToString(DateTimeUtil.ToLocalDt(appt.EndDate), true), AsposeReportingHelper.Instance.CellText);
                System.Text.StringBuilder attachmentList = new System.Text.StringBuilder();
                // Client and case attachments are written as "Name:Reference ", contact
                // attachments as the contact's name with no trailing space, and document
                // attachments as "Name ". For example, a client named X with reference 12 followed
                // by a document named Letter gives "X:12 Letter ". Other attachment types are left
                // out.
                foreach (IDDInfoDescriptor attachment in appt.Attachments)
                {
                    if (attachment is IClientInfoDescriptor)
                    {
                        IClientInfoDescriptor client = attachment as IClientInfoDescriptor;
                        if (client == null) continue;

                        attachmentList.Append(client.Name);
                        attachmentList.Append(":");
                        attachmentList.Append(client.Reference);
                        attachmentList.Append(" ");
                    }
                    else if (attachment is ICaseInfoDescriptor)
                    {
                        ICaseInfoDescriptor caseData = attachment as ICaseInfoDescriptor;
                        if (caseData == null) continue;

                        attachmentList.Append(caseData.Name);
                        attachmentList.Append(":");
                        attachmentList.Append(caseData.Reference);
                        attachmentList.Append(" ");
                    }
                    else if (attachment is IContactInfoDescriptor)
                    {
                        IContactInfoDescriptor contactInfo = attachment as IContactInfoDescriptor;
                        if (contactInfo == null) continue;

                        // The contact is looked up by ID for each attachment. If no contact is
                        // found, that attachment is skipped.
                        IDataDrivenInfo contact = EntityUtil.Instance.Session.FindByPrimaryKey(KnownDataDrivenEntities.CONTACT, contactInfo.ID);
                        if (contact == null) continue;

                        attachmentList.Append(contact.Name);
                    }
                    else if (attachment is IDocumentInfoDescriptor)
                    {
                        IDocumentInfoDescriptor documentInfo = attachment as IDocumentInfoDescriptor;
                        attachmentList.Append(documentInfo.Name);
                        attachmentList.Append(" ");
                    }
                }
                r.Cells.Add(attachmentList.ToString(), AsposeReportingHelper.Instance.CellText);
                r.Cells.Add(appt.Subject, AsposeReportingHelper.Instance.CellText);
                r.Cells.Add(appt.Message, AsposeReportingHelper.Instance.CellText);
            }
            // The temporary file name contains today's date and ends in .pdf.
            string outputDocument = FileSystemLayer.GetTempDocumentName("Appointment Report - " + DateTime.Now.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.DDMMYYYY)), ".pdf");
            pdfDocument.Save(outputDocument);
            // The log line names the reflected type and method, followed by the path of the
            // temporary file.
            CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + outputDocument + "'");
            DocumentOpenHelper.OpenDocument(outputDocument);
        }
    }
}
