using System;
using System.Collections.Generic;
using System.Linq;
using CMS.Business.DataDriven;
using CMS.Business.Plugin;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.SMS.Shared;
using CMS.SMS.Ui;
using CMS.SMS.Ui.Neon;
using CMS.Ui.GroupAction;
using CMS.Ui.SnapIn;
using Xunit;

namespace Program.Tests
{
    // The desktop parts (users, SMS, VelraFens, settlement, dashboard, risk): the desktop finds their
    // snap-ins where it looks, and the SMS send dialog's controller checks and sends what the user chose.
    [Collection("CMS settings")]
    public class DesktopPartsTests
    {
        static DesktopPartsTests()
        {
            CMSLogger.CreateInstance(log4net.LogManager.GetLogger(typeof(DesktopPartsTests)));
        }

        [Fact]
        public void TheDesktopFindsThesePartsSnapInsBesideIt()
        {
            var snapIns = SnapInManager.Instance.SnapIns.Cast<object>().Select(s => s.GetType().FullName).ToList();
            Assert.Contains("CMS.Ui.VelraFens.AddFromVelraFensSnapIn", snapIns);
            Assert.Contains("CMS.Settlement.Client.SnapIn.SettlementSheetSnapIn", snapIns);
            Assert.Contains("CMS.SMS.Ui.SendSMSSnapIn", snapIns);
            Assert.Contains("CMS.Ui.Doc.Forms.ExportDocumentBundleSnapIn", snapIns);
            Assert.Contains("CMS.Ui.Doc.Forms.ConvertToLinkedPDFSnapOn", snapIns);
            Assert.Contains("CMS.Ui.Archive.Tracker.SnapIn.DocumentLibraryPrecedentToolMenuSnapIn", snapIns);
            Assert.Contains("CMS.SMS.Ui.BulkSMSClientsGroupAction", GroupActionManager.Instance.GroupActions.Cast<object>().Select(a => a.GetType().FullName));
            Assert.IsType<CMS.Ui.DocumentLibraryFormManager>(CMS.Ui.Search.DocumentLibraryFormPluginManager.Instance.FormManager);
            var tools = new PluginManager { PluginType = typeof(IToolSnapIn), InterfacePlugin = true }.GetPlugins().Cast<object>().Select(s => s.GetType().FullName).ToList();
            Assert.Contains("CMS.User.Ui.Forms.UserMgmtToolsSnapIn", tools);
            Assert.Contains("CMS.SMS.Ui.SMSManagementToolSnapIn", tools);
            Assert.Contains("CMS.Ui.Archive.SnapIn.DocumentLibraryToolSnapIn", tools);
        }

        [Fact]
        public void TheDashboardFindsItsWidgetsAndTheRiskCentreItsPagesInOrder()
        {
            var widgets = new PluginManager { PluginType = typeof(CMS.Dashboard.Ui.IDashboardWidget), InterfacePlugin = true }.GetPlugins().Cast<object>().Select(w => w.GetType().FullName).ToList();
            Assert.Contains("CMS.Dashboard.Ui.HyperlinksDashboardWidget", widgets);
            Assert.Contains("CMS.Dashboard.Ui.MatterTypeDashboardWidget", widgets);
            Assert.Contains("CMS.Dashboard.Ui.TasksDashboardWidget", widgets);
            Assert.Contains("CMS.Dashboard.Ui.CallLogDashboardWidget", widgets);
            Assert.Contains("CMS.Dashboard.Ui.AppointmentsDashboardWidget", widgets);
            Assert.Contains("CMS.Dashboard.Ui.GeneralReportsDashboardWidget", widgets);

            // The Risk Centre's pages, in the order it shows them: by kind, then by name.
            var pages = CMS.Ui.Risk.RiskTabController.LoadAllRiskTabs();
            pages.Sort(new CMS.Ui.Risk.RiskTabComparer());
            var names = pages.Cast<CMS.Ui.Risk.IRiskTab>().Select(t => t.GetTabName()).ToList();
            Assert.True(names.IndexOf("Claims Register") >= 0 && names.IndexOf("Claims Register") < names.IndexOf("Complaints Register"));
            Assert.Contains("RiskUndertakingsRegisterTab", pages.Cast<object>().Select(t => t.GetType().Name));

            var tools = new PluginManager { PluginType = typeof(IToolSnapIn), InterfacePlugin = true }.GetPlugins().Cast<object>().Select(s => s.GetType().FullName).ToList();
            Assert.Contains("CMS.Ui.Forms.Risk.RiskMgmtToolSnapIn", tools);
        }

        [Fact]
        public void ARiskQuestionTakesTheLabelWidthItsFormLaysOut()
        {
            // A data-driven form gives every renderer the same label width.
            var question = new CMS.Ui.Forms.Risk.Render.RiskQuestionTypeRenderer();
            question.LabelWidth = 120;

            Assert.True(question.LabelWidth <= CMS.Ui.Forms.Risk.Render.RiskQuestionTypeRenderer.MAX_LABEL_WIDTH);
        }

        [Fact]
        public void OpeningARiskAuditShowsTheStoredAuditForEditing()
        {
            var model = new CMS.Business.DataDriven.DataDrivenGenericOneToManyModel("riskaudit071") { ModelName = "Risk Audit", SqlName = "dd_riskaudit071" };
            DesktopJobsTests.Cache(model);
            CMS.Business.DataDriven.IDataDrivenInfo audit = model.MakeInstance(false), shown = null;
            audit.ID = 71005;

            // The server holds the audit and the settings; the user looks at the audit and closes it.
            DesktopJobsTests.Publish("ConfigurationMgmtSession", typeof(CMS.Business.Configuration.ConfigurationRemoteMgmtSession));
            using (DesktopJobsTests.Session<CMS.Business.DataDriven.IDataDrivenEntityMgmtSession>.Serve(typeof(CMS.Business.DataDriven.EntityUtil), "session",
                CMS.Business.DataDriven.EntityUtil.Instance, (method, args) => audit))
            using (DesktopJobsTests.Answer<System.Windows.Forms.Form>(DesktopJobsTests.CloseMessageBox))
            using (DesktopJobsTests.Answer<CMS.Ui.DataDriven.Forms.DataDrivenForm>(form => { shown = form.DataDrivenInfo; form.Close(); }))
                new CMS.Ui.Forms.Risk.OpenRiskAuditMenuItem(new CMS.Business.DataDriven.DataDrivenEntityInfoDescriptor(model.ID, 71005, "Annual review")).PerformClick();

            Assert.Same(audit, shown);
        }

        [Fact]
        public void TheLastLibrariesInTheUpdateTagsListAreNotHiddenUnderItsFindTagsButtons()
        {
            using (var form = new cms.ui.doc.forms.UpdateLibraryTagsForm())
            {
                // The libraries' box lays out its list and its buttons as the shown form does.
                form.Controls.Find("libraryGroupBox", true).Single().PerformLayout();

                Assert.True(form.Controls.Find("libraryPanel", true).Single().Bottom <= form.Controls.Find("findTagsPanel", true).Single().Top);
            }
        }

        [Fact]
        public void ANewPurchaseTakesItsFirstPriceAndAdjustmentDate()
        {
            var model = new CMS.Business.DataDriven.Case.DataDrivenCaseModel("oe.purchase085") { ModelName = "Purchase085" };
            foreach (string name in new[] { "ID", "Price ex. GST", "Adjustment Date", "Adjustment Items" })
                model.AddAttributeModel(new CMS.Business.DataDriven.DataDrivenAttributeModel { Name = name, SqlName = name.ToLower().Replace(" ", "") });
            model.AddAttributeRole("ID", "ID");
            var purchase = new CMS.Settlement.Client.DataTypes.ConveyancingPurchase(null, (CMS.Business.DataDriven.Case.IDataDrivenCaseInfo)model.MakeInstance(false));

            purchase.PriceexGST = 500000m;
            purchase.AdjustmentDate = new DateTime(2024, 3, 1);

            Assert.Equal(500000m, purchase.PriceexGST);
            Assert.Equal(new DateTime(2024, 3, 1), purchase.AdjustmentDate);
        }

        // The send dialog as the controller drives it: the user's choice of recipients and text.
        private class SendView : ISendSMSView
        {
            public event Action Send;
            public List<SMSRecipient> Offered = new List<SMSRecipient>();
            public List<string> Information = new List<string>();
            public List<string> Errors = new List<string>();
            public bool Closed;
            public string Message { get; set; }
            public List<SMSRecipient> SelectedRecipients { get; set; }
            public void AddRecipients(List<SMSRecipient> recipients) { Offered.AddRange(recipients); }
            public void DisplayRemainingCredits(string message) { }
            public void DisplayInformationMessage(string message) { Information.Add(message); }
            public void DisplayErrorMessage(string errorMessage) { Errors.Add(errorMessage); }
            public void SetCursorToWait() { }
            public void SetCursorToNormal() { }
            public void CloseView() { Closed = true; }
            public void ClickSend() { Send(); }
        }

        // The gateway's side: what was sent, and its answer (here: not sent).
        private class Gateway : ISMSSender
        {
            public List<SMSRecipient> SentTo;
            public string SentText;
            public List<SMSSendingResult> SendSMS(List<SMSRecipient> recipients, string message, IUserInfo userInfo)
            {
                SentTo = recipients;
                SentText = message;
                return new List<SMSSendingResult> { new SMSSendingResult(false, "ERR") };
            }
            public double GetRemainingCredits() { return 10; }
            public string GetReceiptStatus(string internalSMSId) { return string.Empty; }
            public bool IsConfigured { get { return true; } }
        }

        [Fact]
        public void AnSmsGoesToTheChosenRecipientsWithItsTextAndAFailedSendIsReported()
        {
            var view = new SendView();
            var gateway = new Gateway();
            var recipients = new List<SMSRecipient> { new SMSRecipient("087 111 2222", null, null), new SMSRecipient("086 333 4444", null, null) };
            new NeonSendSMSController(view, null, gateway, recipients, CMSLogger.Logger, null);
            Assert.Equal(2, view.Offered.Count);

            view.SelectedRecipients = new List<SMSRecipient> { recipients[1] };
            view.Message = "Your documents are ready";
            view.ClickSend();

            Assert.Same(recipients[1], gateway.SentTo.Single());
            Assert.Equal("Your documents are ready", gateway.SentText);
            Assert.Single(view.Errors);
            Assert.True(view.Closed);
        }

        // The numbers offered for a record whose linked record links back to it, as a contact and its client do: each
        // record's mobile number once, and the search ends.
        [Fact]
        public void TwoRecordsThatLinkToEachOtherOfferEachMobileNumberOnce()
        {
            var model = new DataDrivenGenericOneToManyModel("oe.smslink") { ModelName = "SMS Link" };
            model.AddAttributeModel(new DataDrivenAttributeModel { Name = "Other", SqlName = "other" });
            var mobile = new DataDrivenAttributeModel { Name = "Mobile", SqlName = "mobile" };
            mobile.Attributes["role"] = "MobileNumber";
            model.AddAttributeModel(mobile);
            DesktopJobsTests.Cache(model);
            IDataDrivenInfo contact = model.MakeInstance(false), client = model.MakeInstance(false);
            contact.ID = 5;
            client.ID = 6;
            contact["Other"].Value = client;
            client["Other"].Value = contact;
            contact["Mobile"].Value = "087 111 2222";
            client["Mobile"].Value = "086 333 4444";

            var numbers = new SMSNumberExtracter(null).ExtractPhoneNumbers(contact).Select(r => r.Number);
            Assert.Equal(new[] { "086 333 4444", "087 111 2222" }, numbers);
        }

        [Fact]
        public void AnSmsWithNoRecipientOrNoTextIsNotSent()
        {
            var view = new SendView();
            var gateway = new Gateway();
            new NeonSendSMSController(view, null, gateway, new List<SMSRecipient> { new SMSRecipient("087 111 2222", null, null) }, CMSLogger.Logger, null);

            view.SelectedRecipients = new List<SMSRecipient>();
            view.Message = "Hello";
            view.ClickSend();
            view.SelectedRecipients = new List<SMSRecipient>(view.Offered);
            view.Message = string.Empty;
            view.ClickSend();

            Assert.Equal(new[] { "Please select a recipient", "Please enter a message" }, view.Information);
            Assert.Null(gateway.SentTo);
            Assert.False(view.Closed);
        }
    }
}
