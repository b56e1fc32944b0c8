using System;
using System.Text;

using CMS.Business.Util;

using CMS.Config;
using CMS.Ui.OutlookAPI;



namespace CMS.Ui.ProblemReport
{

	public class ProblemReportCreator
	{

		public static void CreateProblemReport()
		{
			try
			{				
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

				// Set the mail up				
				StringBuilder subject = new StringBuilder();

				// With this setting true the subject stays empty; by default it is "Problem
				// Report: " followed by the current date and time.
				if( !CMSConfigurationSettings.GetConfigBoolean("cms.problem.report.no.subject",  false) )
				{
					subject.Append("Problem Report: ");
					subject.Append(DateTime.Now.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.DateFormatUK)));
					subject.Append(" ");
					subject.Append(DateTime.Now.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.HoursFormat)));
				}


				// Open a popup email for the problem report
				OutlookEmailCreator.SubmitProblemReport( CMSConfigurationSettings.AppSettings["cms.problem.report.recipient"], subject.ToString() );
			}
			catch(Exception ex)
			{
				CMSLogger.Logger.Error(ex); // Add it to the log4net file.

				// Set the cursor under user's control again.
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

				// Show Error
				System.Windows.Forms.MessageBox.Show("Failed to Send Problem Report.", "Problem Report", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}

			// Set the cursor under user's control again.
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
		}
	}
}
