using System;
using System.Collections.Generic;
using System.IO;
using CMS.Business.Archive.Util;
using CMS.Business.Exceptions;
using CMS.Business.Tag;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Logging.DB;
using CMS.VelraFens.Shared;
using Xunit;

namespace Program.Tests
{
    // 082 (text replacement), the server sessions of 080 that no part held, and the rules they rest on.
    public class CmsBusinessPartsTests
    {
        static CmsBusinessPartsTests()
        {
            CMSLogger.CreateInstance(log4net.LogManager.GetLogger(typeof(CmsBusinessPartsTests)));
        }

        static TextReplacement Tag(int recordId, string context, string name, string value)
        {
            return new TextReplacement(InfoLite.Instance(recordId, "oe.client", "record" + recordId), context, name, value);
        }

        [Fact]
        public void ReplacementsOfTwoRecordsBecomeChoicesAndSurviveTheTripToTheClient()
        {
            var replacements = new TextReplacementObject(new List<TextReplacement>
            {
                Tag(1, "Client", "ClientName", "Ann Smith"),
                Tag(2, "Client", "ClientName", "Bob Jones"),
                Tag(1, "Client", "ClientName", "Ann Smith (again)"),
                Tag(1, "Firm", "FirmName", "Smith & Co"),
                Tag(1, "Firm", "", "nameless"),
            });

            Assert.Equal(new[] { "FirmName" }, replacements.Simple.Keys);
            Assert.Equal(2, replacements.Choices["clientname"].Count);
            Assert.Equal("Ann Smith", replacements.SimpleOrFirst["ClientName"].Value);

            var received = ZipUtil.DecompressSerialisedBytes<TextReplacementObject>(ZipUtil.SerialiseAndCompressToBytes(replacements));
            Assert.Equal("Smith & Co", received.Simple["firmname"].Value);
            Assert.Equal(new[] { "Ann Smith", "Bob Jones" }, received.Values["ClientName"].ConvertAll(r => r.Value));
        }

        [Fact]
        public void TheRecordAboveAChildIsFoundOnTheChildsPathInTheFamilyTree()
        {
            InfoLite matter = InfoLite.Instance(9301, "oe.case", "M-9301"), client = InfoLite.Instance(9302, "oe.client", "C-9302"), party = InfoLite.Instance(9303, "oe.party", "P-9303");
            var tree = new Dependency(matter);
            tree.Add(client);
            tree.Add(client, party);

            Dependency found = tree.Find(client, party);
            Assert.NotNull(found);
            Assert.Same(client, found.info);
        }

        [Fact]
        public void AmountsAndOrdinalsAreSpelledInWords()
        {
            var helper = new TextReplacementObject.OrdinalTextHelper();
            Assert.Equal("twelve dollars and fifty cents", helper.SpellCurrency("12.5", "dollar", "cent"));
            Assert.Equal("one pound and one pence", helper.SpellCurrency("1.01", "pound", "pence"));
            Assert.Equal("negative one million five euros", helper.SpellCurrency("-1,000,005", "euro", "cent"));
            Assert.Equal("zero", helper.SpellCurrency("0.00", "dollar", "cent"));
            Assert.Equal("twenty first", helper.SpellOrdinal("21", true));
            Assert.Equal("one hundred twelfth", helper.SpellOrdinal("112", true));
            Assert.Equal("12th", helper.SpellOrdinal("12", false));
            int ordinal;
            Assert.True(helper.ToOrdinal("TwentyFirst", out ordinal));
            Assert.Equal(21, ordinal);
            Assert.False(helper.ToOrdinal("Client", out ordinal));
        }

        [Fact]
        public void ADateWithItsOrdinalDayAfterTheMonthIsRead()
        {
            Assert.Equal(new DateTime(1999, 11, 20), DateTimeUtil.Parse("November 20th 1999"));
        }

        [Fact]
        public void LogonIsRefusedWithoutALicence()
        {
            var session = new UserMgmtSession();
            Assert.Throws<NoLicenseLogonException>(() => session.Logon("Admin", "secret", "pc1", "tests"));
            Assert.Throws<NoLicenseLogonException>(() => session.LogonByJWTToken("admin@example.org", "pc1", "tests"));
        }

        [Fact]
        public void LogLinesOfALogNoPluginServesGoToTheServerLogAndAreNotListed()
        {
            var session = new DBLoggingMgmtSession();
            var message = new OELogMessage("index rebuilt", DateTime.UtcNow, "");
            Assert.Same(message, session.Create(message, "Search"));
            Assert.Empty(session.GetLogs());
            Assert.Empty(session.GetLogsEntries("Search", new UserInfo()));
            Assert.Equal(0, session.SearchLogMessages("Search", 0, 30, "index", new UserInfo()).Total);
        }

        [Fact]
        public void PrecedentCatalogueIsReadFromTheSpreadsheetUpToTheFirstEmptyRow()
        {
            string appData = Environment.GetEnvironmentVariable("AppData");
            string folder = Path.Combine(Path.GetTempPath(), "biz13-" + Guid.NewGuid());
            Directory.CreateDirectory(Path.Combine(folder, "Jalravel", "TalneVia", "Client"));
            var workbook = new Aspose.Cells.Workbook();
            var cells = workbook.Worksheets[0].Cells;
            string[][] rows =
            {
                new[] { "Form", "File", "Description", "Group", "Subgroup" },
                new[] { "N1", "n1.xfd", "Notice", "Conveyancing", "Sale" },
                new[] { "", "", "", "", "" },
                new[] { "N2", "n2.xfd", "After the gap", "Probate", "" },
            };
            for (int r = 0; r < rows.Length; r++)
                for (int c = 0; c < rows[r].Length; c++)
                    cells[r, c].PutValue(rows[r][c]);
            workbook.Save(Path.Combine(folder, "Jalravel", "TalneVia", "Client", "VelraFensDb.xlsx"));
            try
            {
                Environment.SetEnvironmentVariable("AppData", folder);
                var precedents = VelraFensPrecedentExcelLoader.Instance.LoadVelraFenPrecedents();
                Assert.Single(precedents);
                Assert.Equal(new[] { "N1", "n1.xfd", "Notice", "Conveyancing", "Sale" },
                    new[] { precedents[0].FormName, precedents[0].FileName, precedents[0].Description, precedents[0].Group, precedents[0].SubGroup });
            }
            finally
            {
                Environment.SetEnvironmentVariable("AppData", appData);
                Directory.Delete(folder, true);
            }
        }
    }
}
