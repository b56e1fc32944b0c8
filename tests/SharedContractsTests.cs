/*
 * Checks shared data types from several areas. These are the due-diligence record a data-driven
 * model creates, a dashboard template package unpacked into a temporary folder, and the index of
 * critical attributes. The others are an address list written through to a record's collection and
 * recommendations turned into text for the bridge and read back. Models and attributes are built
 * in memory, and the critical-attribute test puts its models into the process-wide model cache.
 * The static setup creates the logger and gives the session table an empty dictionary before any
 * test runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using CMS.Aus.Library.DataTypes;
using CMS.Business.Risk;
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.DueDiligence.Shared.DataTypes;
using CMS.EvlaLin.Interface.Utils;
using Xunit;

namespace Program.Tests
{
    // 009, 044, 046, 074, 112: the due-diligence record of a matter as its model makes it, the Office
    // bridge's recommendations as they cross the pipe, the critical
    // attributes the risk views search by, the integration dashboard's template package unpacked for
    // its documents, and an entity's address list over its record's collection.
    [Collection("CMS settings")]
    public class SharedContractsTests
    {
        static SharedContractsTests()
        {
            CMSLogger.CreateInstance(log4net.LogManager.GetLogger(typeof(SharedContractsTests)));
            // As a server started by its master: the sessions it resolves are in its session table.
            SessionTable.Instance.Table = new Dictionary<string, string>();
        }

        static void Attribute(DataDrivenModel model, string name, string role)
        {
            // SqlName is the name in lower case with spaces removed, so "Status Verified" becomes
            // "statusverified".
            var attribute = new DataDrivenAttributeModel { Name = name, SqlName = name.ToLower().Replace(" ", "") };
            // The role is set on the attribute and also registered with the model, so the record
            // can find the attribute by its role.
            attribute.Attributes["role"] = role;
            model.AddAttributeModel(attribute);
            model.AddAttributeRole(role, name);
        }

        [Fact]
        public void ChangingAMattersDueDiligenceStatusClearsItsVerification()
        {
            // MakeModel gives the model for the "oe.caseamlinfo" id; the test then adds the
            // attributes the record reads by role.
            var model = (DataDrivenModel)new DataDrivenCaseAMLInfoDescriptor().MakeModel("oe.caseamlinfo");
            Attribute(model, "Status", "status");
            Attribute(model, "Status Verified", "statusver");

            // IsType checks that MakeInstance produced a CaseAMLInfo before the record is used.
            var record = Assert.IsType<CaseAMLInfo>(model.MakeInstance(false));
            // Verification is set before the status, so the assignment that follows shows that a
            // status change resets it.
            record.CompletedStatusVerified = true;
            record.CompletedStatus = "Complete";

            Assert.Equal("Complete", record.CompletedStatus);
            Assert.False(record.CompletedStatusVerified);
            // With no "level" role the record reads as empty text rather than failing.
            Assert.Equal(string.Empty, record.ToString());
        }

        [Fact]
        public void ADashboardTemplatePackageIsUnpackedPartByPartIntoAFolderOfItsOwn()
        {
            // The package is written into memory, and the stream stays open after the Package is
            // disposed, so it can be rewound and read.
            var stream = new MemoryStream();
            using (Package package = Package.Open(stream, FileMode.Create))
            {
                PackagePart part = package.CreatePart(new Uri("/word/document.xml", UriKind.Relative), "text/xml");
                using (var writer = new StreamWriter(part.GetStream()))
                    writer.Write("<matter/>");
            }
            // Rewind, so extraction reads the package from its start.
            stream.Position = 0;

            DirectoryInfo folder = DashboardUtils.ExtractTemplatePackage(stream);

            // The part's URI path becomes a relative file path under the extracted folder.
            Assert.Equal("<matter/>", File.ReadAllText(Path.Combine(folder.FullName, "word", "document.xml")));
            // The folder is made under the temp path; the trailing separator is trimmed so the
            // prefix matches either way.
            Assert.StartsWith(Path.GetTempPath().TrimEnd(Path.DirectorySeparatorChar), folder.FullName);
            folder.Delete(true);
        }

        [Fact]
        public void OnlyTheAttributesFlaggedCriticalAreIndexedByCategoryModelAndInstance()
        {
            // This model has a category, an instance and one flagged attribute, so it appears
            // under its category.
            var deed = new DataDrivenGenericOneToManyModel("wf.critical.deed") { ModelName = "Critical Deed", Category = "Register", Instance = "Deed" };
            var expiry = new DataDrivenAttributeModel { Name = "Expiry", SqlName = "expiry" };
            expiry.Attributes["criticalattribute"] = "True";
            deed.AddAttributeModel(expiry);
            // Notes has no criticalattribute flag, so it must not be indexed.
            deed.AddAttributeModel(new DataDrivenAttributeModel { Name = "Notes", SqlName = "notes" });
            // This model has a flagged attribute but no category.
            var uncategorised = new DataDrivenGenericOneToManyModel("wf.critical.loose") { ModelName = "Critical Loose" };
            var loose = new DataDrivenAttributeModel { Name = "Due", SqlName = "due" };
            loose.Attributes["criticalattribute"] = "True";
            uncategorised.AddAttributeModel(loose);
            // The loader is process-wide, so it is replaced only when some other kind is set.
            if (!(ModelLoaderFactory.Instance.Loader is CMS.Business.DataDriven.Schema.XMLSchemaManager.ServerSideModelLoader))
                ModelLoaderFactory.Instance.Loader = new CMS.Business.DataDriven.Schema.XMLSchemaManager.ServerSideModelLoader();
            DDMdlCache.Instance.AddOrUpdateModel(deed);
            DDMdlCache.Instance.AddOrUpdateModel(uncategorised);

            var critical = CriticalAttributesController.Instance;

            // Of the deed's two attributes, only the flagged Expiry is listed.
            Assert.Equal(new[] { "Expiry" }, critical.CriticalAttributesByModelId("wf.critical.deed").Select(a => a.Name));
            Assert.Contains(expiry, critical.CriticalAttributesByCategory("Register"));
            // CriticalTypes maps a category to the instance names of its models.
            Assert.Equal(new[] { "Deed" }, critical.CriticalTypes["Register"]);
            // A model with no category gives no critical attributes, even when one of its
            // attributes is flagged.
            Assert.Empty(critical.CriticalAttributesByModelId("wf.critical.loose"));
        }

        [Fact]
        public void AnEntitysAddressListWritesItsAddedAndRemovedAddressesThroughToTheRecordsCollection()
        {
            var model = new DataDrivenGenericOneToManyModel("wf.address") { ModelName = "WF Address" };
            model.AddAttributeModel(new DataDrivenAttributeModel { Name = "Street", SqlName = "street" });
            var first = (IDataDrivenOneToManyInfo)model.MakeInstance(false);
            var second = (IDataDrivenOneToManyInfo)model.MakeInstance(false);
            // The record's collection starts with the first address; 7 goes to the collection's
            // constructor.
            var stored = new OneToManyCollection(7) { first };

            // The list wraps the collection, so its edits go straight to it.
            var addresses = new EntityAddressList(stored);
            addresses.Add(new EntityAddress(second));
            // Removing index 0 drops the first record, leaving only the second in the stored
            // collection.
            addresses.RemoveAt(0);

            Assert.Equal(new[] { second }, stored);
            // The wrapper's Target is the same record object, not a copy.
            Assert.Same(second, addresses[0].Target);
        }

        [Fact]
        public void RecommendationsCrossTheOfficeBridgeAsTextAndComeBackWhole()
        {
            // A nested folder checks that children survive the round trip.
            var folder = new CMS.Ui.Office.AddIns.Folder { Id = 12, Name = "Correspondence" };
            folder.Children.Add(new CMS.Ui.Office.AddIns.Folder { Id = 13, Name = "Emails" });
            var sent = new List<CMS.Ui.Office.AddIns.Recommendation> { new CMS.Ui.Office.AddIns.Recommendation { Id = 4, Strength = CMS.Ui.Office.AddIns.RecommendationStrength.Certain, Folder = folder } };
            sent[0].Information["Reference"] = "ABC/1";

            // ToString turns the list into text and FromString rebuilds it from that text, as
            // happens across the pipe.
            var received = CMS.Ui.Office.AddIns.BridgeUtil.FromString<List<CMS.Ui.Office.AddIns.Recommendation>>(CMS.Ui.Office.AddIns.BridgeUtil.ToString(sent));

            Assert.Equal(4, received[0].Id);
            Assert.Equal(CMS.Ui.Office.AddIns.RecommendationStrength.Certain, received[0].Strength);
            Assert.Equal("Emails", received[0].Folder.Children[0].Name);
            Assert.Equal("ABC/1", received[0].Information["Reference"]);
            // A reply that carries a document type declaration is refused, not processed.
            Assert.Throws<System.Runtime.Serialization.SerializationException>(() => CMS.Ui.Office.AddIns.BridgeUtil.FromString<bool>("<!DOCTYPE x []><boolean xmlns=\"http://schemas.microsoft.com/2003/10/Serialization/\">true</boolean>"));
        }
    }
}
