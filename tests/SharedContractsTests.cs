using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.DueDiligence.Shared.DataTypes;
using CMS.EvlaLin.Interface.Utils;
using Xunit;

namespace Program.Tests
{
    // 009 and 074: the due-diligence record of a matter as its model makes it, and the integration
    // dashboard's template package unpacked for its documents.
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
            var attribute = new DataDrivenAttributeModel { Name = name, SqlName = name.ToLower().Replace(" ", "") };
            attribute.Attributes["role"] = role;
            model.AddAttributeModel(attribute);
            model.AddAttributeRole(role, name);
        }

        [Fact]
        public void ChangingAMattersDueDiligenceStatusClearsItsVerification()
        {
            var model = (DataDrivenModel)new DataDrivenCaseAMLInfoDescriptor().MakeModel("oe.caseamlinfo");
            Attribute(model, "Status", "status");
            Attribute(model, "Status Verified", "statusver");

            var record = Assert.IsType<CaseAMLInfo>(model.MakeInstance(false));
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
            var stream = new MemoryStream();
            using (Package package = Package.Open(stream, FileMode.Create))
            {
                PackagePart part = package.CreatePart(new Uri("/word/document.xml", UriKind.Relative), "text/xml");
                using (var writer = new StreamWriter(part.GetStream()))
                    writer.Write("<matter/>");
            }
            stream.Position = 0;

            DirectoryInfo folder = DashboardUtils.ExtractTemplatePackage(stream);

            Assert.Equal("<matter/>", File.ReadAllText(Path.Combine(folder.FullName, "word", "document.xml")));
            Assert.StartsWith(Path.GetTempPath().TrimEnd(Path.DirectorySeparatorChar), folder.FullName);
            folder.Delete(true);
        }
    }
}
