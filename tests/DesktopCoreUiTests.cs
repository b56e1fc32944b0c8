using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
using CMS.Business.Archive;
using CMS.Business.Booklet;
using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Schema;
using CMS.Business.Doc;
using CMS.Business.Doc.Impl;
using CMS.Business.Security.Shared;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Config;
using CMS.Security.Ui.Forms;
using CMS.Ui.Archive.Cleanup;
using CMS.Ui.Archive.Offline;
using CMS.Ui.Doc.Booklet;
using CMS.Ui.Forms;
using CMS.Ui.Forms.Doc.Booklet;
using CMS.Ui.Forms.Search;
using CMS.Ui.Forms.Util;
using CMS.Ui.Search;
using Xunit;

// Mono's WinForms keeps one X connection for the process: windows opened on two threads at once
// (test collections run in parallel) can deadlock it, so the collections run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Program.Tests
{
    // The desktop's core UI (020, 110, 038, 042 ...): its dialogs open under Mono and do their
    // jobs, the recently used matters keep their order, searches are built from the rows.
    [Collection("CMS settings")]
    public class DesktopCoreUiTests
    {
        static DesktopCoreUiTests()
        {
            CMSLogger.CreateInstance(log4net.LogManager.GetLogger(typeof(DesktopCoreUiTests)));
            // No master process: sessions resolve from the settings (the client's notification
            // hub is made but not polled).
            SessionTable.Instance.Table = new Dictionary<string, string>();
        }

        // A server session that answers each call through the given function (the booklet and
        // document servers are not here).
        class Answering<T> : RealProxy
        {
            readonly Func<string, object[], object> answer;

            Answering(Func<string, object[], object> answer) : base(typeof(T))
            {
                this.answer = answer;
            }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                return new ReturnMessage(answer(call.MethodName, call.InArgs), null, 0, call.LogicalCallContext, call);
            }

            // Puts the answering session (or, with no answer, the given one) in the singleton's
            // field; returns the one that was there.
            public static object Install(Type singleton, string field, Func<string, object[], object> answer, object session = null)
            {
                FieldInfo holder = singleton.GetField(field, BindingFlags.Static | BindingFlags.NonPublic);
                object previous = holder.GetValue(null);
                holder.SetValue(null, answer == null ? session : new Answering<T>(answer).GetTransparentProxy());
                return previous;
            }
        }

        static ICaseInfoDescriptor Case(int id)
        {
            return new CaseInfoDescriptor("case", id, 1, "Matter " + id, "M" + id, false);
        }

        [Fact]
        public void TheRecentlyUsedMattersComeNewestFirstOnceEachAndTheOldestGoesPastTwenty()
        {
            string dataHome = Path.Combine(Path.GetTempPath(), "recentlyused-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataHome);
            try
            {
                var manager = new CaseRecentlyUsedManager();
                manager.Add(Case(1));
                manager.Add(Case(2));
                manager.Add(Case(3));
                manager.Add(Case(1));
                Assert.Equal(new[] { 1, 3, 2 }, manager.Get().Select(c => c.ID));

                for (int id = 4; id <= 21; id++)
                {
                    manager.Add(Case(id));
                }
                var ids = manager.Get().Select(c => c.ID).ToList();
                Assert.Equal(20, ids.Count);
                Assert.Equal(21, ids.First());
                Assert.DoesNotContain(2, ids);
                // The file keeps them oldest first, as the next start reads them back.
                string file = Path.Combine(dataHome, "Jalravel", "TalneVia", "Client", "recentlyused-cases.txt");
                Assert.Equal(Enumerable.Reverse(ids).Select(i => i.ToString()), File.ReadAllLines(file));
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", null);
            }
        }

        [Fact]
        public void ASingleInputDialogDropsDisallowedCharactersAndStaysOpenUntilTheValueIsValid()
        {
            using (var form = new SingleInputForm())
            {
                form.Title = "Folder Name";
                form.DisallowCharacters = new[] { "\\", "/" };
                form.Validator = text => text.Length < 3 ? "Too short" : null;
                form.Show();
                form.Value = "a/b";
                Assert.Equal("ab", form.Value);
                Assert.Equal("Folder Name", form.TitleControl.Title);

                Button ok = form.ButtonControl.GetButton2();
                Assert.Equal("OK", ok.Text);
                ok.PerformClick();
                Assert.True(form.Visible);
                Assert.Equal(DialogResult.None, form.DialogResult);

                form.Value = "abc";
                ok.PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
                Assert.Equal("abc", form.Value);
            }
        }

        static DataDrivenAttributeModel Searchable(string name, string searchName, string uiClass)
        {
            var attribute = new DataDrivenAttributeModel { Name = name, UiControl = new UIControl(uiClass) };
            attribute.Attributes["searchName"] = searchName;
            return attribute;
        }

        static T Find<T>(Control parent) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                var found = child as T ?? Find<T>(child);
                if (found != null)
                    return found;
            }
            return null;
        }

        [Fact]
        public void TheSearchTermBuilderRowsGiveTheQueryOfTheirFieldAndValueAndAnEmptyRowGivesNone()
        {
            if (!(ModelLoaderFactory.Instance.Loader is XMLSchemaManager.ServerSideModelLoader))
                ModelLoaderFactory.Instance.Loader = new XMLSchemaManager.ServerSideModelLoader();
            var previous = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.DOCUMENT);
            var model = (DataDrivenModel)new DataDrivenDocumentDescriptor().MakeModel(KnownDataDrivenEntities.DOCUMENT);
            model.ModelName = "Document";
            model.AddAttributeModel(Searchable("Document Name", "DocNameNoExt", "TextEdit"));
            model.AddAttributeModel(Searchable("Modified", "modified", "DateEdit"));
            DDMdlCache.Instance.AddOrUpdateModel(model);
            try
            {
                var criteria = new SearchTermCriteriaControl(new DocumentSearchTermType());
                var row = criteria.Controls.OfType<SearchTermCriterialItemControl>().Single();
                Assert.Empty(criteria.Terms);

                row.Field = "Document Name";
                Find<ComboBoxSearchTermText>(row).SearchValue = "lease draft";
                var dates = criteria.Add();
                dates.Field = "Modified";
                Find<DateSearchTermText>(dates).SearchValue = string.Format("[{0}][{1}]", new DateTime(2024, 2, 1).ToShortDateString(), new DateTime(2024, 2, 28).ToShortDateString());
                criteria.Add();

                var terms = criteria.Terms;
                Assert.Equal(2, terms.Count);
                Assert.Contains("(TYPE:DOCUMENT AND (DocNameNoExt:lease AND DocNameNoExt:draft))", terms);
                Assert.Contains("(TYPE:DOCUMENT AND (modified:[20240201 TO 20240228]))", terms);
            }
            finally
            {
                if (previous != null)
                    DDMdlCache.Instance.AddOrUpdateModel(previous);
            }
        }

        [Fact]
        public void AnAdvancedSearchStartedFromATermRowSearchesForThatRowsTerm()
        {
            if (!(ModelLoaderFactory.Instance.Loader is XMLSchemaManager.ServerSideModelLoader))
                ModelLoaderFactory.Instance.Loader = new XMLSchemaManager.ServerSideModelLoader();
            var previous = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.ENTITY);
            var entity = new DataDrivenGenericOneToManyModel(KnownDataDrivenEntities.ENTITY) { ModelName = "Entity" };
            entity.AddAttributeModel(Searchable("Surname", "surname", "TextEdit"));
            DDMdlCache.Instance.AddOrUpdateModel(entity);
            try
            {
                var control = new LuceneGridViewSearchControl { ShowAdvancedSearch = true };
                string searched = null;
                control.Search += (sender, e) => searched = control.SearchText;
                var row = Find<SearchTermCriterialItemControl>(control);
                row.Field = "Surname";
                var text = Find<ComboBoxSearchTermText>(row);
                text.SearchValue = "smith";

                // Enter in the row's value starts the search.
                var box = (Control)typeof(ComboBoxSearchTermText).GetField("comboBoxEdit", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(text);
                typeof(Control).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { new KeyPressEventArgs('\r') });

                Assert.Equal("(" + row.Term + ")", searched);
                Assert.Contains("surname:smith", searched);
            }
            finally
            {
                if (previous != null)
                    DDMdlCache.Instance.AddOrUpdateModel(previous);
                else
                    DDMdlCache.Instance.RemoveModel(entity, 0);
            }
        }

        static BookletContentImpl Content(BookletContentType type, int id, string name, int level, int docId)
        {
            return new BookletContentImpl(type) { ID = id, Name = name, Level = level, DocId = docId, Order = id };
        }

        [Fact]
        public void ABundleTreeMovesADocumentWithinItsSectionAndASectionWithItsDocuments()
        {
            var pleadings = Content(BookletContentType.Section, 1, "Pleadings", 1, -1);
            var claim = Content(BookletContentType.Document, 2, "Claim", 2, 11);
            var defence = Content(BookletContentType.Document, 3, "Defence", 2, 12);
            var evidence = Content(BookletContentType.Section, 4, "Evidence", 1, -1);
            var affidavit = Content(BookletContentType.Document, 5, "Affidavit", 2, 13);
            var contents = new List<IBookletContent> { pleadings, claim, defence, evidence, affidavit };
            object booklets = Answering<IBookletMgmtSession>.Install(typeof(BookletMgmtSessionSingleton), "_instance",
                (method, args) => method == "GetBookletContent" ? contents : null);
            object documents = Answering<IDocumentMgmtSession>.Install(typeof(DocumentMgmtSessionSingleton), "_masterInstance",
                (method, args) => new DocumentInfo(new DataDrivenDocumentDescriptor().MakeModel(KnownDataDrivenEntities.DOCUMENT), null) { ID = (int)args[0], Name = args[0] + ".docx" });

            // As the booklet editor shows a matter's bundles: the tab page builds its tree and
            // controller when it is first painted.
            var tabs = new BookletTabControl { Dock = DockStyle.Fill };
            try
            {
                tabs.Initialise(Case(3), new List<IBooklet> { new BookletImpl { ID = 7, Name = "Trial Bundle", InfoId = 3 } });
                using (var form = new Form())
                {
                    form.Controls.Add(tabs);
                    form.Show();
                    Application.DoEvents();
                    var bundle = Find<BundleTreeControl>(form);
                    var tree = Find<BundleTreeList>(bundle);
                    IBookletController controller = bundle.Controller;
                    Assert.Equal(contents, tree.Contents);
                    Assert.False(controller.Dirty);

                    controller.MoveDown(claim);
                    Assert.Equal(new[] { pleadings, defence, claim, evidence, affidavit }, tree.Contents);
                    controller.MoveUp(evidence);
                    Assert.Equal(new[] { evidence, affidavit, pleadings, defence, claim }, tree.Contents);
                    Assert.True(controller.Dirty);

                    // A section goes one level in only under an earlier section of its level.
                    controller.IndentRight(evidence);
                    Assert.Equal(1, evidence.Level);
                    controller.IndentRight(pleadings);
                    Assert.Equal(2, pleadings.Level);
                    controller.IndentLeft(affidavit);
                    Assert.Equal(2, affidavit.Level);
                }
            }
            finally
            {
                Answering<IBookletMgmtSession>.Install(typeof(BookletMgmtSessionSingleton), "_instance", null, booklets);
                Answering<IDocumentMgmtSession>.Install(typeof(DocumentMgmtSessionSingleton), "_masterInstance", null, documents);
            }
        }

        [Fact]
        public void ABundleTreeSortsASectionsDocumentsByNameAscending()
        {
            var pleadings = Content(BookletContentType.Section, 1, "Pleadings", 1, -1);
            var witness = Content(BookletContentType.Document, 2, "Witness statement", 2, 11);
            var claim = Content(BookletContentType.Document, 3, "Claim", 2, 12);
            var affidavit = Content(BookletContentType.Document, 4, "Affidavit", 2, 13);
            var contents = new List<IBookletContent> { pleadings, witness, claim, affidavit };
            object booklets = Answering<IBookletMgmtSession>.Install(typeof(BookletMgmtSessionSingleton), "_instance",
                (method, args) => method == "GetBookletContent" ? contents : null);
            object documents = Answering<IDocumentMgmtSession>.Install(typeof(DocumentMgmtSessionSingleton), "_masterInstance",
                (method, args) => new DocumentInfo(new DataDrivenDocumentDescriptor().MakeModel(KnownDataDrivenEntities.DOCUMENT), null) { ID = (int)args[0], Name = args[0] + ".docx" });

            var tabs = new BookletTabControl { Dock = DockStyle.Fill };
            try
            {
                tabs.Initialise(Case(3), new List<IBooklet> { new BookletImpl { ID = 7, Name = "Trial Bundle", InfoId = 3 } });
                using (var form = new Form())
                {
                    form.Controls.Add(tabs);
                    form.Show();
                    Application.DoEvents();
                    var bundle = Find<BundleTreeControl>(form);
                    bundle.Controller.ReorderSection(new List<IBookletContent> { pleadings }, BookletSortAttribute.Name, true);
                    Assert.Equal(new[] { pleadings, affidavit, claim, witness }, Find<BundleTreeList>(bundle).Contents);
                }
            }
            finally
            {
                Answering<IBookletMgmtSession>.Install(typeof(BookletMgmtSessionSingleton), "_instance", null, booklets);
                Answering<IDocumentMgmtSession>.Install(typeof(DocumentMgmtSessionSingleton), "_masterInstance", null, documents);
            }
        }

        [Fact]
        public void AMattersDocumentsSortedOnAFieldOfNumbersComeInNumberOrder()
        {
            var model = (DataDrivenModel)new DataDrivenDocumentDescriptor().MakeModel(KnownDataDrivenEntities.DOCUMENT);
            model.AddAttributeModel(new DataDrivenAttributeModel { Name = "Pages", SqlName = "pages" });
            using (var explorer = new CMS.Ui.Archive.Beta.DocumentExplorerTreeListView())
            {
                // The explorer's seven fixed columns, then one for the documents' field.
                for (int i = 0; i <= 7; i++)
                    explorer.Columns.Add(new TreeListViewColumnHeader { Tag = i == 7 ? "Pages" : null });
                explorer.Columns[7].CustomSortComparer = new CMS.Ui.Archive.Beta.ExplorerTreeListNodeComparer(SortOrder.Ascending, 7, new string[0], Case(3));
                foreach (int pages in new[] { 10, 9 })
                {
                    var document = new DocumentInfo(model, null) { ID = pages, Name = pages + " pages.docx" };
                    document["Pages"].Value = pages;
                    var node = new CMS.Ui.Archive.Beta.DocumentTreeListNode(explorer);
                    explorer.Items.Add(node);
                    node.Document = document;
                }

                explorer.Sort(7, SortOrder.Ascending, false);

                Assert.Equal(new[] { 9, 10 }, explorer.Items.Cast<CMS.Ui.Archive.Beta.DocumentTreeListNode>().Select(n => n.Document.ID));
            }
        }

        [Fact]
        public void ABundleDocumentDraggedWhereTheTreeHasNoNodeIsRefused()
        {
            var pleadings = Content(BookletContentType.Section, 1, "Pleadings", 1, -1);
            var claim = Content(BookletContentType.Document, 2, "Claim", 2, 11);
            var contents = new List<IBookletContent> { pleadings, claim };
            object booklets = Answering<IBookletMgmtSession>.Install(typeof(BookletMgmtSessionSingleton), "_instance",
                (method, args) => method == "GetBookletContent" ? contents : null);
            object documents = Answering<IDocumentMgmtSession>.Install(typeof(DocumentMgmtSessionSingleton), "_masterInstance",
                (method, args) => new DocumentInfo(new DataDrivenDocumentDescriptor().MakeModel(KnownDataDrivenEntities.DOCUMENT), null) { ID = (int)args[0], Name = args[0] + ".docx" });

            var tabs = new BookletTabControl { Dock = DockStyle.Fill };
            try
            {
                tabs.Initialise(Case(3), new List<IBooklet> { new BookletImpl { ID = 7, Name = "Trial Bundle", InfoId = 3 } });
                using (var form = new Form())
                {
                    form.Controls.Add(tabs);
                    form.Show();
                    Application.DoEvents();
                    var tree = Find<BundleTreeList>(Find<BundleTreeControl>(form));

                    // The document is dragged over the column headers, where no node is.
                    var over = tree.PointToScreen(new System.Drawing.Point(tree.Width / 2, 2));
                    var drag = new DragEventArgs(new DataObject(typeof(DevExpress.XtraTreeList.Nodes.TreeListNode).FullName, tree.GetNode(claim)),
                        0, over.X, over.Y, DragDropEffects.Move, DragDropEffects.Move);
                    typeof(Control).GetMethod("OnDragOver", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tree, new object[] { drag });

                    Assert.Equal(DragDropEffects.None, drag.Effect);
                }
            }
            finally
            {
                Answering<IBookletMgmtSession>.Install(typeof(BookletMgmtSessionSingleton), "_instance", null, booklets);
                Answering<IDocumentMgmtSession>.Install(typeof(DocumentMgmtSessionSingleton), "_masterInstance", null, documents);
            }
        }

        [Fact]
        public void TheDeleteKeyRemovesNothingFromABundleInTheViewingState()
        {
            var pleadings = Content(BookletContentType.Section, 1, "Pleadings", 1, -1);
            var claim = Content(BookletContentType.Document, 2, "Claim", 2, 11);
            var contents = new List<IBookletContent> { pleadings, claim };
            object booklets = Answering<IBookletMgmtSession>.Install(typeof(BookletMgmtSessionSingleton), "_instance",
                (method, args) => method == "GetBookletContent" ? contents : null);
            object documents = Answering<IDocumentMgmtSession>.Install(typeof(DocumentMgmtSessionSingleton), "_masterInstance",
                (method, args) => new DocumentInfo(new DataDrivenDocumentDescriptor().MakeModel(KnownDataDrivenEntities.DOCUMENT), null) { ID = (int)args[0], Name = args[0] + ".docx" });

            // The tab control shows its bundles in the Viewing state unless told otherwise.
            var tabs = new BookletTabControl { Dock = DockStyle.Fill };
            try
            {
                tabs.Initialise(Case(3), new List<IBooklet> { new BookletImpl { ID = 7, Name = "Trial Bundle", InfoId = 3 } });
                using (var form = new Form())
                {
                    form.Controls.Add(tabs);
                    form.Show();
                    Application.DoEvents();
                    var bundle = Find<BundleTreeControl>(form);
                    var tree = Find<BundleTreeList>(bundle);
                    tree.Select(new List<IBookletContent> { claim }, true);
                    typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tree, new object[] { new KeyEventArgs(Keys.Delete) });

                    Assert.Equal(contents, tree.Contents);
                    Assert.False(bundle.Controller.Dirty);
                }
            }
            finally
            {
                Answering<IBookletMgmtSession>.Install(typeof(BookletMgmtSessionSingleton), "_instance", null, booklets);
                Answering<IDocumentMgmtSession>.Install(typeof(DocumentMgmtSessionSingleton), "_masterInstance", null, documents);
            }
        }

        [Fact]
        public void AWorkareaPurgeDeletesOldReadOnlyCopiesAndTheFoldersItEmpties()
        {
            string root = Path.Combine(Path.GetTempPath(), "workarea-" + Guid.NewGuid().ToString("N"));
            string user = Path.Combine(root, "jo-1");
            Directory.CreateDirectory(Path.Combine(user, "Smith", "Letters"));
            Directory.CreateDirectory(Path.Combine(root, "scans"));
            string old = Path.Combine(user, "Smith", "Letters", "old.docx");
            string recent = Path.Combine(user, "recent.docx");
            string edited = Path.Combine(user, "edited.docx");
            foreach (string file in new[] { old, recent, edited })
            {
                File.WriteAllText(file, "x");
            }
            File.SetLastWriteTime(old, DateTime.Now.AddDays(-40));
            File.SetLastWriteTime(edited, DateTime.Now.AddDays(-40));
            File.SetAttributes(old, FileAttributes.ReadOnly);
            File.SetAttributes(recent, FileAttributes.ReadOnly);
            CMSConfigurationSettings.AppSettings["cms.workarea.root"] = root;
            // The purge ends with the preprocessed files, whose factory reads a server setting when
            // first used; no server is here, so the settings cache answers it (as it holds the
            // server's answers), and the factory is not left broken for the tests that use it.
            var serverSettings = (Dictionary<string, string>)typeof(CMSRemoteConfigurationProperties)
                .GetField("properties", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(CMSConfigurationSettings.RemoteAppSettings);
            serverSettings["cms.document.max.recusion"] = "100";
            try
            {
                WorkareaPurgeManager.Instance.DoWorkareaPurge();

                Assert.False(File.Exists(old));
                Assert.False(Directory.Exists(Path.Combine(user, "Smith")));
                Assert.True(File.Exists(recent));
                // A copy that is not read-only is still checked out: it stays, however old.
                Assert.True(File.Exists(edited));
            }
            finally
            {
                CMSConfigurationSettings.AppSettings["cms.workarea.root"] = null;
            }
        }

        [Fact]
        public void ThePermissionsDialogSavesTheTickedPermissionsOfTheChosenRole()
        {
            using (var form = new SecurityEditForm())
            {
                AccessControlList saved = null;
                form.Save += acl => saved = acl;
                form.Show();
                form.LoadRoles(new System.Collections.ArrayList { new UserRoleInfo(2, "Staff", "", 0), new UserRoleInfo(1, "Administrator", "", 0) });
                form.LoadAccessControlList(new AccessControlList(new List<AccessControlEntry> {
                    new AccessControlEntry(1, new List<string> { CrudTypes.READ }),
                    new AccessControlEntry(2, new List<string> { CrudTypes.READ }) }));
                Button save = form.ButtonControl.GetButton2();
                Assert.False(save.Enabled);

                // The roles are listed by name, so Administrator is chosen; its CREATE box (the
                // grid's first row under the header) is ticked.
                var grid = Find<SourceGrid.Grid>(form);
                typeof(Control).GetMethod("OnMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(grid, new object[] { new MouseEventArgs(MouseButtons.Left, 1, grid.Width - 5, 25, 0) });
                Assert.True(save.Enabled);
                save.PerformClick();

                Assert.True(saved.Entries.Single(e => e.UserRoleId == 1).HasPermission(new[] { CrudTypes.CREATE, CrudTypes.READ }));
                Assert.False(saved.Entries.Single(e => e.UserRoleId == 2).HasPermission(new[] { CrudTypes.CREATE }));
                Assert.False(save.Enabled);
            }
        }

        [Fact]
        public void AnOfflineMattersArchiveListsItsDocumentsByCategoryLeavingOutThoseWithNoLocalCopy()
        {
            CaseInfo matter = new GenericCaseInfo { ID = Math.Abs(Guid.NewGuid().GetHashCode() % 100000) + 1000, Name = "Smith v Jones", ClientId = 41 };
            Func<int, string, IDocumentInfo> document = (id, name) => new DocumentInfo(new DataDrivenDocumentDescriptor().MakeModel(KnownDataDrivenEntities.DOCUMENT), null)
                { ID = id, Name = name, InfoID = matter.ID, FSID = matter.ClientId };
            IDocumentInfo letter = document(21, "letter.doc");
            IDocumentInfo note = document(22, "note.doc");
            string copy = OfflineArchiveHelper.Instance.MakeCurrentWorkareaLocation(letter);
            Directory.CreateDirectory(Path.GetDirectoryName(copy));
            File.WriteAllText(copy, "x");

            var dialog = OfflineCaseArchiveExplorerDialog.GetInstance(matter,
                new Dictionary<string, List<IDocumentInfo>> { { "Correspondence", new List<IDocumentInfo> { letter, note } } });
            using (dialog)
            {
                dialog.Show();
                dialog.LoadArchive();
                var category = Find<OfflineCaseArchiveTreeListView>(dialog).Nodes.Cast<DotNetLib.Windows.Forms.ContainerListViewItem>().Single();
                Assert.Equal("Correspondence", category.Text);
                Assert.Equal(new[] { "letter.doc" }, category.Items.Cast<DotNetLib.Windows.Forms.ContainerListViewItem>().Select(item => item.Text));
            }
        }

        [Fact]
        public void TheAdvancedSearchTabBuildsTheQueryOfTheChosenRecordKindAndItsFieldTerms()
        {
            if (!(ModelLoaderFactory.Instance.Loader is XMLSchemaManager.ServerSideModelLoader))
                ModelLoaderFactory.Instance.Loader = new XMLSchemaManager.ServerSideModelLoader();
            var matters = new DataDrivenGenericOneToManyModel("oe.test.matterlist") { ModelName = "Conveyance" };
            matters.Attributes["searchable"] = "true";
            matters.AddAttributeModel(Searchable("Reference", "matterRef", "TextEdit"));
            DDMdlCache.Instance.AddOrUpdateModel(matters);

            // As the search box opens its options: the advanced search finds its tabs among the
            // plug-ins, the record kinds among the searchable models.
            var box = new SearchTextBox();
            var advanced = new AdvancedSearchControl { Dock = DockStyle.Fill };
            advanced.Initialise(box);
            using (var form = new Form())
            {
                form.Controls.Add(advanced);
                form.Show();
                Application.DoEvents();
                var panel = Find<SearchOptionsPanel>(form);
                var combos = All<ComboBox>(panel);
                var kinds = combos.Single(c => c.Items.Cast<object>().Any(i => i.ToString() == "Conveyance"));
                kinds.SelectedIndex = kinds.Items.Cast<object>().ToList().FindIndex(i => i.ToString() == "Conveyance");
                var field = combos.Single(c => c.Items.Cast<object>().Any(i => i.ToString() == "Reference"));
                field.SelectedIndex = 0;
                var term = combos.Single(c => c.Enabled && c.DropDownStyle == ComboBoxStyle.DropDown);
                term.Text = "M123";
                typeof(Control).GetMethod("OnKeyUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(term, new object[] { new KeyEventArgs(Keys.Return) });

                Assert.Equal("TYPE:\"Conveyance\" AND ((matterRef:\"M123\"))", box.Text);
            }
        }

        [Fact]
        public void TheAdvancedSearchTabsRemoveButtonTakesItsRowsTermOutOfTheQuery()
        {
            if (!(ModelLoaderFactory.Instance.Loader is XMLSchemaManager.ServerSideModelLoader))
                ModelLoaderFactory.Instance.Loader = new XMLSchemaManager.ServerSideModelLoader();
            var matters = new DataDrivenGenericOneToManyModel("oe.test.matterlist") { ModelName = "Conveyance" };
            matters.Attributes["searchable"] = "true";
            matters.AddAttributeModel(Searchable("Reference", "matterRef", "TextEdit"));
            DDMdlCache.Instance.AddOrUpdateModel(matters);

            var advanced = new AdvancedSearchControl { Dock = DockStyle.Fill };
            advanced.Initialise(new SearchTextBox());
            using (var form = new Form())
            {
                form.Controls.Add(advanced);
                form.Show();
                Application.DoEvents();
                var panel = Find<SearchOptionsPanel>(form);
                var combos = All<ComboBox>(panel);
                var kinds = combos.Single(c => c.Items.Cast<object>().Any(i => i.ToString() == "Conveyance"));
                kinds.SelectedIndex = kinds.Items.Cast<object>().ToList().FindIndex(i => i.ToString() == "Conveyance");
                combos.Single(c => c.Items.Cast<object>().Any(i => i.ToString() == "Reference")).SelectedIndex = 0;
                var term = combos.Single(c => c.Enabled && c.DropDownStyle == ComboBoxStyle.DropDown);
                term.Text = "M123";
                typeof(Control).GetMethod("OnKeyUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(term, new object[] { new KeyEventArgs(Keys.D3) });
                var query = All<TextBox>(panel).Single(t => t.Name == "_txtSearch");
                Assert.Contains("matterRef", query.Text);

                All<Button>(panel).Single(b => b.Text == "Remove").PerformClick();

                Assert.Equal("TYPE:\"Conveyance\"", query.Text);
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
