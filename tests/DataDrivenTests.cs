using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using CMS.Business.DataDriven.Case;
using CMS.Business.DataDriven.Schema;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Descriptor;
using CMS.Business.DataDriven.Persistence;
using CMS.Business.Exceptions;
using CMS.Business.Tag;
using CMS.Business.User;
using CMS.Business.Util;
using Xunit;

namespace Program.Tests
{
    // The data-driven engine (036) and the models of 055: models built by their descriptors from
    // definitions, records read through the SQL type factories, and the tables the models need.
    [Collection("CMS settings")]
    public class DataDrivenTests
    {
        const string Factories = "CMS.Business.DataDriven.Persistence.{0}SqlTypeFactory,CMSDataDrivenServerLibrary";

        static DataDrivenTests()
        {
            CMSLogger.CreateInstance(log4net.LogManager.GetLogger(typeof(DataDrivenTests)));
            // As a server started by its master: the sessions it resolves are in its session table.
            SessionTable.Instance.Table = new Dictionary<string, string>();
        }

        static int index;

        static DataDrivenAttributeModel Attribute(string name, string sqlName, string type, string size = "", string role = null)
        {
            var model = new DataDrivenAttributeModel { Name = name, SqlName = sqlName, SqlSize = size, Index = index++ };
            if (type != null)
                model.SqlClass = new SqlClass(string.Format(Factories, type));
            if (role != null)
                model.Attributes["role"] = role;
            return model;
        }

        static IDataDrivenAttribute Value(DataDrivenAttributeModel model, object value)
        {
            return new DataDrivenAttribute(model, null) { Value = value };
        }

        static DataDrivenModel WatchedDocumentModel(bool withIdRole)
        {
            var model = (DataDrivenModel)new DataDrivenWatchedDocumentDescriptor().MakeModel("oe.watcheddoc");
            model.ModelName = "Watched Document";
            model.SqlName = "dd_watcheddoc";
            model.AddAttributeModel(Attribute("ID", "id", "PrimaryKey"));
            model.AddAttributeModel(Attribute("Status", "status", "Int"));
            model.AddAttributeModel(Attribute("Date Of Update", "updated", "DateTime"));
            model.AddAttributeRole(WatchedDocumentAttributeRoles.STATUS, "Status");
            model.AddAttributeRole(WatchedDocumentAttributeRoles.DATEOFUPDATE, "Date Of Update");
            if (withIdRole)
                model.AddAttributeRole(DataDrivenModel.ID_ROLE, "ID");
            return model;
        }

        [Fact]
        public void AWatchedDocumentModelMadeByItsDescriptorReadsARecordThroughItsTypeFactories()
        {
            DataDrivenModel model = WatchedDocumentModel(true);
            Assert.True(model.ModelFacade.ValidateModel(model));
            Assert.Equal("Watched Document:Status", model.GetAttributeModel("Status").Identifier);

            var updated = new DateTime(2024, 3, 1, 9, 30, 0, DateTimeKind.Utc);
            var info = (WatchedDocumentInfo)model.MakeInstance(false);
            info.InfoReader = new ConcurrentDictionary<string, object>(new Dictionary<string, object>
            {
                { "dd_watcheddoc.ID", 42 }, { "dd_watcheddoc.id", 42 },
                { "dd_watcheddoc.status", 1 }, { "dd_watcheddoc.updated", DateTimeUtil.ToDecimal(updated) },
            });

            Assert.Equal(42, info.ID);
            Assert.Equal("NotHeld", info.Status);
            Assert.Equal(updated, info.DateOfUpdate);
        }

        [Fact]
        public void ARecordReadFromItsRowAgainEndsItsUpdate()
        {
            var info = (WatchedDocumentInfo)WatchedDocumentModel(true).MakeInstance(false);
            for (int load = 0; load < 2; load++)
                info.InfoReader = new ConcurrentDictionary<string, object>(new Dictionary<string, object>
                {
                    { "dd_watcheddoc.ID", 42 }, { "dd_watcheddoc.id", 42 }, { "dd_watcheddoc.status", 1 + load },
                    { "dd_watcheddoc.updated", DateTimeUtil.ToDecimal(new DateTime(2024, 3, 1, 0, 0, 0, DateTimeKind.Utc)) },
                });

            Assert.False(info.Updating);
            Assert.False(info.DBUpdating);
            Assert.DoesNotContain(info.Attributes, a => a.IsDirty);
        }

        [Fact]
        public void AModelAddedOrRemovedWhileRunningCountsInTheNameCheck()
        {
            IModelLoader loader = ModelLoaderFactory.Instance.Loader;
            ModelLoaderFactory.Instance.Loader = new XMLSchemaManager.ServerSideModelLoader();
            var model = new DataDrivenGenericOneToManyModel("tests.namecheck") { ModelName = "Name Check", SqlName = "dd_namecheck" };
            DDMdlCache.Instance.AddOrUpdateModel(model);
            bool added = DDMdlCache.Instance.ModelOrSqlExists("Name Check", "dd_othername");
            DDMdlCache.Instance.RemoveModel(model, 0);
            ModelLoaderFactory.Instance.Loader = loader;

            Assert.True(added);
            Assert.False(DDMdlCache.Instance.ModelOrSqlExists("Name Check", "dd_namecheck"));
        }

        [Fact]
        public void AModelIsRefusedWithoutAnIdRoleAndARoleHoldsOneAttribute()
        {
            DataDrivenModel model = WatchedDocumentModel(false);
            Assert.False(model.ModelFacade.ValidateModel(model));

            model.AddAttributeRole(DataDrivenModel.ID_ROLE, "No Such Attribute");
            Assert.False(model.ModelFacade.ValidateModel(model));
            Assert.Throws<CMSException>(() => model.AddAttributeRole(DataDrivenModel.ID_ROLE, "ID"));
        }

        [Fact]
        public void FactoriesTurnValuesIntoSqlParametersAndBack()
        {
            var flag = Attribute("Flag", "flag", "Bool");
            Assert.Equal(true, new BoolSqlTypeFactory().ToSqlParameter(Value(flag, "1")).Value);
            Assert.Equal(false, new BoolSqlTypeFactory().ToSqlParameter(Value(flag, null)).Value);
            flag.DefaultValue = "True";
            Assert.Equal(true, new BoolSqlTypeFactory().ToSqlParameter(Value(flag, null)).Value);
            Assert.Equal(false, new BoolSqlTypeFactory().FromSqlObject(DBNull.Value, null));

            var colour = Attribute("Colour", "colour", "Enum");
            colour.SqlClass.Attributes["elements"] = "Red; Green";
            Assert.Equal(1, new EnumSqlTypeFactory().ToSqlParameter(Value(colour, "green")).Value);
            Assert.Equal(-1, new EnumSqlTypeFactory().ToSqlParameter(Value(colour, "Blue")).Value);

            var tags = Attribute("Tags", "tags", "StringList", "200");
            Assert.Equal("a;b", new StringListSqlTypeFactory().ToSqlParameter(Value(tags, new List<string> { "b", "a" })).Value);
            Assert.Equal(new List<string> { "x", "y" }, new StringListSqlTypeFactory().ToDefaultValue("x;y"));

            var amount = Attribute("Amount", "amount", "Decimal", "10.3");
            var parameter = new DecimalSqlTypeFactory().ToSqlParameter(Value(amount, "not a number"));
            Assert.Equal(new object[] { (byte)10, (byte)3, 0m }, new object[] { parameter.Precision, parameter.Scale, parameter.Value });

            var when = Attribute("When", "whenat", "DateTime");
            var date = new DateTime(2023, 12, 31, 23, 59, 0, DateTimeKind.Utc);
            object stored = new DateTimeSqlTypeFactory().ToSqlParameter(Value(when, date)).Value;
            Assert.Equal(date, new DateTimeSqlTypeFactory().FromSqlObject(stored, null));
            Assert.Equal(0, new DateTimeSqlTypeFactory().ToSqlParameter(Value(when, "tomorrow")).Value);

            var note = Attribute("Note", "note", "String", "5000");
            Assert.Contains("nvarchar (MAX)", new StringSqlTypeFactory().ToCreateString(note));
            Assert.Equal(string.Empty, new StringSqlTypeFactory().ToSqlParameter(Value(note, null)).Value);
            Assert.Throws<ArgumentException>(() => new StringSqlTypeFactory().ToCreateString(Attribute("Bad", "bad", "String")));
        }

        [Fact]
        public void ANoteLongerThanFourThousandCharactersIsSentWhole()
        {
            var note = Attribute("Note", "note", "String", "5000");
            Assert.Equal(-1, new StringSqlTypeFactory().ToSqlParameter(Value(note, new string('x', 4500))).Size);
        }

        [Fact]
        public void ADecimalWithNoSizeGetsTheColumnOfItsParametersDefaultPrecision()
        {
            Assert.Equal(" [fee] decimal (12, 0) not null default(0)", new DecimalSqlTypeFactory().ToCreateString(Attribute("Fee", "fee", "Decimal")));
        }

        [Fact]
        public void AModelsTableIsCreatedWholeOrGetsOnlyTheColumnsItLacks()
        {
            var model = new DataDrivenModel("oe.phone");
            model.ModelName = "Phone";
            model.SqlName = "dd_phone";
            model.AddAttributeModel(Attribute("ID", "id", "PrimaryKey"));
            model.AddAttributeModel(Attribute("Number", "number", "String", "50"));
            model.AddAttributeModel(Attribute("Mobile", "mobile", "Bool"));
            model.AddAttributeModel(Attribute("Label", "", "String", "20"));
            model.AddAttributeModel(Attribute("Shown", "shown", null));

            Assert.Equal(new List<string> { "CREATE TABLE [dd_phone] ( [id] int primary key not null default(-1), [number] nvarchar (50) not null default(''), [mobile] bit not null default(0))" },
                XMLSchemaDatabaseManager.SchemaStatements(model, new List<string>()));

            Assert.Equal(new List<string> { "alter table [dd_phone] add [mobile] bit not null default(0)" },
                XMLSchemaDatabaseManager.SchemaStatements(model, new List<string> { "ID", "Number" }));
            Assert.Empty(XMLSchemaDatabaseManager.SchemaStatements(model, new List<string> { "id", "number", "mobile" }));
        }

        [Fact]
        public void AFormattedReferenceColumnIsTextWhetherItsTableIsCreatedOrAltered()
        {
            var model = new DataDrivenModel("oe.deed");
            model.SqlName = "dd_deed";
            var reference = Attribute("Deed Ref", "deedref", "AutoRefString", "30");
            var factory = new AutoRefStringSqlTypeFactory();

            Assert.Equal("alter table [dd_deed] add [deedref] [NVarChar] (30) not null default('')", factory.ToUpdateString(model, reference));
            Assert.Equal(" [deedref] [NVarChar] (30) not null default('')", factory.ToCreateString(reference));
        }

        [Fact]
        public void AnAttributeSavedAgainUnderItsNameReplacesTheOldOneInTheModelsList()
        {
            var model = new DataDrivenModel("oe.phone");
            model.ModelName = "Phone";
            model.AddAttributeModel(Attribute("Number", "number", "String", "50"));
            Assert.Equal("number", Assert.Single(model.AttributeModels).SqlName);

            model.AddAttributeModel(Attribute("Number", "phonenumber", "String", "50"), true);
            Assert.Equal("phonenumber", Assert.Single(model.AttributeModels).SqlName);
        }

        public class RefusingServerHook : ADDCrudHook, IDDServerCrudHook
        {
            public override bool PreCreateHook(IDataDrivenInfo ddInfo, CMS.Business.User.IUserInfo userInfo) { return false; }
        }

        [Fact]
        public void AServerHookStillRefusesACreateAfterTheScreensHooksRanFirst()
        {
            var model = new DataDrivenGenericOneToManyModel("oe.hooked") { ModelName = "Hooked" };
            model.HookClasses.Add(new ClassInitialiser { ClassName = typeof(RefusingServerHook).AssemblyQualifiedName });
            IDataDrivenInfo record = model.MakeInstance(false);

            // The class is no screen hook, so the screens' run passes it by.
            Assert.True(CMS.Ui.DataDriven.Hooks.DDHooksHelper.RunPreCreateHooks(record, null, typeof(IDDGuiCrudHook)));
            Assert.False(CMS.Ui.DataDriven.Hooks.DDHooksHelper.RunPreCreateHooks(record, null, typeof(IDDServerCrudHook)));
        }

        const string CaseSchema = @"<?xml version=""1.0"" encoding=""utf-8""?>
<ddmodels>
  <ddmodel name=""Conveyancing"" id=""oe.conveyancing"">
    <category value=""Property"" /><instance value=""Sale"" /><sqlname value=""dd_conveyancing"" />
    <attribute role=""ID""><name value=""ID"" /><sqlname value=""id"" /><sqlclass value=""CMS.Business.DataDriven.Persistence.PrimaryKeySqlTypeFactory,CMSDataDrivenServerLibrary"" /></attribute>
    <attribute role=""Name""><name value=""Matter Name"" /><sqlname value=""mattername"" /><sqlsize value=""100"" /><sqlclass value=""CMS.Business.DataDriven.Persistence.StringSqlTypeFactory,CMSDataDrivenServerLibrary"" /></attribute>
    <attribute role=""Reference""><name value=""Our Ref"" /><sqlname value=""ourref"" /><sqlsize value=""20"" /><sqlclass value=""CMS.Business.DataDriven.Persistence.StringSqlTypeFactory,CMSDataDrivenServerLibrary"" /></attribute>
  </ddmodel>
</ddmodels>";

        const string PhoneSchema = @"<?xml version=""1.0"" encoding=""utf-8""?>
<ddmodels>
  <ddmodel name=""Phone"" id=""oe.phone"" descriptor=""CMS.Business.DataDriven.DataDrivenEntityDescriptor,CMSDataDrivenServerLibrary"">
    <sqlname value=""dd_phone"" />
    <attribute role=""ID""><name value=""ID"" /><sqlname value=""id"" /><sqlclass value=""CMS.Business.DataDriven.Persistence.PrimaryKeySqlTypeFactory,CMSDataDrivenServerLibrary"" /></attribute>
  </ddmodel>
</ddmodels>";

        const string PhonePartial = @"<?xml version=""1.0"" encoding=""utf-8""?>
<partial.ddmodels>
  <partial.ddmodel name=""Phone"">
    <attribute><name value=""Number"" /><sqlname value=""number"" /><sqlsize value=""30"" /><sqlclass value=""CMS.Business.DataDriven.Persistence.StringSqlTypeFactory,CMSDataDrivenServerLibrary"" /></attribute>
  </partial.ddmodel>
</partial.ddmodels>";

        static string SchemaFolder(params string[] files)
        {
            string folder = Path.Combine(Path.GetTempPath(), "ddschema" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            for (int i = 0; i < files.Length; i += 2)
                File.WriteAllText(Path.Combine(folder, files[i]), files[i + 1]);
            return folder;
        }

        [Fact]
        public void SchemaFilesLoadAsCaseAndOneToManyModelsWithTheirPartialAttributes()
        {
            string folder = SchemaFolder("Conveyancing.schema.xml", CaseSchema, "Phone.schema.xml", PhoneSchema, "PhoneExtra.schema.xml", PhonePartial);
            XMLSchemaManager.Instance.Load(folder, true);

            var conveyancing = XMLSchemaManager.Instance.SchemaDefinitions["Conveyancing"] as DataDrivenCaseModel;
            Assert.NotNull(conveyancing);
            Assert.Equal(new[] { "Property", "Sale", "Our Ref" }, new[] { conveyancing.Category, conveyancing.Instance, conveyancing.AttributeRoles[DataDrivenCaseModel.REFERENCE_ROLE] });

            var phone = XMLSchemaManager.Instance.SchemaDefinitions["Phone"];
            Assert.IsType<DataDrivenGenericOneToManyModel>(phone);
            Assert.Equal(new List<string> { "alter table [dd_phone] add [number] nvarchar (30) not null default('')" },
                XMLSchemaDatabaseManager.SchemaStatements(phone, new List<string> { "id" }));
        }

        [Fact]
        public void ACopyOfARecordWhoseChildPointsBackToItStopsAtTheLoop()
        {
            var model = new DataDrivenGenericOneToManyModel("oe.loopnote") { ModelName = "Loop Note" };
            model.AddAttributeModel(new DataDrivenAttributeModel { Name = "Other", SqlName = "other" });
            DesktopJobsTests.Cache(model);
            IDataDrivenInfo parent = model.MakeInstance(false), child = model.MakeInstance(false);
            parent.ID = 5;
            child.ID = 6;
            parent["Other"].Value = child;
            child["Other"].Value = parent;

            IDataDrivenInfo root = OneToManyHelper.CloneAll(parent), copy = (IDataDrivenInfo)root["Other"].Value;
            Assert.Equal(InfoBase.INVALID_ID, copy.ID);
            Assert.Same(root, copy["Other"].Value);
        }

        [Fact]
        public void ACollectionHoldingOneUnsavedItemTwiceDiffersFromOneHoldingItAndAnother()
        {
            var model = new DataDrivenGenericOneToManyModel("oe.twicenote") { ModelName = "Twice Note" };
            IDataDrivenInfo p = model.MakeInstance(false), q = model.MakeInstance(false);
            Assert.False(new OneToManyCollection(7) { p, p } == new OneToManyCollection(7) { p, q });
        }

        [Fact]
        public void APairedElementIsTakenAtTheSelectedElementsPlaceWhenThePairsRepeatAnItem()
        {
            var model = new DataDrivenGenericOneToManyModel("oe.addressee") { ModelName = "Addressee" };
            foreach (string[] list in new[] { new[] { "Title", "Mr;Mrs;Ms;Dr" }, new[] { "Salutation", "Sir;Madam;Madam;Sir" } })
            {
                var attribute = new DataDrivenAttributeModel { Name = list[0], UiControl = new UIControl("CMS.Ui.DataDriven.Render.ComboTypeRenderer") };
                attribute.UiControl.Attributes["datasource"] = "addressee." + list[0];
                attribute.UiControl.Attributes["elements"] = list[1];
                model.AddAttributeModel(attribute);
            }
            IDataDrivenInfo info = model.MakeInstance(false);
            info["Title"].Value = "Dr";
            info["Salutation"].Value = "Sir or Madam";
            var formatter = new PairElementsIndexFormatter();
            formatter.AddAttributes(new System.Collections.ArrayList { new CMS.Business.DataDriven.Attribute("Title", new AttributeProperties()) });

            using (StandInServer.Serve("ElementsDataSourceMgmtSession", call => string.Empty))
                Assert.Equal("Sir", formatter.Format(info, info["Salutation"]));
        }

        [Fact]
        public void ADateAndTimeOfAnItemReachedUnderTwoContextsIsShownInTheUsersZoneOnceUnderEach()
        {
            var model = new DataDrivenGenericOneToManyModel("oe.hearingnote") { ModelName = "Hearing Note" };
            var heardAt = new DataDrivenAttributeModel { Name = "Heard At", UiControl = new UIControl("CMS.Ui.DataDriven.Render.DateTypeRenderer") };
            heardAt.UiControl.Attributes["timeformat"] = "HH:mm";
            heardAt.Replacements["HeardAt"] = new ReplacementTag { Tag = "HeardAt" };
            model.AddAttributeModel(heardAt);
            var item = (IDataDrivenOneToManyInfo)model.MakeInstance(false);
            item.ID = 8;
            var at = new DateTime(2024, 3, 1, 9, 0, 0);
            item["Heard At"].Value = at;
            TimeZoneInfo zone = TimeZoneInfo.CreateCustomTimeZone("Two Ahead", TimeSpan.FromHours(2), "Two Ahead", "Two Ahead");
            var state = new TextReplacementState(item, new UserInfo(1, "user1", "", "Test Run", "", "", zone, "U", true));
            var replacements = new TextReplacementObject(InfoLite.Instance(item));

            var controller = new TextReplacementControllerBase();
            controller.GetOne2ManyTextReplacements(state, "First", item, OneToManyReplacementAlignment.None, ref replacements);
            controller.GetOne2ManyTextReplacements(state, "Second", item, OneToManyReplacementAlignment.None, ref replacements);

            string once = TimeZoneInfo.ConvertTime(at, zone).ToString();
            Assert.Equal(once, replacements.Values["FirstHeardAt"][0].Value);
            Assert.Equal(once, replacements.Values["SecondHeardAt"][0].Value);
        }

        [Fact]
        public void ACaseSchemaWithoutAReferenceRoleIsRefused()
        {
            string folder = SchemaFolder("Conveyancing.schema.xml", CaseSchema.Replace(@"role=""Reference""", ""));
            Assert.Throws<CMSException>(() => XMLSchemaManager.Instance.Load(folder, true));
        }
    }
}
