using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using Aspose.Pdf;
using Aspose.Pdf.Text;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Timesheet;
using CMS.Business.Timesheet;
using CMS.Business.Util;
using CMS.Business.Reminder;
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.DataDriven.Render;
using CMS.Ui.Forms.DataDriven.BDM;
using CMS.Ui.Diary.Sync;
using CMS.Ui.Options;
using CMS.Ui.Timesheet.MenuCommands;
using Xunit;

namespace Program.Tests
{
    // 093's data-driven views and diary: a record's values shown through the renderers its model
    // names, and the timesheet report.
    [Collection("CMS settings")]
    public class DiaryDataDrivenUiTests
    {
        static DiaryDataDrivenUiTests()
        {
            CMSLogger.CreateInstance(log4net.LogManager.GetLogger(typeof(DiaryDataDrivenUiTests)));
            // As a client whose sessions are all local: the session table is set, so nothing asks
            // the master process for it.
            SessionTable.Instance.Table = new System.Collections.Generic.Dictionary<string, string>();
        }

        static int index;

        static DataDrivenAttributeModel Attribute(DataDrivenModel model, string name, string uiClass = null)
        {
            var attribute = new DataDrivenAttributeModel { Name = name, SqlName = name.ToLower(), Index = index++ };
            if (uiClass != null)
                attribute.UiControl = new UIControl(uiClass);
            model.AddAttributeModel(attribute);
            return attribute;
        }

        [Fact]
        public void AGridRowShowsARecordsValueAsTheRendererItsModelNamesFormatsIt()
        {
            var model = new DataDrivenGenericOneToManyModel("oe.hearing093") { ModelName = "Hearing", SqlName = "dd_hearing" };
            Attribute(model, "Listed", "CMS.Ui.DataDriven.Render.DateTypeRenderer").Attributes["dateformat"] = "yyyy-MM-dd";
            Attribute(model, "Listed At", "CMS.Ui.DataDriven.Render.DateTypeRenderer").Attributes["dateformat"] = "yyyy-MM-dd HH:mm";
            Attribute(model, "Court");
            IDataDrivenInfo record = model.MakeInstance(false);
            var listedAt = new DateTime(2024, 3, 1, 9, 30, 0, DateTimeKind.Utc);
            record["Listed"].Value = new DateTime(2024, 3, 1, 0, 0, 0, DateTimeKind.Utc);
            record["Listed At"].Value = listedAt;
            record["Court"].Value = "Central";

            var row = new DataDrivenGridView.DataDrivenInfoGridRow(record);

            Assert.Equal("2024-03-01", row.GetFieldValue("Listed"));
            // A date with a time is shown in local time; one without is shown as stored.
            Assert.Equal(listedAt.ToLocalTime().ToString("yyyy-MM-dd HH:mm"), row.GetFieldValue("Listed At"));
            // An attribute whose model names no renderer shows its own value.
            Assert.Equal("Central", row.GetFieldValue("Court"));
        }

        [Fact]
        public void AWholeNumberLoadedQuietlyRaisesNoChangeAndNoValueStaysNoValue()
        {
            using (var field = new LongTypeRenderer())
            {
                Assert.True(field.Initialise(new Hashtable()));
                int changes = 0;
                field.ValueChanged += (sender, e) => changes++;

                field.SetValue(12L, false);
                Assert.Equal(12L, field.Value);
                // -1 stands for no value: the box is emptied and the value stays -1.
                field.SetValue(-1L, false);
                Assert.Equal(-1L, field.Value);
                Assert.Equal(0, changes);
            }
        }

        [Fact]
        public void ANoteWithAHeaderLoadedAgainKeepsItsHeader()
        {
            using (var note = new HeaderMemoTypeRenderer())
            {
                Assert.True(note.Initialise(new Hashtable { { "header", "File note: " } }));
                note.SetValue("File note: called the client", false);
                // The same record shown again, as after a save, leaves the text box as it was.
                note.SetValue("File note: called the client", false);
                Assert.Equal("File note: called the client", note.Value);
            }
        }

        // Whether a drop-down over the shared list "matter.types" shows its edit button to a user
        // holding the given roles.
        static bool EditButtonShown(ADefaultRenderer field, params string[] roles)
        {
            var user = new CMS.Business.User.UserInfo(7, "user7", "", "Eve Lynch", "", "", TimeZoneInfo.Utc, "E", true);
            foreach (string role in roles)
                user.UserRoles.Add(new CMS.Business.User.UserRoleInfo(1, role, "", 0));
            CMS.Ui.Util.Authentication.Instance.LoggedOnUser = user;
            var lists = (System.Collections.Generic.Dictionary<string, string>)typeof(ComboBoxDataSourceUtil).GetField("datasources", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ComboBoxDataSourceUtil.Instance);
            lists["matter.types"] = "Lease;Commercial lease";
            using (field)
            {
                field.Initialise(new Hashtable { { "datasource", "matter.types" }, { ADefaultRenderer.INFO_ATTRIBUTE_MODEL, new DataDrivenAttributeModel { Name = "Type" } } });
                return ((System.Windows.Forms.Control)field.GetType().GetField("rightPanel", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(field)).Visible;
            }
        }

        [Fact]
        public void ALookUpsSharedListCanBeEditedOnlyByAnEditor()
        {
            Assert.False(EditButtonShown(new LookUpTypeRenderer()));
            Assert.True(EditButtonShown(new LookUpTypeRenderer(), "Dropdown Editor"));
        }

        [Fact]
        public void ASearchLookUpsSharedListCanBeEditedOnlyByAnEditor()
        {
            Assert.False(EditButtonShown(new SearchLookUpTypeRenderer()));
            Assert.True(EditButtonShown(new SearchLookUpTypeRenderer(), "Administrator"));
        }

        [Fact]
        public void ATimesheetDateLeftAtItsConfiguredDefaultHoldsThatDefault()
        {
            var renderer = new TimesheetDateTypeRenderer();
            renderer.Initialise(new Hashtable { { "defaultdate", "2024-03-04 09:00" } });

            // The user saves without touching the picker: the field holds the default it shows.
            Assert.Equal(new DateTime(2024, 3, 4, 9, 0, 0, DateTimeKind.Utc), renderer.Value);
        }

        static TimesheetInfo Entry(DataDrivenTimesheetModel model, string subject, DateTime start, int minutes)
        {
            var entry = (TimesheetInfo)model.MakeInstance(false);
            entry.Subject = subject;
            entry.StartDate = start;
            entry.EndDate = start.AddMinutes(minutes);
            return entry;
        }

        static string Text(Cell cell)
        {
            return ((TextFragment)cell.Paragraphs[1]).Text;
        }

        [Fact]
        public void TheTimesheetReportListsTheEntriesInStartOrderAndTheirTotalTime()
        {
            var model = new DataDrivenTimesheetModel("oe.timesheet093") { ModelName = "Timesheet", SqlName = "dd_timesheet" };
            foreach (string role in new[] { TimesheetAttributeRoles.SUBJECT, TimesheetAttributeRoles.START_DATE, TimesheetAttributeRoles.END_DATE })
            {
                Attribute(model, role);
                model.AddAttributeRole(role, role);
            }
            var day = new DateTime(2024, 3, 4, 9, 0, 0, DateTimeKind.Local);

            Document report = new PrintTimesheetMenuCommand(null).CreateReport(new[]
            {
                Entry(model, "Drafting", day.AddHours(2), 90),
                Entry(model, "Call with client", day, 60),
            });

            var table = (Table)report.Pages[1].Paragraphs[1];
            Assert.Equal(4, table.Rows.Count);
            Assert.Equal("Call with client", Text(table.Rows[1].Cells[5]));
            Assert.Equal("Drafting", Text(table.Rows[2].Cells[5]));
            Assert.Equal("01 hr 30 min", Text(table.Rows[2].Cells[4]));
            Assert.Equal("Total", Text(table.Rows[3].Cells[0]));
            Assert.Equal("02 hr 30 min", Text(table.Rows[3].Cells[4]));
        }

        [Fact]
        public void AConflictCheckWindowTakesItsModelAndCriteriaBeforeItIsShown()
        {
            // The grid's menu asks the document store whether iManage is integrated: here it is not.
            using (StandInServer.Serve("iManageMgmtSession", call => false))
            using (var form = new CMS.Ui.Forms.DataDriven.ConflictCheckForm())
            {
                if (!(ModelLoaderFactory.Instance.Loader is CMS.Business.DataDriven.Schema.XMLSchemaManager.ServerSideModelLoader))
                    ModelLoaderFactory.Instance.Loader = new CMS.Business.DataDriven.Schema.XMLSchemaManager.ServerSideModelLoader();
                var model = new DataDrivenGenericOneToManyModel("ConflictCheck") { ModelName = "Conflict Check" };
                DDMdlCache.Instance.AddOrUpdateModel(model);
                var criteria = new System.Collections.Generic.List<DDQueryParameter> { new DDQueryParameter("entity", 12, " AND ", " = ") };
                try
                {
                    // As the entity menu's command sets it up before it shows it.
                    form.MandatoryParameters = criteria;
                    form.Model = "ConflictCheck";
                    form.SearchOnLoad = true;
                    Assert.Same(criteria, form.MandatoryParameters);
                    Assert.Equal("ConflictCheck", form.Model);
                }
                finally
                {
                    DDMdlCache.Instance.RemoveModel(model, 0);
                }
            }
        }

        [Fact]
        public void TheProspectChartsCountTheProspectsASearchFoundBeforeTheGridIsFilled()
        {
            var model = new DataDrivenGenericOneToManyModel("oe.prospect093") { ModelName = "Prospect", SqlName = "dd_prospect" };
            Attribute(model, "Stage", "CMS.Ui.DataDriven.Render.LookUpTypeRenderer").UiControl.Attributes["elements"] = "Lead;Won";
            var found = new[] { "Lead", "Won", "Won" }.Select(stage =>
            {
                IDataDrivenInfo prospect = model.MakeInstance(false);
                prospect["Stage"].Value = stage;
                return prospect;
            }).ToList();

            using (var prospects = new ProspectsControl())
            {
                // As a search does: the grid cleared, the charts given what it found, the grid filled after.
                prospects.RefreshGraphData(found);
                var chart = (ProspectChartControl)typeof(ProspectsControl).GetField("stageChart", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(prospects);
                var points = ((DevExpress.XtraCharts.ChartControl)chart.Controls[0]).Series[0].Points;
                Assert.Equal(new[] { "Lead 1", "Won 2" }, points.Select(p => p.Argument + " " + p.Values[0]));
            }
        }

        [Fact]
        public void TheDiarySyncTabIsAmongTheOptionsAndAChangeNamesItsItemFromTheSideItFlowsFrom()
        {
            var tabs = OptionsController.LoadAllOptionTabs().Cast<object>().Select(t => t.GetType().FullName).ToList();
            Assert.Contains("CMS.Ui.Diary.Sync.DiarySyncOptionsTab", tabs);

            var reminder = new ReminderInfo { Subject = "Call the client back" };
            // A task added toward Outlook is named by the diary's reminder; one with neither item by nothing.
            Assert.Equal("Call the client back", new TaskChange(DiarySyncDirection.TalneViaToOutlook, DiarySyncChangeType.Add) { Reminder = reminder }.GetDescription());
            Assert.Equal(string.Empty, new TaskChange(DiarySyncDirection.OutlookToTalneVia, DiarySyncChangeType.Delete).GetDescription());
        }
    }
}
