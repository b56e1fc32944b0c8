using System;
using System.Collections.Generic;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.DataDriven.Schema;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Business.Workflow.AutoStart;
using Xunit;

namespace Program.Tests
{
    // 062 and 002: the auto-start rules that decide, on a saved record, whether a workflow starts
    // and who owns it (the workflow runtime itself needs WF3 and SQL Server, neither here).
    [Collection("CMS settings")]
    public class WorkflowTests
    {
        static WorkflowTests()
        {
            CMSLogger.CreateInstance(log4net.LogManager.GetLogger(typeof(WorkflowTests)));
            // As a server started by its master: the sessions it resolves are in its session table.
            SessionTable.Instance.Table = new Dictionary<string, string>();
        }

        static int index;

        static DataDrivenAttributeModel Attribute(DataDrivenModel model, string name, string key = null, string value = null)
        {
            var attribute = new DataDrivenAttributeModel { Name = name, SqlName = name.ToLower(), Index = index++ };
            if (key != null)
                attribute.Attributes[key] = value;
            model.AddAttributeModel(attribute);
            return attribute;
        }

        // A "Matter Note" record: an amount, a status, the fee earner flagged as the instance owner
        // and a supervisor named by the role "Supervisor".
        static IDataDrivenInfo Record(object amount, string status, IUserInfo feeEarner, IUserInfo supervisor)
        {
            var model = new DataDrivenGenericOneToManyModel("oe.matternote") { ModelName = "Matter Note", SqlName = "dd_matternote" };
            Attribute(model, "Amount");
            Attribute(model, "Status");
            Attribute(model, "Fee Earner", "instanceowner", "True");
            Attribute(model, "Checked By", "role", "Supervisor");
            IDataDrivenInfo info = model.MakeInstance(false);
            info["Amount"].Value = amount;
            info["Status"].Value = status;
            info["Fee Earner"].Value = feeEarner;
            info["Checked By"].Value = supervisor;
            return info;
        }

        [Fact]
        public void ARuleFormulaIsWorkedOutOnTheRecordsValues()
        {
            IDataDrivenInfo info = Record(1500, "Open", null, null);
            bool valid;

            Assert.True(AutoStartHookFormulaHelper.CalculateFormula("AND('Amount' GREATERTHANOREQUALS 1000, 'Status' EQUALS \"open\")", info, out valid));
            Assert.True(valid);
            Assert.False(AutoStartHookFormulaHelper.CalculateFormula("'Amount' LESSTHAN 1000", info, out valid));
            Assert.True(valid);
            Assert.True(AutoStartHookFormulaHelper.CalculateFormula("'Status' NOTEQUALS \"Closed\"", info, out valid));
        }

        [Fact]
        public void AMidnightDateWhoseFormatPrintsTheTimeGoesIntoTheFormulaWithThatTimeOnce()
        {
            var model = new DataDrivenGenericOneToManyModel("oe.keydate") { ModelName = "Key Date", SqlName = "dd_keydate" };
            DataDrivenAttributeModel due = Attribute(model, "Due");
            due.UiControl = new UIControl();
            due.UiControl.Attributes["dateformat"] = "yyyy-MM-dd HH:mm:ss";
            IDataDrivenInfo info = model.MakeInstance(false);
            info["Due"].Value = new DateTime(2026, 1, 5, 0, 0, 0, DateTimeKind.Utc);
            bool valid;

            Assert.True(AutoStartHookFormulaHelper.CalculateFormula("'Due' EQUALS \"2026-01-05 00:00:00\"", info, out valid));
        }

        [Fact]
        public void AFormulaTheEngineCannotWorkOutIsInvalidSoTheRuleDoesNotStart()
        {
            bool valid;
            Assert.False(AutoStartHookFormulaHelper.CalculateFormula("NOSUCHFUNCTION('Amount')", Record(1500, "Open", null, null), out valid));
            Assert.False(valid);
        }

        [Fact]
        public void TheHookTakesTheOwnerAndTheRoleUsersFromTheRecord()
        {
            var feeEarner = new UserInfo { ID = 7, Name = "fe" };
            var supervisor = new UserInfo { ID = 9, Name = "sv" };
            // made as the entity session (119) makes its default auto-start hook, by name
            var hook = (AAutoStartHook)Activator.CreateInstance(Type.GetType("CMS.Business.Workflow.AutoStart.AutoStartHook,CMSWorkflowInfraLibrary"));
            IDataDrivenInfo info = Record(10, "Open", feeEarner, supervisor);

            Assert.Same(feeEarner, hook.GetInstanceOwner(info));
            // by the role an attribute's model names, else by the attribute's own name
            Assert.Same(supervisor, hook.GetUserAttribute("Supervisor", info));
            Assert.Same(feeEarner, hook.GetUserAttribute("Fee Earner", info));
            Assert.Null(hook.GetUserAttribute("Status", info));
            Assert.Null(hook.GetInstanceOwner(Record(10, "Open", null, supervisor)));
        }

        [Fact]
        public void TheModelsWhoseHooksStartWorkflowsAreTheOnesRulesCanBeSetFor()
        {
            if (ModelLoaderFactory.Instance.Loader == null)
                ModelLoaderFactory.Instance.Loader = new XMLSchemaManager.ServerSideModelLoader();
            var hooked = new DataDrivenCaseModel("oe.probate") { ModelName = "Probate", Category = "Private Client", Instance = "Probate" };
            hooked.HookClasses.Add(new ClassInitialiser { ClassName = "CMS.Business.Workflow.AutoStart.AutoStartCaseHook,CMSWorkflowInfraLibrary" });
            var plain = new DataDrivenGenericOneToManyModel("oe.plainnote") { ModelName = "Plain Note" };
            DDMdlCache.Instance.AddOrUpdateModel(hooked);
            DDMdlCache.Instance.AddOrUpdateModel(plain);

            var session = new AutoStartMgmtSession();
            Assert.True(session.ComponentStartupPhase2());
            Assert.Contains(hooked, session.AutoStartModels);
            Assert.DoesNotContain(plain, session.AutoStartModels);
        }

        [Fact]
        public void AnInstancesTeamNamesEachAssignedUserOnce()
        {
            var ann = new UserInfo { ID = 3, Name = "ann", FriendlyName = "Ann" };
            var bob = new UserInfo { ID = 4, Name = "bob", FriendlyName = "Bob" };
            var team = new List<WorkflowInstanceUser>
            {
                new WorkflowInstanceUser(ann, "Fee Earner", "1"), new WorkflowInstanceUser(null, "Secretary", "1"),
                new WorkflowInstanceUser(new UserInfo(), "Partner", "1"), new WorkflowInstanceUser(bob, "Partner", "2"),
                new WorkflowInstanceUser(ann, "Supervisor", "1"),
            };
            Assert.Equal("Ann, Bob", new WorkflowInstanceData().ToTeamString(team));
        }

        [Fact]
        public void ARulesActionsAreKeptInLifecycleOrder()
        {
            var actions = new List<AutoStartAction> { AutoStartAction.AfterReactivate, AutoStartAction.AfterCreate, AutoStartAction.AfterArchive };
            actions.Sort(new AutoStartActionComparer());
            Assert.Equal(new List<AutoStartAction> { AutoStartAction.AfterCreate, AutoStartAction.AfterArchive, AutoStartAction.AfterReactivate }, actions);
        }
    }
}
