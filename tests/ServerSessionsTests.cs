using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using CMS.Business.Backup;
using CMS.Business.Case;
using CMS.Business.Diary;
using CMS.Business.Exceptions;
using CMS.Business.Feature.Shared;
using CMS.Business.Job;
using CMS.Business.Job.Appointment;
using CMS.Business.Search;
using CMS.Business.Security.Shared;
using CMS.Business.Util;
using CMS.Config;
using CMS.Diary.Calendar.Server;
using CMS.Diary.Calendar.Shared;
using CMS.Tag;
using Quartz;
using Quartz.Spi;
using Xunit;

namespace Program.Tests
{
    // 080 and 113: the CMS server's rules that run without SQL Server (the SMS appointment reminder's
    // schedule, calendar rights, tags, case references, search index helpers).
    public class ServerSessionsTests
    {
        static ServerSessionsTests()
        {
            CMSLogger.CreateInstance(log4net.LogManager.GetLogger(typeof(ServerSessionsTests)));
        }

        static readonly TimeZoneInfo PlusTwo = TimeZoneInfo.CreateCustomTimeZone("Test+2", TimeSpan.FromHours(2), "Test+2", "Test+2");

        static DateTime Utc(int month, int day, int hour, int minute)
        {
            return new DateTime(2031, month, day, hour, minute, 0, DateTimeKind.Utc);
        }

        // The trigger that the factory's CreateQuartzJobs gives the reminder job of an appointment
        // at 09:00 (+2) on 10 March 2031, 30 minutes before, and its first fire times.
        static List<DateTime> FireTimes(IDiaryRecurrence pattern, int count)
        {
            var appointment = new DiaryAppointment { StartDate = Utc(3, 10, 7, 0), EndDate = Utc(3, 10, 8, 0), TimeZone = PlusTwo, RecurrencePattern = pattern };
            var details = new AppointmentSMSReminderDetails(30, AppointmentSMSReminderIntervalType.Minutes, true);
            var scheduledJob = new OEScheduledJob(7, AppointmentSMSReminderUtil.JobType, "IntervalType;0|Interval;30",
                DiaryCalendarMgmtSession.ReminderTime(appointment.StartDate, details));
            IJobDetail job = JobBuilder.Create<AppointmentSMSJob>().WithIdentity("AppointmentSMSReminder-7").Build();
            MethodInfo createTrigger = typeof(SMSAppointmentReminderScheduledJobFactory).GetMethod("CreateTrigger", BindingFlags.Instance | BindingFlags.NonPublic);
            var trigger = (IOperableTrigger)createTrigger.Invoke(new SMSAppointmentReminderScheduledJobFactory(), new object[] { scheduledJob, job, appointment });
            Assert.Equal(job.Key, trigger.JobKey);
            return TriggerUtils.ComputeFireTimes(trigger, null, count).Select(t => t.UtcDateTime).ToList();
        }

        // The role cache of a user (7) whose roles grant nothing.
        class NoRights : IRoleToFeatureCache
        {
            public IRoleToFeatureCacheEventSink EventSink { set { } }
            public IRoleToFeature Get(int roleId, Guid featureId) { return null; }
            public List<IRoleToFeature> Get(int roleId) { return null; }
            public void Remove(IRoleToFeature roleToFeature) { }
            public void UpdateOrAdd(IRoleToFeature roleToFeature) { }
            public bool HasUserPermissionCache(int user, string feature) { return true; }
            public Dictionary<string, bool> GetUserPermissionCache(int user, string feature) { return new Dictionary<string, bool>(); }
            public void SetUserPermissionCache(int user, string feature, Dictionary<string, bool> userPermissions) { }
            public void ClearUserPermissionCache() { }
        }

        static readonly object RightsGate = new object();

        // Runs the action as user 7 on a server whose feature list holds the features named and whose
        // role cache grants that user none of them; the list, the cache and the principal are put back.
        internal static void AsUserWithoutRights(Action action, params string[] features)
        {
            lock (RightsGate)
            {
                FieldInfo instance = typeof(FeatureCache).GetField("_instance", BindingFlags.Static | BindingFlags.NonPublic);
                object previous = instance.GetValue(null);
                var featureCache = (FeatureCache)FormatterServices.GetUninitializedObject(typeof(FeatureCache));
                typeof(FeatureCache).GetField("_cache", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(featureCache,
                    features.ToDictionary(f => f, f => (IFeature)new FeatureImpl(Guid.NewGuid(), f, "1"), StringComparer.OrdinalIgnoreCase));
                typeof(FeatureCache).GetField("_rwLock", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(featureCache, new ReaderWriterLock());
                var principal = Thread.CurrentPrincipal;
                instance.SetValue(null, featureCache);
                RoleController.Instance.Cache = new NoRights();
                Thread.CurrentPrincipal = new UserLogonContext(new UserLogonIdentity("clerk", "s7", 7), new string[0], "CMS");
                try
                {
                    action();
                }
                finally
                {
                    Thread.CurrentPrincipal = principal;
                    RoleController.Instance.Cache = null;
                    instance.SetValue(null, previous);
                }
            }
        }

        // A user who may not change appointments neither sets nor removes an appointment's follow-up:
        // the diary session refuses both, as it refuses him an update of the appointment.
        [Fact]
        public void AnAppointmentsFollowUpIsNeitherSetNorRemovedWithoutTheRightToChangeAppointments()
        {
            var session = new DiaryEntryMgmtSession();
            AsUserWithoutRights(() =>
            {
                Assert.Throws<NotAuthorizedException>(() => session.SetFollowUp(new DiaryEntryInfo(), null));
                Assert.Throws<NotAuthorizedException>(() => session.RemoveFollowUp(new DiaryEntryInfo(), null));
            }, "Appointments");
        }

        // The server finds its sessions as the IComponent plugins of the *Library.dll files beside it.
        // (054's VelraFensMgmtSession is not asked for: 054 also holds workflow activities, and Mono's
        // System.Workflow assemblies hold no types, so Mono cannot list 054's types.)
        [Fact]
        public void TheServerFindsTheSessionsResolvedByNameAmongItsComponentPlugins()
        {
            var names = CMS.Business.Plugin.PluginLoader.Get<CMS.Business.Process.IComponent>(typeof(CMS.Business.Process.IComponent), true)
                .Select(c => c.GetType().Name).ToList();
            Assert.Empty(new[] { "UserMgmtSession", "SMSMgmtSession", "DBLoggingMgmtSession", "DiaryCalendarMgmtSession",
                "TextReplacementMgmtSession", "DocumentLibraryDataDrivenMgmtSession", CMS.Business.Doc.DocumentMgmtSessionName.NAME,
                "DocumentFolderMgmtSession", "DocumentAuditMgmtSession", "BookletMgmtSession", "FileTransferMgmtSession",
                "DocumentDataManagementMgmtSession", "FileSystemListenerMgmtSession", "OutlookAddInMgmtSession" }.Except(names));
        }

        [Fact]
        public void SmsReminderFiresBeforeTheAppointmentOnceOrOnEachDayOfItsSeries()
        {
            Assert.Equal(new[] { Utc(3, 10, 6, 30) }, FireTimes(null, 5));

            // Weekly on Monday and Wednesday until 20 March: 08:30 in the appointment's zone.
            var weekly = new DiaryRecurrence(0, Utc(3, 10, 7, 0), Utc(3, 20, 23, 0), TimeSpan.FromHours(1), 1, 2 | 8, 0, 0, 0, 1, 2);
            Assert.Equal(new[] { Utc(3, 10, 6, 30), Utc(3, 12, 6, 30), Utc(3, 17, 6, 30), Utc(3, 19, 6, 30) }, FireTimes(weekly, 10));

            // Monthly on the second Tuesday, no end.
            var monthly = new DiaryRecurrence(0, Utc(3, 10, 7, 0), new DateTime(2099, 1, 1, 0, 0, 0, DateTimeKind.Utc), TimeSpan.FromHours(1), 2, 4, 2, 0, 0, 1, 0);
            Assert.Equal(new[] { Utc(3, 11, 6, 30), Utc(4, 8, 6, 30), Utc(5, 13, 6, 30) }, FireTimes(monthly, 3));

            // Yearly on 15 June; daily fires every day (the job checks the day's occurrences).
            Assert.Equal(new[] { Utc(6, 15, 6, 30) }, FireTimes(new DiaryRecurrence(15, Utc(3, 10, 7, 0), new DateTime(2099, 1, 1, 0, 0, 0, DateTimeKind.Utc), TimeSpan.FromHours(1), 3, 0, 0, 6, 0, 1, 0), 1));
            Assert.Equal(new[] { Utc(3, 10, 6, 30), Utc(3, 11, 6, 30) }, FireTimes(new DiaryRecurrence(0, Utc(3, 10, 7, 0), new DateTime(2099, 1, 1, 0, 0, 0, DateTimeKind.Utc), TimeSpan.FromHours(1), 0, 0, 0, 0, 0, 2, 0), 2));
        }

        [Fact]
        public void SmsReminderSettingsAreReadBackFromTheJobsInformation()
        {
            Assert.Equal(3, AppointmentSMSReminderUtil.ParseInterval("IntervalType;2|Interval;3"));
            Assert.Equal(AppointmentSMSReminderIntervalType.Days, AppointmentSMSReminderUtil.ParseIntervalType("interval;3|intervaltype;2|broken"));
            Assert.Equal(1, AppointmentSMSReminderUtil.ParseInterval("IntervalType;1"));
            Assert.Equal(AppointmentSMSReminderIntervalType.Minutes, AppointmentSMSReminderUtil.ParseIntervalType("Interval;;3"));
            Assert.Throws<FormatException>(() => AppointmentSMSReminderUtil.ParseInterval("Interval;soon"));

            DateTime start = Utc(3, 10, 7, 0);
            Assert.Equal(Utc(3, 10, 5, 0), DiaryCalendarMgmtSession.ReminderTime(start, new AppointmentSMSReminderDetails(2, AppointmentSMSReminderIntervalType.Hours, true)));
            Assert.Equal(Utc(3, 7, 7, 0), DiaryCalendarMgmtSession.ReminderTime(start, new AppointmentSMSReminderDetails(3, AppointmentSMSReminderIntervalType.Days, true)));
            Assert.Equal(Utc(2, 24, 7, 0), DiaryCalendarMgmtSession.ReminderTime(start, new AppointmentSMSReminderDetails(2, AppointmentSMSReminderIntervalType.Weeks, true)));
        }

        [Fact]
        public void CalendarRightsComeFromTheUsersPermissionElseFromOwnershipOrAPublicCalendar()
        {
            var calendar = new DiaryCalendar(1, "Ann", 10, 10, DateTime.UtcNow, DateTime.UtcNow, false, false, 0x336699, -1);
            IDiaryUserCalendar owner = calendar.ToUserCalendar(10);
            Assert.True(owner.View && owner.Edit && owner.Share);
            Assert.Equal(0x336699, owner.Color);
            IDiaryUserCalendar other = calendar.ToUserCalendar(20);
            Assert.False(other.View || other.Edit || other.Share);

            calendar.Permissions.Add(new DiaryCalendarPermission(20, true, false, false, 0xff0000));
            other = calendar.ToUserCalendar(20);
            Assert.True(other.View);
            Assert.False(other.Edit);
            Assert.Equal(0xff0000, calendar.GetPermissions(20).Color);
            IDiaryCalendarInfoDescriptor descriptor = other.ToDescriptor(20);
            Assert.Equal(CalendarConstants.ModelId, descriptor.ModelId);
            Assert.Equal(0xff0000, descriptor.Color);

            calendar.IsPublic = true;
            Assert.True(calendar.ToUserCalendar(30).Edit);
            Assert.False(calendar.ToUserCalendar(20).Edit);
        }

        [Fact]
        public void TagTextIsSplitIntoNamespaceKeyAndValue()
        {
            var tag = TagParser.ParseTag("billing:rate=high");
            Assert.Equal(new[] { "billing", "rate", "high" }, new[] { tag.Type, tag.Name, tag.Value });
            tag = TagParser.ParseTag("rate=high");
            Assert.Equal(new[] { "", "rate", "high" }, new[] { tag.Type, tag.Name, tag.Value });
            tag = TagParser.ParseTag("urgent");
            Assert.Equal(new[] { "", "", "urgent" }, new[] { tag.Type, tag.Name, tag.Value });
            tag = TagParser.ParseTag("a:b:c=d");
            Assert.Equal(new[] { "", "a:b:c", "d" }, new[] { tag.Type, tag.Name, tag.Value });
            tag = TagParser.ParseTag("k=v=w");
            Assert.Equal(new[] { "", "", "" }, new[] { tag.Type, tag.Name, tag.Value });
            Assert.Throws<ArgumentNullException>(() => TagParser.ParseTag(""));
        }

        [Fact]
        public void CaseReferencesMatchWithoutTheirSpacesAndCasesEqualTheirIds()
        {
            var matter = new GenericCaseInfo(5, 1, "Smith v Jones", "AB 12/3", DateTime.UtcNow, "Litigation", "Civil");
            Assert.Equal(Undertakings.NA, matter.Undertaking);
            Assert.True(matter.CompareCaseReference("ab12", false, false));
            Assert.False(matter.CompareCaseReference("ab12", true, false));
            Assert.True(matter.CompareCaseReference("AB 12", false, false));
            Assert.True(matter.CompareCaseReference("ab12/3", false, true));
            Assert.False(matter.CompareCaseReference("12", false, true));
            Assert.True(matter.Equals(5));
            Assert.True(matter.Equals(new GenericCaseInfo(5, 2, "other", "X", DateTime.UtcNow, "", "")));
            Assert.False(matter.Equals("5"));
        }

        // A backup's file is named by the tick count of its time; deleting the backup removes that file.
        [Fact]
        public void DeletingABackupRemovesItsFile()
        {
            string root = Path.Combine(Path.GetTempPath(), "srv080-" + Guid.NewGuid());
            Directory.CreateDirectory(root);
            try
            {
                var when = new DateTime(2031, 3, 10, 9, 0, 0);
                string file = Path.Combine(root, when.Ticks + ".bak");
                File.WriteAllText(file, "backup");
                CMSConfigurationSettings.AppSettings["cms.backup.root"] = root;
                var session = new BackupMgmtSession();
                Assert.True(session.ComponentStartupPhase1());
                var backup = new BackupInfo(when);
                session.DeleteBackup(ref backup);
                Assert.False(File.Exists(file));
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void SearchFieldsIdsPageCountsAndContentComeFromTheHelpers()
        {
            Assert.Equal("dateOfBirth", LuceneHelper.ToSearchField("Date Of Birth"));
            Assert.Equal("oe.case=42", LuceneHelper.FormatSearchId("oe.case", "42"));

            string file = Path.Combine(Path.GetTempPath(), "srv080-" + Guid.NewGuid() + ".tmp");
            File.WriteAllText(file, "Deed of sale");
            try
            {
                var indexers = new Dictionary<string, IFileIndexer> { { ".txt", new TextDocumentSearchIndex() } };
                Assert.Equal(1, LuceneHelper.GetSearchPageCount(file, "Note.TXT", indexers));
                Assert.Equal(0, LuceneHelper.GetSearchPageCount(file, "Note.pdf", indexers));
                Assert.Equal(0, LuceneHelper.GetSearchPageCount(file, "Note", indexers));
                string content;
                bool success, altered;
                LuceneHelper.GetSearchContent(file, "Note.txt", indexers, out content, out success, out altered);
                Assert.True(success);
                Assert.Contains("Deed of sale", content);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
