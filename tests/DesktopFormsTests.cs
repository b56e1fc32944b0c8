using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using CMS.Business.DataDriven;
using CMS.Business.Id.Generation;
using CMS.Business.Tag;
using CMS.Business.Tag.Language;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.PerfectPortal.Jalravel.Interface.Models;
using CMS.Ui.Id.Generation;
using CMS.Ui.Options;
using CMS.Ui.SnapIn;
using CMS.Ui.Tag;
using CMS.Ui.Util;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using IxmeVex.PerfectPortal.Jalravel.Client;
using Xunit;

namespace Program.Tests
{
    // 093's forms, controls, tags and plug-ins: the desktop finds them where it looks, and their
    // jobs that run here (an id from its generator's pattern, the field checks) do their work.
    [Collection("CMS settings")]
    public class DesktopFormsTests
    {
        static DesktopFormsTests()
        {
            CMSLogger.CreateInstance(log4net.LogManager.GetLogger(typeof(DesktopFormsTests)));
        }

        [Fact]
        public void TheDesktopFindsThisPartsOptionTabsAndSnapInsBesideIt()
        {
            var tabs = OptionsController.LoadAllOptionTabs().Cast<object>().Select(t => t.GetType().FullName).ToList();
            Assert.Contains("CMS.Ui.Forms.Doc.ConflictCheckOptionsTabPage", tabs);
            Assert.Contains("CMS.Ui.Forms.Doc.DictationOptionsTabPage", tabs);
            Assert.Contains("CMS.Ui.Forms.Doc.ScanOptionsTabPage", tabs);
            Assert.Contains("CMS.Ui.Forms.UserList.TagTemplateOptionsTab", tabs);

            var snapIns = SnapInManager.Instance.SnapIns.Cast<object>().Select(s => s.GetType().FullName).ToList();
            Assert.Contains("CMS.Ui.Tag.TagSnapInMenuCommands", snapIns);
            Assert.Contains("CMS.Ui.Forms.Doc.RefreshSearchIndexSnapIn", snapIns);
            Assert.Contains("CMS.Ui.Forms.Doc.DocumentRecycleBinSnapIn", snapIns);
        }

        // The server's side of id generation as the controller reaches it: one generator whose
        // pattern names two tags the user fills in.
        public class PatternSession : MarshalByRefObject, IIdGenerationMgmtSession
        {
            public Dictionary<string, string> GeneratorList { get { return new Dictionary<string, string> { { "matter", "Matter number" } }; } }
            public int PeekNextId(string genId, string tag) { return 7; }
            public int GetNextId(string genId, string tag) { return 7; }
            public bool Supports(string genId, IDDInfoDescriptor associatedDes, Type namedType) { return true; }
            public string Format(string genId, IDDInfoDescriptor ddDes, Dictionary<string, string> tagToValueDict) { return "M<Year>/<Ref>-7"; }
            public string CommitFormat(string genId, IDDInfoDescriptor ddDes, Dictionary<string, string> tagToValueDict) { return "M<Year>/<Ref>-8"; }
            public void PostCommit(string genId, IDDInfoDescriptor namedInfoDes) { }
            public List<string> GetUserDefinedTags(string genId) { return new List<string> { "Year", "Ref" }; }
        }

        [Fact]
        public void AnIdIsBuiltFromItsGeneratorsPatternWithTheTagsTheUserGave()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            ChannelServices.RegisterChannel(new TcpChannel(new Hashtable { { "name", "idgen093" }, { "port", port } }, null, null), false);
            RemotingServices.Marshal(new PatternSession(), "CMS.IDGenerationMgmtSession");
            var field = typeof(SessionTable).GetField("_sessionTable", BindingFlags.Instance | BindingFlags.NonPublic);
            var table = (Dictionary<string, string>)field.GetValue(SessionTable.Instance) ?? new Dictionary<string, string>();
            table["IDGenerationMgmtSession"] = "tcp://localhost:" + port + "/CMS.IDGenerationMgmtSession";
            SessionTable.Instance.Table = table;

            var controller = new IDGenerationController();
            Assert.True(controller.HasGenerators());
            var view = (IdGeneratorControl)controller.GetView();
            // A value the user already gave elsewhere fills its tag; the other stays empty.
            view.Initialise(new Dictionary<string, string> { { "Ref", "SMITH" } });
            controller.HandleIdGeneratorSelection("matter");

            Assert.Equal("M/SMITH-7", controller.ConstructGeneratedName());
            Assert.Equal("M/SMITH-8", controller.CommitGeneratedName());
        }

        static TextReplacementObject Answers(params string[] nameValues)
        {
            var replacements = new List<TextReplacement>();
            for (int i = 0; i < nameValues.Length; i += 2)
                replacements.Add(new TextReplacement(InfoLite.Instance(5, "oe.case", "M-42"), string.Empty, nameValues[i], nameValues[i + 1]));
            return new TextReplacementObject(replacements);
        }

        static List<ITag> Letter()
        {
            return new List<ITag>
            {
                new PrimitiveTag("Client.Name", SpecialTagConstants.OPENING, SpecialTagConstants.CLOSING),
                new PrimitiveTag("Fee", SpecialTagConstants.OPENING, SpecialTagConstants.CLOSING),
                new PrimitiveTag("Text1", SpecialTagConstants.OPENING, SpecialTagConstants.CLOSING),
            };
        }

        [Fact]
        public void ATagsValuesAreCompleteOnceEveryAnswerTagHasAValueButTheFreeTextOnes()
        {
            using (var control = new TagValueControl())
            {
                control.TextReplacementObject = Answers("Client.Name", "Smith");
                control.Tags = Letter();
                Assert.False(control.AllValuesPopulated());

                control.TextReplacementObject = Answers("Client.Name", "Smith", "Fee", "250");
                control.Tags = Letter();
                Assert.True(control.AllValuesPopulated());
            }
        }

        [Fact]
        public void TheFindByDateDialogEndsItsRangeAtTheLastSecondOfTheChosenDay()
        {
            using (var dialog = new FindDocumentByDateDialog())
            {
                dialog.From = new DateTime(2024, 3, 5, 14, 30, 0);
                dialog.To = new DateTime(2024, 3, 9, 8, 0, 0);
                Assert.Equal(new DateTime(2024, 3, 5), dialog.From);
                Assert.Equal(new DateTime(2024, 3, 9, 23, 59, 59), dialog.To);
            }
        }

        [Fact]
        public void ALettersAndSpacesBoxDropsEveryOtherCharacterAsItIsTyped()
        {
            using (var box = new AlphaSpaceTextBox())
            {
                box.Text = "Ab1 c-2d";
                Assert.Equal("Ab cd", box.Text);
            }
        }

        [Fact]
        public void ALettersAndSpacesBoxTellsItsListenersOfTheTextItKeeps()
        {
            using (var box = new AlphaSpaceTextBox())
            {
                string told = null;
                box.TextChanged += (sender, e) => told = box.Text;
                box.Text = "Ab1 c";
                Assert.Equal("Ab c", told);
            }
        }

        [Fact]
        public void ASavedTagGivenANewValueThroughTheTagEditorIsSavedAsModified()
        {
            using (var editor = new CMS.Ui.Tag.Forms.TagEditorControl())
            {
                editor.AddTag(new CMS.Tag.Tag(string.Empty, "Colour", "Red", -1), CMS.Ui.Tag.Forms.TagListViewItem.TagItemStatus.Existing);

                // As the Add (then "Update") button does with the name of the saved tag and a new value.
                editor.AddTag(new CMS.Tag.Tag(string.Empty, "colour", "Blue", -1), CMS.Ui.Tag.Forms.TagListViewItem.TagItemStatus.New);

                Assert.True(editor.Dirty);
                Assert.Equal("Blue", editor.GetTags(CMS.Ui.Tag.Forms.TagListViewItem.TagItemStatus.Modified).Single().Value);
            }
        }

        [Fact]
        public void AnEntitySearchGivesTheEntitiesTheUserSelectedWithTheirTags()
        {
            if (!(ModelLoaderFactory.Instance.Loader is CMS.Business.DataDriven.Schema.XMLSchemaManager.ServerSideModelLoader))
                ModelLoaderFactory.Instance.Loader = new CMS.Business.DataDriven.Schema.XMLSchemaManager.ServerSideModelLoader();
            var previous = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.ENTITY);
            var entity = new DataDrivenGenericOneToManyModel(KnownDataDrivenEntities.ENTITY) { ModelName = "Entity" };
            DDMdlCache.Instance.AddOrUpdateModel(entity);
            try
            {
                using (var search = new CMS.Ui.Forms.Entity.EntitySearchControl())
                {
                    var smith = new DataDrivenEntityInfoDescriptor(KnownDataDrivenEntities.ENTITY, 12, "Jo Smith");
                    var context = (CMS.Ui.Forms.Entity.EntityContextControl)typeof(CMS.Ui.Forms.Entity.EntitySearchControl).GetField("control", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(search);
                    // The selection as the Add Results button leaves it: the rows the user took from a search.
                    context.SelectedDataSource = new List<CMS.Ui.Forms.Entity.IEntityGridRow> { new CMS.Ui.Forms.Entity.EntityGridRow(smith, new List<string> { "Client" }) };

                    Assert.Equal(new[] { "Client" }, search.SelectedResults[smith]);
                }
            }
            finally
            {
                if (previous != null)
                    DDMdlCache.Instance.AddOrUpdateModel(previous);
                else
                    DDMdlCache.Instance.RemoveModel(entity, 0);
            }
        }

        [Fact]
        public void APerfectPortalUsersEditIsSavedOnApplyAfterTheUserOpensTheContactsTab()
        {
            var users = new List<PerfectPortalSetting> { new PerfectPortalSetting { PerfectPortalName = "jo", Category = "Jo Bloggs", Setting = "1", SettingGuid = Guid.NewGuid() } };
            List<PerfectPortalSetting> saved = null;
            Func<System.Runtime.Remoting.Messaging.IMethodCallMessage, object> portal = call =>
            {
                switch (call.MethodName)
                {
                    case "ValidatePEModels": return new Dictionary<string, string> { { KnownDataDrivenEntities.ENTITY, "" }, { KnownDataDrivenEntities.CLIENT, "" } };
                    case "GetCaseTypes": return new List<PerfectPortalSetting>();
                    case "CheckConnection": return new PerfectPortalConnection { Success = true };
                    case "GetUsers": return new List<PerfectPortalSetting>();
                    case "GetUserMappings": return users;
                    case "GetCaseTypeMappings": return new List<PerfectPortalSetting>();
                    case "SaveUsers": saved = (List<PerfectPortalSetting>)call.Args[0]; return null;
                }
                throw new NotSupportedException(call.MethodName);
            };
            using (StandInServer.Serve("PefectPortalMgmtSession", portal))
            using (StandInServer.Serve("UserMgmtSession", call => new UserIterator(new ArrayList())))
            using (var form = new System.Windows.Forms.Form())
            {
                // As the Other Integrations tab loads and shows it, then the user's edit on the Users tab.
                var settings = new PerfectPortalSettings();
                settings.LoadSettings();
                settings.EnableDirtyCheck();
                form.Controls.Add(settings);
                form.Show();
                Func<string, object> field = name => typeof(PerfectPortalSettings).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(settings);
                var tabs = (XtraTabControl)field("perfectPortalTabControl");
                tabs.SelectedTabPage = (XtraTabPage)field("usersTabPage");
                ((GridView)field("usersGridView")).SetRowCellValue(0, "Default", true);
                tabs.SelectedTabPage = (XtraTabPage)field("contactMappingsTabPage");

                // Apply, as the Other Integrations tab saves it.
                settings.DisableDirtyCheck();
                settings.SaveSettings();
                settings.EnableDirtyCheck();

                Assert.Same(users, saved);
                Assert.True(users[0].Default);
            }
        }
    }
}
