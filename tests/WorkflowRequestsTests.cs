/*
 * Exercises the workflow requests that can run without a workflow runtime. Each request's payload
 * is serialized through its own DataFactory and read back by a fresh, parameterless request.
 * ActivityRequestInvokeManager.Instance resolves the invoker that a request's type string names
 * and runs it. The payment test wires a fake action catalog and a fake id map into the workflow
 * module's services before invoking, and the mail queue test hands a fake session to the queue
 * processor. The class joins the "CMS settings" collection, so xUnit never runs it alongside other
 * classes in that collection, which matters because the logger, the module's services and the
 * invoke manager are static.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq;
using System.Threading;
using CMS.Business.Workflow.Requests;
using CMS.Ui.Workflow.Activities;
using CMS.Ui.Workflow.Requests;
using Xunit;

namespace Program.Tests
{
    // 064, 116, 118: what of the workflow parts runs here (Mono has no Windows Workflow runtime, so the
    // activities and their validators do not load): a request's payload as the client reloads it, and
    // the client's invoker found from the type string its request names.
    [Collection("CMS settings")]
    public class WorkflowRequestsTests
    {
        /// <summary>
        /// A static constructor runs once, before the first test touches the class, so the logger
        /// is in place for every test whatever order they run in.
        /// </summary>
        static WorkflowRequestsTests()
        {
            // The program's start creates the client's logger before any request is invoked.
            CMS.Business.Util.CMSLogger.CreateInstance(log4net.LogManager.GetLogger(typeof(WorkflowRequestsTests)));
        }

        [Fact]
        public void APermissionsRequestsPayloadComesBackFromItsStoredTextAsTheReloadedRequestReadsIt()
        {
            // A fresh Guid each run, so the reload must return this exact value rather than a
            // default.
            var entity = new SecurityEntityWorkflowAggregate { Name = "Conveyancing team", SecurityGuid = Guid.NewGuid() };
            // The positional arguments ahead of the entity form the request's common header; only
            // the entity, the Remove action and the details make up the payload checked below.
            var issued = new UpdatePermissionsActivityRequest(3, "Grant access", Guid.NewGuid(), null, false, -1, null,
                entity, TypeOfAction.Remove, new ActivityDetails { ActivityName = "Revoke team" });

            // The request's own factory turns its Data into the stored text, and the factory of
            // any other instance must reverse it.
            string stored = issued.DataFactory.Serialize(issued.Data);
            // Built with no arguments, as a request is before its stored payload is read, so
            // everything asserted comes from the stored text alone.
            var reloaded = new UpdatePermissionsActivityRequest();
            var data = (PermissionsRequestData)reloaded.DataFactory.Deserialize(stored);

            Assert.Equal("Conveyancing team", data.SecurityEntity.Name);
            Assert.Equal(entity.SecurityGuid, data.SecurityEntity.SecurityGuid);
            Assert.Equal(TypeOfAction.Remove, data.AddOrRemove);
            Assert.Equal("Revoke team", data.Details.ActivityName);
            // The invoker type string depends on the request type, not on its payload, so an empty
            // reloaded request already carries it.
            Assert.Equal("CMS.Business.Workflow.Requests.UpdatePermissionsRequestInvoker, IxmeVex.Workflow.UiLibrary", reloaded.ActivityRequestInvokerClassname);
            // What is no permissions payload is stored as nothing; text that is no payload reads as an empty one.
            Assert.Equal(string.Empty, issued.DataFactory.Serialize("not a payload"));
            // Unparseable text does not throw; it yields a payload object whose entity stays null.
            Assert.Null(((PermissionsRequestData)reloaded.DataFactory.Deserialize("{not json")).SecurityEntity);
        }

        [Fact]
        public void TheStartProgramRequestRunsItsProgramThroughTheInvokerItsTypeStringNames()
        {
            // A unique temp path per run, so a file left by an earlier run cannot make the test
            // pass.
            string marker = Path.Combine(Path.GetTempPath(), "wf-start-" + Guid.NewGuid().ToString("N"));
            // The shell's -c command writes into the marker file, so the file's existence proves
            // the program really ran.
            IActivityRequestInfo request = new StartProgramActivityRequestInfo(5, "Start", Guid.NewGuid(), null, false, -1, null,
                "/bin/sh", "-c \"echo started > " + marker + "\"", false);

            // Invoke takes the request by ref; true here means the invoker named by the request
            // was resolved and accepted it.
            Assert.True(ActivityRequestInvokeManager.Instance.Invoke(ref request));
            // The started program may finish after Invoke returns, so the test polls up to 100
            // times at 50 ms intervals, about five seconds, before asserting.
            for (int i = 0; i < 100 && !File.Exists(marker); i++)
                Thread.Sleep(50);
            Assert.True(File.Exists(marker));
            // Removes the marker so temp files do not pile up between runs.
            File.Delete(marker);

            // A request whose invoker stands nowhere (another version's lodgement step) is refused.
            IActivityRequestInfo lodgement = new NewLodgementActivityRequestInfo();
            Assert.False(ActivityRequestInvokeManager.Instance.Invoke(ref lodgement));
        }

        // Mono has no Windows Workflow: the activity types of the same assemblies do not load.
        static IEnumerable<Type> Loadable(System.Reflection.Assembly assembly)
        {
            // GetTypes throws when any type fails to load; the exception's Types array holds the
            // types that did load, with null in place of each failure, so the nulls are filtered
            // out.
            try { return assembly.GetTypes(); }
            catch (System.Reflection.ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
        }

        [Fact]
        public void EveryRequestForTheDesktopsTasksNamesAnInvokerThatTheDesktopLoads()
        {
            // Collects every request whose invoker cannot be resolved, so a single run reports all
            // of them at once.
            var unresolved = new List<string>();
            int desktopRequests = 0;
            // Scans both request assemblies for concrete types whose names end in RequestInfo,
            // since abstract ones cannot be constructed.
            foreach (Type requestType in Loadable(typeof(CreateCallLogActivityRequestInfo).Assembly)
                .Concat(Loadable(typeof(PaymentRequestActivityRequestInfo).Assembly))
                .Where(t => t.Name.EndsWith("RequestInfo") && !t.IsAbstract))
            {
                string invoker;
                // Each request is built with its parameterless constructor only to read its
                // invoker string. A type whose constructor throws, that has no such constructor,
                // that cannot load or that is not an IActivityRequestInfo is skipped rather than
                // counted.
                try { invoker = ((IActivityRequestInfo)Activator.CreateInstance(requestType)).ActivityRequestInvokerClassname; }
                catch (Exception e) when (e is System.Reflection.TargetInvocationException || e is TypeLoadException || e is MissingMethodException || e is InvalidCastException) { continue; }
                // Only invokers whose assembly-qualified name ends with ", IxvoTor" are checked;
                // null names and invokers in other assemblies are left out.
                if (invoker == null || !invoker.EndsWith(", IxvoTor"))
                    continue;
                desktopRequests++;
                // Type.GetType returns null for a name it cannot resolve; mapping that to object
                // makes the assignability check fail, so an unresolvable name and a type that is
                // not an IActivityRequestInvoker are both recorded.
                if (!typeof(IActivityRequestInvoker).IsAssignableFrom(Type.GetType(invoker) ?? typeof(object)))
                    unresolved.Add(requestType.Name + " -> " + invoker);
            }
            Assert.Empty(unresolved);
            // The requests of the desktop's own tasks (call log, e-mail, report, data-driven update among them).
            Assert.True(desktopRequests >= 29, desktopRequests + " requests");
        }

        [Fact]
        public void AHotDocsRequestsTemplateAndFolderComeBackFromItsStoredText()
        {
            var issued = new CMS.Business.Workflow.Requests.HotDocs.CreateHotDocsPrecedentActivityRequestInfo(9, "Lease", Guid.NewGuid(), null, false, -1, null,
                @"Leases\Retail.hdpkg", "Correspondence");

            // The same round trip as the permissions payload: serialize on the issued request,
            // then read back on a parameterless one.
            string stored = issued.DataFactory.Serialize(issued.Data);
            var reloaded = new CMS.Business.Workflow.Requests.HotDocs.CreateHotDocsPrecedentActivityRequestInfo();
            var data = (HotDocsPrecedentActivityRequestData)reloaded.DataFactory.Deserialize(stored);

            // The stored form is plain text, not JSON: the template, then one separator character,
            // then the folder.
            Assert.Equal("Leases\\Retail.hdpkg\u00bfCorrespondence", stored);
            Assert.Equal(@"Leases\Retail.hdpkg", data.Template);
            Assert.Equal("Correspondence", data.Folder);
            Assert.Equal("CMS.Business.Workflow.Requests.HotDocs.CreateHotDocsPrecedentActivityRequestInvoker, HotDocsUiLibrary", reloaded.ActivityRequestInvokerClassname);
        }
            [Fact]
        public void APaymentRequestOpensTheAccountingPromptWithItsDataAndTheMattersAccountingId()
        {
            // The module is created on a new root work item before the services of its static
            // WorkItem are filled below.
            var root = new Microsoft.Practices.CompositeUI.WorkItem();
            new CMS.Business.Workflow.Module(root);
            var catalog = new LANBEREX.SmartClient.Infrastructure.Library.Services.ActionCatalogService();
            SelbeRa.SmartClient.Accounting.Interface.Data.PaymentRequestPromptTarget shown = null;
            // Stands in for the accounting prompt: the handler registered under this action name
            // only records the target it receives, so the assertions read what the invoker sent.
            catalog.RegisterActionImplementation("O:Accounting.CreatePaymentRequestPrompt",
                (caller, target) => shown = (SelbeRa.SmartClient.Accounting.Interface.Data.PaymentRequestPromptTarget)target);
            // Registering the fake catalog and id map here makes the invocation reach them instead
            // of real services, which the captured target then confirms.
            CMS.Business.Workflow.Module.WorkItem.Services.Add<LANBEREX.SmartClient.Infrastructure.Interface.Services.IActionCatalogService>(catalog);
            CMS.Business.Workflow.Module.WorkItem.Services.Add<IxmeVex.Jalravel.Interface.Services.IIntegrationService>(new AccountingIds());

            // The values that matter below are the amount 110, the payment type id 3, the payee
            // and the storage id "42#3" in the first list.
            var issued = new PaymentRequestActivityRequestInfo(7, "Search fee", Guid.NewGuid(), null, false, -1, null, true, "GST",
                new PaymentRequestTypeAggregate { PaymentRequestTypeID = 3, PaymentRequestTypeName = "Disbursement" }, "1 Main St", 110m,
                new DateTime(2026, 3, 1), false, "Title search", "Land Registry", "", new PaymentMethodAggregate { PaymentMethodID = 2 },
                new List<string> { "42#3" }, new List<string> { "Invoice.pdf" }, new ApproverAggregate());
            // The invoked request holds only a payload that has been through Serialize and
            // Deserialize, plus a source record with id 42, so the prompt sees what a reloaded
            // request would.
            IActivityRequestInfo reloaded = new PaymentRequestActivityRequestInfo
            {
                Data = issued.DataFactory.Deserialize(issued.DataFactory.Serialize(issued.Data)),
                SourceObject = new CMS.Business.DataDriven.DummyInfoDescriptor("oe.case", 42, "Smith purchase")
            };

            Assert.True(ActivityRequestInvokeManager.Instance.Invoke(ref reloaded));
            // The matter id is not part of the payload; it comes from the source record's id 42
            // passed through AccountingIds, giving 42 × 100 = 4200.
            Assert.Equal(4200L, shown.MatterID);
            Assert.Equal(110m, shown.Amount);
            Assert.Equal("Land Registry", shown.PaymentTo);
            // The requisition type carries the payment type id 3 that was given to the request.
            Assert.Equal((short)3, shown.RequisitionType.InternalValue);
            Assert.Equal(LANBEREX.Accounting.Interface.Constants.ChequeType.StandardCheque, shown.PaymentChequeType);
            Assert.Equal((LANBEREX.Accounting.Interface.Constants.ChequeRequisitionApprover)3, shown.ApproverType);
            Assert.Equal(new[] { "42#3" }, shown.CollectionStorageIds);
        }

        /// <summary>The accounting server's id map as a test gives it: a CMS id times 100.</summary>
        private class AccountingIds : IxmeVex.Jalravel.Interface.Services.IIntegrationService
        {
            /// <summary>
            /// Multiplying by 100L makes the product a long, so an id near int.MaxValue maps
            /// without overflow; the other members return null or do nothing.
            /// </summary>
            public long? GetEvlaLinID(string entityType, int jalravelId) { return jalravelId * 100L; }
            public Dictionary<int, long> GetEvlaLinIDs(string entityType, List<int> jalravelId) { return null; }
            public int? GetJalravelID(string entityType, long evlaLinId) { return null; }
            public void RunFullSync(string fullTypeName) { }
            public void VerifySchema() { }
            public object SaveWorkItemEntryWithResult(CMS.Business.Plugin.TimesheetEntryAggregate target) { return null; }
        }
            // 016: while Outlook cannot be started (none here) the auto-filing queue the server keeps for the user stays whole.
        [Fact]
        public void TheUsersEmailQueueStaysQueuedWhileOutlookCannotStart()
        {
            // One queued item for the processor to find; since the mail client cannot start, the
            // processor must neither file nor delete it.
            var session = new EmailQueue();
            session.Queue.Add(Tuple.Create("Contract signed", "M1001", new DateTime(2026, 12, 1, 9, 30, 0), 11));

            // Processes the queue for user 5 through the fake session.
            CMS.Ui.Outlook.EmailQueueProcessor.Instance.Process(session, 5);

            // The processor did ask for user 5's queue, so the empty Deleted list shows it held
            // the item back rather than never looking.
            Assert.Equal(5, session.AskedFor);
            Assert.Empty(session.Deleted);
        }

        /// <summary>The server's add-in session as a test gives it: the user's email queue alone.</summary>
        private class EmailQueue : CMS.Business.OfficeAddIn.IOutlookAddInMgmtSession
        {
            /// <summary>
            /// GetUserQueue returns this list itself, so the processor sees exactly the items the
            /// test added.
            /// </summary>
            public List<Tuple<string, string, DateTime, int>> Queue = new List<Tuple<string, string, DateTime, int>>();
            public List<int> Deleted = new List<int>();
            public int AskedFor;
            /// <summary>
            /// Records the user id asked for, so the test can check which queue the processor read.
            /// </summary>
            public List<Tuple<string, string, DateTime, int>> GetUserQueue(int userId) { AskedFor = userId; return Queue; }
            public void DeleteFromEmailQueue(int queueId, int userId) { Deleted.Add(queueId); }
            /// <summary>
            /// Members that queue processing is not expected to reach throw, so an unexpected call
            /// fails the test instead of passing silently.
            /// </summary>
            public void AddToEmailQueue(string subject, DateTime sentDate, string reference) { throw new NotSupportedException(); }
            public bool RegisterConversation(Guid conversationId, int documentId) { throw new NotSupportedException(); }
            public bool IsRegisteredConversation(Guid conversationId) { throw new NotSupportedException(); }
            public bool IsActiveConversation(Guid conversationId) { throw new NotSupportedException(); }
            public bool ActivateConversation(Guid conversationId, long sequenceId, int documentId) { throw new NotSupportedException(); }
            public int GetConversationDocumentId(Guid conversationId) { throw new NotSupportedException(); }
            public bool RegisterConversationProperties(Guid conversationId, Dictionary<string, string> properties) { throw new NotSupportedException(); }
            public Dictionary<string, string> GetConversationProperties(Guid conversationId) { throw new NotSupportedException(); }
            public bool IsAlreadyFiled(Guid conversationId, long sequenceId, bool autoRegister, string contentHash, string messageId) { throw new NotSupportedException(); }
            public Guid IsAlreadyFiled(long sequenceId) { throw new NotSupportedException(); }
            public List<CMS.Business.Doc.IDocumentInfo> IsAlreadyFiled(List<string> monikors, CMS.Business.DataDriven.ICaseInfoDescriptor caseDesc) { throw new NotSupportedException(); }
            public void SaveFiling(int infoId, int documentId, string monikor) { throw new NotSupportedException(); }
            public bool IsConversationFiled(Guid conversationId) { throw new NotSupportedException(); }
        }
    }
}
