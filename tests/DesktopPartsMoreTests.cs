using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Doc;
using CMS.Business.Doc.Impl;
using CMS.Business.Tag.Language;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Config;
using CMS.DueDiligence.Shared.DataTypes;
using CMS.DueDiligence.Ui.Forms;
using CMS.SMS.Ui;
using CMS.Ui.Doc.Forms;
using CMS.Ui.Tag;
using CMS.Ui.Timesheet;
using ComponentGo.Calendars;
using DevExpress.XtraEditors.Repository;
using Xunit;

namespace Program.Tests
{
    // The desktop parts, further: which records the SMS snap-in is offered for, which
    // documents the library's PDF and bundle snap-ins take, a CDD level set from the AML panel, a
    // question's answer popup and the timesheet's zoom resolutions.
    [Collection("CMS settings")]
    public class DesktopPartsMoreTests
    {
        static DesktopPartsMoreTests()
        {
            CMSLogger.CreateInstance(log4net.LogManager.GetLogger(typeof(DesktopPartsMoreTests)));
        }

        [Fact]
        public void SendSmsIsOfferedForAClientOnlyWhenSmsIsEnabledAndForAMatterAlways()
        {
            var snapIn = new SendSMSSnapIn();
            var client = new ClientInfoDescriptor("oe.client", 7, "Smith", -1, "SMI1", false);
            var matter = new CaseInfoDescriptor("oe.case", 9, 7, "Smith v Jones", "SMI1/1", false);
            try
            {
                CMSConfigurationSettings.AppSettings["cms.sms.enabled"] = "false";
                Assert.False(snapIn.IsSupported(client, null));
                Assert.True(snapIn.IsSupported(matter, null));
                CMSConfigurationSettings.AppSettings["cms.sms.enabled"] = "true";
                Assert.True(snapIn.IsSupported(client, null));
                Assert.False(snapIn.IsSupported("Smith", null));
            }
            finally
            {
                CMSConfigurationSettings.AppSettings["cms.sms.enabled"] = null;
            }
        }

        static IDocumentInfo Document(string name)
        {
            return new DocumentInfo(new DataDrivenDocumentDescriptor().MakeModel(KnownDataDrivenEntities.DOCUMENT), null) { Name = name };
        }

        [Fact]
        public void OfficeDocumentsConvertToALinkedPdfAndWordDocumentsExportAsABundle()
        {
            var convert = new ConvertToLinkedPDFSnapOn();
            Assert.True(convert.IsSupported(Document("Lease.docx"), null));
            Assert.True(convert.IsSupported(Document("Costs.xlsx"), null));
            Assert.False(convert.IsSupported(Document("Lease.pdf"), null));
            Assert.False(convert.IsSupported(Document("Lease.pdflinked"), null));

            var bundle = new ExportDocumentBundleSnapIn();
            Assert.True(bundle.IsSupported(Document("Brief.docx"), null));
            Assert.True(bundle.IsSupported(Document("Brief.rtf"), null));
            Assert.False(bundle.IsSupported(Document("Costs.xlsx"), null));
            // A settings file that nobody owns (no owner is recorded).
            Assert.True(bundle.IsSupported(Document("links.ini"), null));
        }

        static void Attribute(DataDrivenModel model, string name, string role)
        {
            var attribute = new DataDrivenAttributeModel { Name = name, SqlName = name.ToLower().Replace(" ", "") };
            attribute.Attributes["role"] = role;
            model.AddAttributeModel(attribute);
            model.AddAttributeRole(role, name);
        }

        [Fact]
        public void ACddLevelSetFromTheAmlPanelIsJustifiedAndReopensACompleteOutcome()
        {
            var model = (DataDrivenModel)new DataDrivenCaseAMLInfoDescriptor().MakeModel("oe.caseamlinfo");
            foreach (string role in new[] { "status", "statusver", "statusverby", "statusveron", "statusverjustification", "completedjustification",
                "completedby", "completedon", "assessmentlevel", "assessmentby", "assessmenton", "assessmentjustification",
                "assmntlevelver", "assmntlevelverby", "assmntlevelveron", "assmntlevelverjustification" })
            {
                Attribute(model, role, role);
            }
            var record = Assert.IsType<CaseAMLInfo>(model.MakeInstance(false));
            record.CompletedStatus = "Complete";
            record.CDDLevelVerified = true;
            var user = new UserInfo(4, "user4", "", "Ann Lee", "", "", TimeZoneInfo.Utc, "U", true);

            Assert.True(new EnhancedCDDLevel().UpdateMethod(record, "PEP involved", user));

            Assert.Equal("Enhanced", record.CDDLevel);
            Assert.Equal("PEP involved", record.CDDLevelJustification);
            Assert.Same(user, record.CDDLevelBy);
            Assert.False(record.CDDLevelVerified);
            Assert.Equal("Incomplete", record.CompletedStatus);
            Assert.Equal("Verification invalidated by Ann Lee", record.CompletedStatusJustification);
            Assert.False(new StandardCDDLevel().UpdateMethod(null, "x", user));
        }

        [Fact]
        public void AQuestionsAnswerWithNoValuesToOfferIsStillTypedInItsPopup()
        {
            using (var control = new TagValueControl())
            {
                var answer = new TagDataSource(new PrimitiveTag("Answer", SpecialTagConstants.OPENING, SpecialTagConstants.CLOSING));
                foreach (List<string> options in new[] { null, new List<string>() })
                {
                    var editor = (RepositoryItemPopupContainerEdit)typeof(TagValueControl).GetMethod("CreateRedirectedRepositoryItem", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(control, new object[] { answer, options });
                    var box = (TextBox)typeof(TagValueControl).GetField("choicewhenvalueTextbox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(control);
                    Assert.True(editor.PopupControl.Contains(box));
                }
            }
        }

        [Fact]
        public void TheTimesheetZoomOffersTheResolutionsOfTheConfiguredBase()
        {
            CMSConfigurationSettings.AppSettings["cms.timesheet.resolution"] = "10";
            try
            {
                // Read in a method of its own, so that the settings are in place before the class is first used.
                Func<TimesheetResolutionUtil> util = () => TimesheetResolutionUtil.Instance;
                Assert.Equal(new[] { HoursResolutions.OneMinute, HoursResolutions.FiveMinutes, HoursResolutions.TenMinutes, HoursResolutions.TwentyMinutes,
                    HoursResolutions.ThirtyMinutes, HoursResolutions.OneHour, HoursResolutions.TwoHours, HoursResolutions.ThreeHours }, util().ToHoursResolutions);
            }
            finally
            {
                CMSConfigurationSettings.AppSettings["cms.timesheet.resolution"] = null;
            }
        }
    }
}
