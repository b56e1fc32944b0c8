using System;
using System.Threading;
using AddinExpress.MSO;
using CMS.Task;
using CMSOfficeExcelUniversalAddInLibrary;
using Microsoft.Office.Interop.Excel;
using Xunit;

namespace Program.Tests
{
    // Jobs that run through the outside-library stand-ins in stubs/.
    public class OutsideLibraryJobsTests
    {
        // 101: the Excel add-in's check-in/check-out button and document id, read from the workbook that
        // the hosting Excel has open. The test plays the host: it loads the add-in module with an Excel.
        class Workbook : Microsoft.Office.Interop.Excel.Workbook
        {
            public string FullName { get; set; }

            public bool ReadOnly { get; set; }
        }

        class Excel : Application
        {
            public Microsoft.Office.Interop.Excel.Workbook ActiveWorkbook { get; set; }
        }

        class ExcelHost : AddinModule
        {
            public static void Load(Application excel)
            {
                CurrentInstance = excel == null ? null : new ExcelHost { ExcelApp = excel };
            }
        }

        [Theory]
        [InlineData(true, @"C:\Work\3-1\42\7\Report.xlsx", "Checkout")]
        [InlineData(false, @"C:\Work\3-1\42\Report.xlsx", "Checkin")]
        public void ExcelAddInOffersCheckInOrOutForAStoredWorkbook(bool readOnly, string path, string caption)
        {
            ExcelHost.Load(new Excel { ActiveWorkbook = new Workbook { FullName = path, ReadOnly = readOnly } });
            ExcelUtil.checkinCheckoutButton2003 = new ADXCommandBarButton();
            ExcelUtil.checkinCheckoutButton2007 = new ADXRibbonButton();

            ExcelUtil.SetButtonState();

            Assert.Equal(42, ExcelUtil.DocumentId);
            Assert.Equal(caption, ExcelUtil.checkinCheckoutButton2007.Caption);
            Assert.Equal(caption, ExcelUtil.checkinCheckoutButton2003.Caption);
            Assert.True(ExcelUtil.checkinCheckoutButton2003.Enabled && ExcelUtil.checkinCheckoutButton2003.Visible);
        }

        [Fact]
        public void ExcelAddInOffersAnOrdinaryWorkbookAsAFile()
        {
            ExcelHost.Load(new Excel { ActiveWorkbook = new Workbook { FullName = @"C:\Users\Ann\Budget\Report.xlsx" } });
            ExcelUtil.checkinCheckoutButton2003 = new ADXCommandBarButton();
            ExcelUtil.checkinCheckoutButton2007 = new ADXRibbonButton();

            ExcelUtil.SetButtonState();

            Assert.Equal(-1, ExcelUtil.DocumentId);
            Assert.Equal("File", ExcelUtil.checkinCheckoutButton2007.Caption);
            Assert.True(ExcelUtil.checkinCheckoutButton2007.Enabled && ExcelUtil.checkinCheckoutButton2007.Visible);
        }

        [Fact]
        public void ExcelAddInWithoutAHostHasNoDocumentAndDisablesItsButtons()
        {
            ExcelHost.Load(null);
            ExcelUtil.checkinCheckoutButton2003 = new ADXCommandBarButton { Enabled = true, Caption = "Checkin" };
            ExcelUtil.checkinCheckoutButton2007 = new ADXRibbonButton { Enabled = true, Caption = "Checkin" };

            ExcelUtil.SetButtonState();

            Assert.Equal(-1, ExcelUtil.DocumentId);
            Assert.False(ExcelUtil.checkinCheckoutButton2007.Enabled);
            Assert.Equal(string.Empty, ExcelUtil.checkinCheckoutButton2007.Caption);
        }

        // 117: the server's task scheduler runs a registered task on its schedule ("span": every
        // interval) until the task is unregistered.
        class CountingTask : ITask
        {
            public int Runs;

            public string GetName() { return "counting"; }

            public string GetTaskTime() { return "00:00:00.3"; }

            public string GetTaskRepeatInterval() { return "span"; }

            public string GetTaskEndTime() { return string.Empty; }

            public void ExecuteTask(object sender, Schedule.ScheduledEventArgs args)
            {
                Interlocked.Increment(ref Runs);
            }
        }

        [Fact]
        public void SchedulerRunsATaskEveryIntervalUntilUnregistered()
        {
            // The server creates its logger at start; the scheduler logs each registration.
            CMS.Business.Util.CMSLogger.CreateInstance(log4net.LogManager.GetLogger(typeof(TaskScheduler)));
            CountingTask task = new CountingTask();
            long cookie = TaskScheduler.Instance.RegisterTask(task);
            Assert.NotEqual(-1, cookie);

            DateTime deadline = DateTime.Now.AddSeconds(10);
            while (task.Runs < 2 && DateTime.Now < deadline)
            {
                Thread.Sleep(50);
            }

            TaskScheduler.Instance.UnRegisterTask(cookie);
            Thread.Sleep(200);
            int runs = task.Runs;
            Thread.Sleep(1000);

            Assert.True(runs >= 2, "runs: " + runs);
            Assert.Equal(runs, task.Runs);
        }
    }
}
