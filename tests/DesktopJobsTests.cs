using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
using CMS.Business.Archive;
using CMS.Business.Case;
using CMS.Business.Configuration;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.Doc.Folder;
using CMS.Business.Doc.Folder.Impl;
using CMS.Security;
using CMS.Business.DataDriven.Schema;
using CMS.Business.User;
using CMS.Business.Search;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui;
using CMS.Ui.Archive.Beta.MenuCommands;
using CMS.Ui.Calendar;
using CMS.Ui.Case;
using CMS.Ui.Case.Digest;
using CMS.Ui.Client;
using CMS.Ui.Client.TreeView.TreeNodes;
using CMS.Ui.DataDriven.Render;
using CMS.Ui.Doc.Folder;
using CMS.Ui.Desktop;
using CMS.Diary.Calendar.Shared;
using CMS.Diary.Calendar.Ui;
using DevExpress.XtraScheduler;
using CMS.Ui.Dictation;
using CMS.Ui.Dictation.ListView;
using CMS.Ui.Dictation.Util;
using CMS.Ui.Scanning.Wizard;
using CMS.Ui.Util;
using Xunit;

namespace Program.Tests
{
    // 093's and 087's desktop jobs as the desktop runs them: the offline client viewer, a scan split
    // at its barcode pages, a dictation's rename, an appointment's recurrence, the case trees, the
    // digest and the search. Their dialogs are answered as a user would.
    [Collection("CMS settings")]
    public class DesktopJobsTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "desktopjobs-" + Guid.NewGuid().ToString("N"));

        static DesktopJobsTests()
        {
            CMSLogger.CreateInstance(log4net.LogManager.GetLogger(typeof(DesktopJobsTests)));
            SessionTable.Instance.Table = new Dictionary<string, string>();
        }

        public DesktopJobsTests()
        {
            Directory.CreateDirectory(dir);
            Authentication.Instance.LoggedOnUser = new UserInfo(6, "user6", "", "Cara Doyle", "", "", TimeZoneInfo.Utc, "U", true);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        // Answers each dialog of type T that the code opens on this thread, as a user would.
        internal static IDisposable Answer<T>(Action<T> answer) where T : Form
        {
            var answered = new HashSet<Form>();
            var timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                foreach (T form in Application.OpenForms.OfType<T>().Where(f => f.Visible && answered.Add(f)).ToList())
                    answer(form);
            };
            timer.Start();
            return timer;
        }

        // Under Mono an expand that scrolls the shown tree waits on an X event that the other
        // windows' thread may take; within an update the tree is redrawn instead.
        static void Expand(TreeNode node)
        {
            node.TreeView.BeginUpdate();
            node.Expand();
            node.TreeView.EndUpdate();
        }

        // A message box the code shows on a failure is closed, so that the test fails rather than waits.
        internal static void CloseMessageBox(Form form)
        {
            if (form.GetType().Name == "MessageBoxForm")
                form.Close();
        }

        static void Click(Form form, string button)
        {
            ((Button)form.GetType().GetField(button, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form)).PerformClick();
        }

        // A server session that answers each call through the given function.
        internal class Session<T> : RealProxy
        {
            readonly Func<string, object[], object> answer;

            internal Session(Func<string, object[], object> answer) : base(typeof(T))
            {
                this.answer = answer;
            }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                return new ReturnMessage(answer(call.MethodName, call.InArgs), null, 0, call.LogicalCallContext, call);
            }

            // Makes it the business adapter's session in the given field until disposed.
            public static IDisposable Serve(string field, Func<string, object[], object> answer)
            {
                return Serve(typeof(BusinessAdapter), field, BusinessAdapter.Instance, answer);
            }

            // Makes it the session that the owner's field holds (a static one with no target).
            public static IDisposable Serve(Type owner, string field, object target, Func<string, object[], object> answer)
            {
                FieldInfo holder = owner.GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic);
                object previous = holder.GetValue(target);
                holder.SetValue(target, new Session<T>(answer).GetTransparentProxy());
                return new Restore(() => holder.SetValue(target, previous));
            }
        }

        internal class Restore : IDisposable
        {
            readonly Action undo;
            public Restore(Action undo) { this.undo = undo; }
            public void Dispose() { undo(); }
        }

        static int port;
        static readonly HashSet<string> published = new HashSet<string>();

        // Publishes the server's session of the given type on this machine, where the session table
        // sends the desktop for it.
        internal static void Publish(string name, Type session)
        {
            if (port == 0)
            {
                var listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                port = ((IPEndPoint)listener.LocalEndpoint).Port;
                listener.Stop();
                ChannelServices.RegisterChannel(new TcpChannel(new Hashtable { { "name", "jobs093" }, { "port", port } }, null, null), false);
            }
            if (published.Add(name))
                SessionResolver.RegisterAndPublish(session, "jobs093." + name, WellKnownObjectMode.Singleton);
            var field = typeof(SessionTable).GetField("_sessionTable", BindingFlags.Instance | BindingFlags.NonPublic);
            var table = (Dictionary<string, string>)field.GetValue(SessionTable.Instance) ?? new Dictionary<string, string>();
            table[name] = "tcp://localhost:" + port + "/jobs093." + name;
            SessionTable.Instance.Table = table;
        }

        // Models as the desktop's model cache holds them once signed on.
        internal static void Cache(params IDataDrivenModel[] models)
        {
            IModelLoader loader = ModelLoaderFactory.Instance.Loader;
            ModelLoaderFactory.Instance.Loader = new XMLSchemaManager.ServerSideModelLoader();
            foreach (IDataDrivenModel model in models)
                DDMdlCache.Instance.AddOrUpdateModel(model);
            ModelLoaderFactory.Instance.Loader = loader;
        }

        [Fact]
        public void TheOfflineClientViewerListsTheClientsTakenOfflineWithTheirMattersAndDetails()
        {
            string root = Path.Combine(dir, "offline") + Path.DirectorySeparatorChar;
            CMSConfigurationSettings.AppSettings[UiConstants.OFFLINE_WORKAREA_ROOT_KEY] = root;
            Directory.CreateDirectory(root);
            File.WriteAllText(Path.Combine(root, "(41)Smith Holdings.xml"),
                "<Client><attributes>" +
                "<attribute offlinekey=\"id\" role=\"ID\"><name>ID</name><value>41</value></attribute>" +
                "<attribute offlinekey=\"name\" role=\"name\"><name>Name</name><value>Smith Holdings</value></attribute>" +
                "<attribute offlinekey=\"reference\" role=\"reference\"><name>Reference</name><value>SMI01</value></attribute>" +
                "</attributes>" +
                "<Case CaseName=\"Smith v Jones\" CaseID=\"7\" CaseDate=\"" + new DateTime(2024, 3, 4).ToString(DateTimeUtil.DATE_FORMAT) +
                "\" CaseReference=\"M-7\" CaseCategory=\"Litigation\" CaseInstance=\"Civil\" CaseUndertaking=\"NA\"></Case></Client>");

            using (Answer<Form>(CloseMessageBox))
            using (var form = new Form())
            {
                var viewer = new OfflineClientCaseViewer { Dock = DockStyle.Fill };
                form.Controls.Add(viewer);
                form.Show();
                var tree = viewer.Controls.OfType<TreeView>().Single();
                TreeNode clients = tree.Nodes.Cast<TreeNode>().Single();
                Expand(clients);
                TreeNode client = clients.Nodes.Cast<TreeNode>().Single();
                Assert.Equal("Smith Holdings", client.Text);
                Expand(client);
                TreeNode category = client.Nodes.Cast<TreeNode>().Single();
                Assert.Equal("Litigation", category.Text);
                Assert.Equal("Smith v Jones", category.Nodes[0].Text);

                tree.SelectedNode = client;
                var details = viewer.Controls.OfType<ListView>().Single();
                Assert.Equal(new[] { "Name:Smith Holdings", "Reference:SMI01" },
                    details.Items.Cast<ListViewItem>().Take(2).Select(i => i.Text + ":" + i.SubItems[1].Text));
            }
        }

        [Fact]
        public void TheOfflineClientsAreListedOnceTheWorkAreaIsMadeAfterAFailedFirstExpand()
        {
            string root = Path.Combine(dir, "offline-later") + Path.DirectorySeparatorChar;
            CMSConfigurationSettings.AppSettings[UiConstants.OFFLINE_WORKAREA_ROOT_KEY] = root;

            using (Answer<Form>(CloseMessageBox))
            using (var form = new Form())
            {
                var viewer = new OfflineClientCaseViewer { Dock = DockStyle.Fill };
                form.Controls.Add(viewer);
                form.Show();
                var tree = viewer.Controls.OfType<TreeView>().Single();
                TreeNode clients = tree.Nodes.Cast<TreeNode>().Single();
                // No client has been taken offline yet, so the work area does not exist.
                tree.BeginUpdate();
                Assert.ThrowsAny<IOException>(() => clients.Expand());
                tree.EndUpdate();

                Directory.CreateDirectory(root);
                File.WriteAllText(Path.Combine(root, "(42)Brown Estates.xml"),
                    "<Client><attributes>" +
                    "<attribute offlinekey=\"id\" role=\"ID\"><name>ID</name><value>42</value></attribute>" +
                    "<attribute offlinekey=\"name\" role=\"name\"><name>Name</name><value>Brown Estates</value></attribute>" +
                    "</attributes></Client>");
                Expand(clients);
                Assert.Equal("Brown Estates", clients.Nodes.Cast<TreeNode>().Single().Text);
            }
        }

        [Fact]
        public void AScanIsSplitAtEachBarcodePageIntoDocumentsNamedByTheirBarcode()
        {
            Func<string, string> text = name =>
            {
                string file = Path.Combine(dir, name + ".png");
                using (var page = new Bitmap(300, 150))
                {
                    using (Graphics g = Graphics.FromImage(page))
                    {
                        g.Clear(Color.White);
                        g.FillRectangle(Brushes.Black, 100, 60, 80, 4);
                    }
                    page.Save(file, ImageFormat.Png);
                }
                return file;
            };
            string contract = BarcodeFactory.Instance.NewBarcode("Contract"), letter = text("letter");
            string invoice = BarcodeFactory.Instance.NewBarcode("Invoice"), schedule = text("schedule");
            var data = new AsyncSplitData { progressWnd = new ProgressWindow(), splitPages = new ArrayList { contract, letter, invoice, schedule } };
            var names = new List<string>();
            // The names the server lists for split documents, as the dialog loads them.
            var lists = (Dictionary<string, string>)typeof(ComboBoxDataSourceUtil).GetField("datasources", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ComboBoxDataSourceUtil.Instance);
            lists["scan.split.names"] = "Contract;Invoice";

            using (var form = new SplitScanForm())
            using (Answer<SplitDocumentNameSelectorDialog>(dialog => { names.Add(dialog.DocumentName); Click(dialog, "okBtn"); }))
            using (Answer<Form>(CloseMessageBox))
            {
                typeof(SplitScanForm).GetMethod("AsyncDoBarcodeSplitting", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { data });
            }

            Assert.Equal(new[] { "Contract", "Invoice" }, names);
            var documents = data.splitItems.Cast<SplitDocumentListViewItem>().Select(i => i.SplitDocument).ToList();
            Assert.Equal(new[] { "Contract", "Invoice" }, documents.Select(d => d.documentName));
            // The barcode page starts its document and is not kept in it.
            Assert.Equal(new[] { letter }, documents[0].pages.Cast<string>());
            Assert.Equal(new[] { schedule }, documents[1].pages.Cast<string>());
        }

        [Fact]
        public void ARenamedDictationIsImportedUnderTheNameTheUserGave()
        {
            string file = Path.Combine(dir, "memo1.wav");
            File.WriteAllBytes(file, new byte[16]);
            CMSConfigurationSettings.AppSettings["cms.dictation.autoname"] = string.Empty;
            var item = new DictationListItem(file);
            Assert.Equal("memo1", item.DictationName);
            // The document model, as the desktop's model cache holds it once signed on.
            if (DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.DOCUMENT) == null)
                Cache(new DataDrivenDocumentDescriptor().MakeModel(KnownDataDrivenEntities.DOCUMENT));

            using (Answer<RenameDictationForm>(form => { form.DictationName = "  Smith lease  "; Click(form, "okButton"); }))
            {
                new RenameDictationMenuItem(item, "Rename Dictation").PerformClick();
            }

            Assert.Equal("Smith lease", item.DictationName);
        }

        [Fact]
        public void DictationsRecordedOnAnEarlierDayAreNamedByThatDayWithACountThatGoesOn()
        {
            string counter = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FileInfo.dat");
            File.Delete(counter);
            DateTime recorded = DateTime.Now.Date.AddDays(-3).AddHours(9);
            string first = Path.Combine(dir, "memo1.wav");
            string second = Path.Combine(dir, "memo2.wav");
            foreach (string file in new[] { first, second })
            {
                File.WriteAllBytes(file, new byte[16]);
                // Under Mono a file's creation time is the earlier of its change and write times.
                File.SetCreationTime(file, recorded);
                File.SetLastWriteTime(file, recorded);
            }
            try
            {
                CMSConfigurationSettings.AppSettings["cms.dictation.autoname"] = "true";
                string day = recorded.ToString("dd-MM-yyyy");
                Assert.Equal(day + ", 1", new DictationListItem(first).DictationName);
                Assert.Equal(day + ", 2", new DictationListItem(second).DictationName);
            }
            finally
            {
                CMSConfigurationSettings.AppSettings["cms.dictation.autoname"] = string.Empty;
                File.Delete(counter);
            }
        }

        [Fact]
        public void TheAllMattersTreeListsTheCasesTheUserMaySeeUnderTheirCategories()
        {
            Cache(new DataDrivenCaseModel("oe.conveyance093") { ModelName = "Conveyance", Category = "Property093", Instance = "Conveyance" },
                new DataDrivenCaseModel("oe.lease093") { ModelName = "Lease", Category = "Property093", Instance = "Lease" },
                new DataDrivenCaseModel("oe.claim093") { ModelName = "Claim", Category = "Litigation093", Instance = "Claim" });
            var cases = new List<ICaseInfoDescriptor>
            {
                new CaseInfoDescriptor("oe.conveyance093", 93001, 41, "12 High St", "P-1", false),
                new CaseInfoDescriptor("oe.claim093", 93002, 41, "Smith v Jones", "L-1", false),
                new CaseInfoDescriptor("oe.lease093", 93003, 42, "Unit 4 lease", "P-2", false),
                new CaseInfoDescriptor("oe.claim093", 93004, 43, "Sealed claim", "L-2", false),
            };

            using (Session<IParentCaseMgmtSession>.Serve("caseMgmtSession", (method, args) => cases))
            using (Session<IRelationshipMgmtSession>.Serve("relationshipMgmtSession", (method, args) => 0))
            using (Session<IACLSecurityMgmtSession>.Serve("securityMgmtSession", (method, args) => ((IDDInfoDescriptor)args[1]).ID != 93004))
            using (var form = new Form())
            {
                form.Controls.Add(new AllCaseViewer { Dock = DockStyle.Fill });
                form.Show();
                TreeView tree = All<TreeView>(form).Single();
                TreeNode root = tree.Nodes[0];
                Expand(root);

                Assert.Equal(new[] { "Litigation093: Smith v Jones", "Property093: 12 High St, Unit 4 lease" },
                    root.Nodes.Cast<TreeNode>().Select(c => c.Text + ": " + string.Join(", ", c.Nodes.Cast<TreeNode>().Select(n => n.Text))));
            }
        }

        [Fact]
        public void DeletingTheLastMatterOfTheAllMattersTreeKeepsItsRoot()
        {
            Cache(new DataDrivenCaseModel("oe.claim093") { ModelName = "Claim", Category = "Litigation093", Instance = "Claim" });
            var matter = new CaseInfoDescriptor("oe.claim093", 93002, 41, "Smith v Jones", "L-1", false);

            using (Session<IParentCaseMgmtSession>.Serve("caseMgmtSession", (method, args) => new List<ICaseInfoDescriptor> { matter }))
            using (Session<IRelationshipMgmtSession>.Serve("relationshipMgmtSession", (method, args) => 0))
            using (Session<IACLSecurityMgmtSession>.Serve("securityMgmtSession", (method, args) => true))
            using (var form = new Form())
            {
                form.Controls.Add(new AllCaseViewer { Dock = DockStyle.Fill });
                form.Show();
                var tree = (CMS.Ui.Case.TreeView.CaseTreeView)All<TreeView>(form).Single();
                TreeNode root = tree.Nodes[0];
                Expand(root);

                // As the tree's event sink does when the server tells of the matter's deletion.
                tree.RemoveCaseInstanceTreeNode(matter);

                Assert.Same(root, tree.Nodes.Cast<TreeNode>().Single());
                Assert.Empty(root.Nodes);
            }
        }

        [Fact]
        public void AnAppointmentsRecurrenceIsShownInWords()
        {
            var start = new DateTime(2024, 3, 4, 9, 0, 0, DateTimeKind.Utc);
            var fortnightly = new DiaryRecurrence
            {
                RecurrenceType = (int)RecurrenceType.Weekly, Periodicity = 2, Month = 3, WeekDays = (int)(WeekDays.Monday | WeekDays.Wednesday),
                Range = (int)RecurrenceRange.EndByDate, RecurrenceStart = start, RecurrenceEnd = start.AddMonths(2)
            };

            // As the appointment editor's "repeats" line shows it (its month the start's, as the
            // recurrence dialog sets it; the editor itself needs the server's users).
            Assert.Equal("Repeats: Weekly every 2 week(s) on Monday, Wednesday. Effective from " + start.ToLocalTime().ToShortDateString() +
                " until " + start.AddMonths(2).ToLocalTime().ToShortDateString(), new AppointmentUiController().GetRecurrenceDescription(fortnightly));
        }

        [Fact]
        public void ACalendarTheUserChoosesNotToDeleteStaysInTheList()
        {
            var calendar = new DiaryCalendar(93006, "Court dates", 6, 6, DateTime.UtcNow, DateTime.UtcNow, false, false, 0, -1);

            // No user has it as default and it has no appointments; the user answers No.
            using (StandInServer.Serve("DiaryCalendarMgmtSession", call => call.MethodName == "GetDefaultUserForCalendar" ? -1 : 0))
            using (Answer<Form>(box => box.Controls.OfType<Button>().Where(b => b.Text.Replace("&", string.Empty) == "No").ToList().ForEach(b => b.PerformClick())))
            using (var form = new Form())
            {
                var list = new CalendarListControl { Dock = DockStyle.Fill };
                form.Controls.Add(list);
                form.Show();
                list.Calendars = new List<IDiaryUserCalendar> { calendar.ToUserCalendar(6) };
                list.Controls.OfType<Button>().Single(b => b.Text == "Delete").PerformClick();

                Assert.Equal("Court dates", list.Controls.OfType<Label>().Single().Text);
            }
        }

        [Fact]
        public void RenamingAFolderTwoLevelsDownToItsSistersNameIsRefused()
        {
            if (DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.FOLDER) == null)
                Cache(new DataDrivenModel(KnownDataDrivenEntities.FOLDER) { ModelName = "Folder" });
            var drafts = new FolderInfo(3, "Drafts", 2);
            // Correspondence (1) holds Letters (2), which holds Drafts and Final.
            var children = new Dictionary<int, IFolderInfo[]> { { 1, new IFolderInfo[] { new FolderInfo(2, "Letters", 1) } }, { 2, new IFolderInfo[] { drafts, new FolderInfo(4, "Final", 2) } } };
            var updated = new List<IFolderInfo>();

            using (Session<IDocumentFolderMgmtSession>.Serve(typeof(DocumentFolderMgmtSessionSingleton), "_instance", null, (method, args) => method == "GetRootFolders"
                ? new List<IFolderInfo> { new FolderInfo(1, "Correspondence", -1) } : new List<IFolderInfo>(children.ContainsKey((int)args[0]) ? children[(int)args[0]] : new IFolderInfo[0])))
            using (Session<IDocumentFolderMgmtSession>.Serve("documentFolderMgmtSession", (method, args) => { updated.Add((IFolderInfo)args[0]); return null; }))
            using (Answer<FolderNameSelectorDialog>(dialog => { dialog.FolderName = "final"; Click(dialog, "okButton"); }))
            using (Answer<Form>(CloseMessageBox))
            {
                new RenameFolderMenuCommand(new InfoFolder(new CaseInfoDescriptor("oe.claim093", 93002, 41, "Smith v Jones", "L-1", false), drafts)).Execute();
            }

            Assert.Empty(updated);
            Assert.Equal("Drafts", drafts.Name);
        }

        [Fact]
        public void ADigestRowShowsItsActivitysMatterSourceAndFollowUpNote()
        {
            IActivitySource appointments = ActivityManager.Instance.Sources.Single(s => s is CalendarAppointmentActivitySource);
            var meeting = new DiaryAppointment { Subject = "Site visit", FollowUpNote = "Bring the plans" };
            var matter = new CaseInfoDescriptor("oe.claim093", 93002, 41, "Smith v Jones", "L-1", false);

            var row = new ActivityExplorerControl.ActivityInfoGridRow(new ActivityInfo(meeting, "Site visit", DateTimeUtil.MIN_VALUE, appointments, 0, 6, matter));

            Assert.Equal("L-1 - Smith v Jones", row.GetFieldValue("Matter"));
            Assert.Equal(appointments.Name, row.GetFieldValue("Category"));
            Assert.Equal("Bring the plans", row.GetFieldValue("Message"));
            // An activity with no time of its own shows no date.
            Assert.Null(row.GetFieldValue("Date"));
        }

        [Fact]
        public void ASearchFromTheDesktopsBoxAsksTheServerForItsTrimmedTextAsTheSignedOnUser()
        {
            var asked = new System.Collections.Concurrent.BlockingCollection<ISearchDetails>();
            using (Session<ISearchMgmtSession>.Serve(typeof(SearchMgmtSessionSingleton), "_instance", null, (method, args) =>
            {
                if (method == "Search")
                    asked.Add((ISearchDetails)args[0]);
                return null;
            }))
            {
                Publish("ConfigurationMgmtSession", typeof(ConfigurationRemoteMgmtSession));
                OptionsUserControl.Instance.UseServerSearch = true;
                OptionsUserControl.Instance.LookFor = "  Smith Holdings ";
                OptionsUserControl.Instance.PerformSearch();

                ISearchDetails details;
                Assert.True(asked.TryTake(out details, 10000));
                Assert.Equal("Smith Holdings", details.SearchText);
                Assert.Equal(6, details.UserId);
                Assert.Equal(1000, details.MaxResults);
            }
        }

        [Fact]
        public void AResultShownInTheHierarchyIsListedUnderTheSearchResults()
        {
            var client = new ClientInfoDescriptor(KnownDataDrivenEntities.CLIENT, 41, "Smith Holdings", 41, "SMI01", false);

            using (Answer<Form>(CloseMessageBox))
            using (var form = new Form())
            {
                var panel = new SearchResultsPanel { Dock = DockStyle.Fill };
                form.Controls.Add(panel);
                form.Show();
                // The list search's hierarchy shows a result as one with no path. The worker that
                // its results setter queues runs here, so that a failure fails this test and not the run.
                typeof(SearchResultsPanel).GetMethod("ShowSearchResults", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(panel,
                    new object[] { new object[] { new ProgressWindow(), new List<ISearchResult> { new SearchResult { InfoDes = client } } } });

                TreeNode results = All<TreeView>(panel).Single().Nodes[0];
                Assert.Equal("Search Results (1 found)", results.Text);
                Assert.Equal("Smith Holdings", results.Nodes.Cast<TreeNode>().Single().Text);
            }
        }

        [Fact]
        public void ARedactionThatTheServerFailsToSaveIsReportedAsNotDone()
        {
            var model = new DataDrivenGenericOneToManyModel("oe.person093") { ModelName = "Person", SqlName = "dd_person093" };
            var surname = new DataDrivenAttributeModel { Name = "Surname", SqlName = "surname", Index = 1 };
            surname.Attributes["pii.redact"] = "true";
            model.AddAttributeModel(surname);
            IDataDrivenInfo person = model.MakeInstance(false);
            person.Name = "Jane Smith";
            person["Surname"].Value = "Smith";
            object entity = new DataDrivenEntityInfoDescriptor(model.ID, 93005, "Jane Smith");
            string message;
            bool done;

            // The server finds the person, and its database refuses the update.
            using (Session<IDataDrivenEntityMgmtSession>.Serve(typeof(EntityUtil), "session", EntityUtil.Instance, (method, args) =>
            {
                if (method == "FindByPrimaryKey")
                    return person;
                throw new InvalidOperationException("The database refused the update.");
            }))
            // The user confirms the redaction.
            using (Answer<Form>(form => form.Controls.OfType<Button>().Single(b => b.Text.Replace("&", string.Empty) == "Yes").PerformClick()))
            {
                done = new CMS.Ui.Forms.RedactIdentifyingInfoSnapin().Invoke(ref entity, Authentication.Instance.LoggedOnUser, out message);
            }

            Assert.False(done);
            Assert.NotEmpty(message);
        }

        [Fact]
        public void RecordsTheUserDeletesAreAnnouncedToTheOtherViewsAsDeletedNotAsNew()
        {
            var record = new DataDrivenEntityInfoDescriptor("oe.person093", 93006, "Jane Smith");
            var announced = new List<CMS.Business.Notification.NotificationType>();

            // The server accepts the delete; the client's hub hears what the desktop announces.
            using (Session<IDataDrivenEntityMgmtSession>.Serve(typeof(EntityUtil), "session", EntityUtil.Instance, (method, args) => true))
            using (Session<CMS.Business.Notification.INotificationSink>.Serve(typeof(CMS.Ui.Notification.EventSinkResponse), "eventSink", CMS.Ui.Notification.EventSinkResponse.Instance,
                (method, args) => { announced.Add(((CMS.Business.Notification.ObjectEventArgs)args[0]).EventType); return null; }))
            {
                Assert.True(CMS.Ui.DataDriven.DataDrivenInfoController.Instance.OnDeleteItem(new List<IDDInfoDescriptor> { record }));
            }

            Assert.Equal(CMS.Business.Notification.NotificationType.DELETE, Assert.Single(announced));
        }

        [Fact]
        public void AClientsDocumentsAreTakenOfflineOnceEachWhetherTheyFillOnePageOrMore()
        {
            new DocumentFilesTests();
            string file = CMS.Ui.Doc.DocPathFormatter.MakeWorkareaLocation(1, 5, 1, "d.txt", 1);
            File.WriteAllText(file, "held");
            CMSConfigurationSettings.AppSettings[CMS.Ui.Forms.Offline.OfflineDataManager.OFFLINE_RUN_CHOKE] = "0";
            var client = (IDataDrivenInfo)new Session<IDataDrivenInfo>((method, args) => 5).GetTransparentProxy();
            try
            {
                foreach (int total in new[] { 2, 101 })
                {
                    var taken = new List<int>();
                    var pages = new List<int>();
                    // Each document is held in the work area already (all at one path), so taking it offline only asks for its place.
                    Func<int, CMS.Business.Doc.IDocumentInfo> document = n => (CMS.Business.Doc.IDocumentInfo)new Session<CMS.Business.Doc.IDocumentInfo>((method, args) =>
                    {
                        if (method != "get_Owner") return method == "get_Name" ? (object)"d.txt" : method == "get_FSID" ? 1 : method == "get_InfoID" ? 5 : 1;
                        if (taken.Contains(n)) throw new InvalidOperationException("document " + n + " taken again");
                        taken.Add(n);
                        return -1;
                    }).GetTransparentProxy();
                    using (Session<CMS.Business.Doc.IDocumentMgmtSession>.Serve(typeof(CMS.Business.Doc.DocumentMgmtSessionSingleton), "_masterInstance", null, (method, args) =>
                    {
                        var page = (DataDrivenPageDetail)args[2];
                        pages.Add(page.StartRowIndex);
                        return new DataDrivenPagedCollection<CMS.Business.Doc.IDocumentInfo>(Enumerable.Range(page.StartRowIndex,
                            Math.Min(page.MaxRows, total - page.StartRowIndex)).Select(document).ToList(), page.StartRowIndex, page.MaxRows, total);
                    }))
                    {
                        typeof(CMS.Ui.Forms.Offline.OfflineDataManager).GetMethod("OfflineDocuments", BindingFlags.Instance | BindingFlags.NonPublic)
                            .Invoke(CMS.Ui.Forms.Offline.OfflineDataManager.Instance, new object[] { client });
                    }
                    Assert.Equal(Enumerable.Range(0, total), taken);
                    Assert.Equal(total == 2 ? new[] { 0 } : new[] { 0, 100 }, pages);
                }
            }
            finally
            {
                CMSConfigurationSettings.AppSettings[CMS.Ui.Forms.Offline.OfflineDataManager.OFFLINE_RUN_CHOKE] = null;
            }
        }

        [Fact]
        public void EachClientsWebsiteOpensInABrowserWindowOfItsOwnNamedForTheClient()
        {
            using (Answer<Form>(CloseMessageBox))
            using (Session<IDataDrivenCaseMgmtSession>.Serve(typeof(DDCaseMgmtSession), "instance", null, (method, args) => null))
            using (Session<CMS.Business.Client.IDataDrivenClientMgmtSession>.Serve(typeof(CMS.Business.Client.ClientMgmtSession), "instance", null,
                (method, args) => new ClientInfoDescriptor("oe.client", (int)args[0], "Client " + args[0], -1, "C" + args[0], false)))
            {
                var first = CMS.Ui.Forms.WebBrowserForm.ShowInstance(9341, "about:blank");
                var second = CMS.Ui.Forms.WebBrowserForm.ShowInstance(9342, "about:blank");
                Assert.Equal("Web Browser - Client 9341", first.Text);
                Assert.Equal("Web Browser - Client 9342", second.Text);
                first.Close();
                second.Close();
            }
        }

        static List<T> All<T>(Control parent) where T : Control
        {
            var found = new List<T>();
            foreach (Control child in parent.Controls)
            {
                if (child is T)
                    found.Add((T)child);
                found.AddRange(All<T>(child));
            }
            return found;
        }
    }
}
