using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using CMS.Business.Archive;
using CMS.Business.Configuration;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Schema;
using CMS.Business.Doc.Impl;
using CMS.Business.Tag;
using CMS.Business.Tag.Language;
using CMS.Business.Tags;
using CMS.Business.Util;
using NPOI.XWPF.UserModel;
using Xunit;

namespace Program.Tests
{
    // 053: the template tag language and document assembly of Word templates through the
    // Aspose.Words stand-in; text replacements trimmed to a template's tags. The tag profiles are
    // found as plugins in 053's library, the settings that the interpreters read from the server
    // come from 080's configuration session, published here as the server publishes it.
    [Collection("CMS settings")]
    public class TagLanguageTests
    {
        static readonly IDataDrivenModel DocumentModel;

        // Documents are told apart by id (their preprocessed copies are kept under it).
        static int nextId = new Random(Guid.NewGuid().GetHashCode()).Next(1000, int.MaxValue / 2);

        static TagLanguageTests()
        {
            CMSLogger.CreateInstance(log4net.LogManager.GetLogger(typeof(TagLanguageTests)));
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            ChannelServices.RegisterChannel(new TcpChannel(new Hashtable { { "name", "tag053" }, { "port", port } }, null, null), false);
            SessionResolver.RegisterAndPublish(typeof(ConfigurationRemoteMgmtSession), "CMS.ConfigurationMgmtSession", WellKnownObjectMode.Singleton);
            SessionTable.Instance.Table = new Dictionary<string, string> { { "ConfigurationMgmtSession", "tcp://localhost:" + port + "/CMS.ConfigurationMgmtSession" } };
            // The server's settings session is resolved once, on first use; a test of another class
            // may have resolved it first against its own session table, so it is resolved again here.
            typeof(CMS.Config.CMSConfigurationSettings).GetField("remoteAppSettings", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, null);
            Assert.NotNull(CMS.Config.CMSConfigurationSettings.RemoteAppSettings);

            // As on the server: the models are loaded, the document model among them.
            ModelLoaderFactory.Instance.Loader = new XMLSchemaManager.ServerSideModelLoader();
            DocumentModel = new DataDrivenDocumentDescriptor().MakeModel(KnownDataDrivenEntities.DOCUMENT);
            DDMdlCache.Instance.AddOrUpdateModel(DocumentModel);
        }

        static string Template(params string[] paragraphs)
        {
            var folder = Path.Combine(Path.GetTempPath(), "tag053-" + Guid.NewGuid());
            Directory.CreateDirectory(folder);
            var file = Path.Combine(folder, "letter.docx");
            var document = new XWPFDocument();
            foreach (var paragraph in paragraphs)
                document.CreateParagraph().CreateRun().SetText(paragraph);
            using (var stream = File.Create(file))
                document.Write(stream);
            return file;
        }

        static string[] Paragraphs(string file)
        {
            using (var stream = File.OpenRead(file))
                return new XWPFDocument(stream).Paragraphs.Select(p => p.Text).ToArray();
        }

        static DocumentInfo Document(string file)
        {
            var documentInfo = new DocumentInfo(DocumentModel, null);
            documentInfo.Name = Path.GetFileName(file);
            documentInfo.ID = System.Threading.Interlocked.Increment(ref nextId);
            return documentInfo;
        }

        // As the Word handler reads a template's tags: the interpreter plugins over each paragraph.
        static List<ITag> Interpret(DocumentInfo documentInfo, string file)
        {
            return new TagDocumentInterpreterManager(new Dictionary<int, List<ITag>>(), documentInfo).Interpret(file);
        }

        static void SetValue(IEnumerable<ITag> tags, string name, string value)
        {
            foreach (var tag in tags)
            {
                if (string.Equals(tag.Name, name, StringComparison.OrdinalIgnoreCase))
                    tag.Value = value;
                if (tag.Tags != null)
                    SetValue(tag.Tags, name, value);
            }
        }

        [Fact]
        public void TemplateTagsAreReadWithTheirFormattingDefaultsAndIfFormulas()
        {
            string file = Template("Dear <ClientName format[upper]>,", "Re: <MatterRef default[to follow]>", "Your matter is <IF 'Status' = \"Open\" ? active : closed>.");
            List<ITag> tags = Interpret(Document(file), file);

            var client = (PrimitiveTag)tags.Single(t => t.Name == "ClientName");
            Assert.Equal("format[upper]", client.Formatting);
            Assert.Equal("to follow", tags.Single(t => t.Name == "MatterRef").Value);
            var ifTag = (IfTag)tags.Single(t => t.Profile == TagProfile.If);
            Assert.Equal("'Status' = \"Open\"", ifTag.Formula);
            Assert.Equal(new[] { "Status" }, ifTag.Tags.Select(t => t.Name).ToArray());
            Assert.Contains(tags, t => t.Name == "Status" && t.Profile == TagProfile.Simple);
        }

        [Fact]
        public void AnIfWhoseFormulaIsNoComparisonIsReportedAndNotRead()
        {
            string file = Template("Your matter is <IF Status ? active : closed>.");
            var manager = new TagDocumentInterpreterManager(new Dictionary<int, List<ITag>>(), Document(file));
            List<ITag> tags = manager.Interpret(file);

            Assert.DoesNotContain(tags, t => t.Profile == TagProfile.If);
            Assert.Contains(manager.CompilerOutput, o => o.OutputType == CompilerOutputType.Error && o.Message.Contains("IF Status"));
        }

        [Fact]
        public void ADamagedTemplateIsLeftInPlace()
        {
            string file = Template("Dear <ClientName>,");
            byte[] whole = File.ReadAllBytes(file);
            File.WriteAllBytes(file, whole.Take(whole.Length / 2).ToArray());

            Assert.Empty(Interpret(Document(file), file));
            Assert.True(File.Exists(file));
        }

        [Fact]
        public void AssemblyPutsTheValuesInTheTemplateFormattedAndTheDecidedBranchOfAnIf()
        {
            string file = Template("Dear <ClientName format[upper]>,", "Your matter is <IF 'Status' = \"Open\" ? active : closed>.");
            DocumentInfo documentInfo = Document(file);
            List<ITag> tags = Interpret(documentInfo, file);
            SetValue(tags, "ClientName", "Ms Smith");
            SetValue(tags, "Status", "Open");
            ((IfTag)tags.Single(t => t.Profile == TagProfile.If)).Decision = true;

            Assert.True(new DocumentAssemblyAsposeWordsFileTypeHandler().DoTextSubstitution(ref file, documentInfo, tags));
            Assert.Equal(new[] { "Dear MS SMITH,", "Your matter is active." }, Paragraphs(file));

            string other = Template("Your matter is <IF 'Status' = \"Open\" ? active : closed>.");
            DocumentInfo otherInfo = Document(other);
            List<ITag> otherTags = Interpret(otherInfo, other);
            Assert.True(new DocumentAssemblyAsposeWordsFileTypeHandler().DoTextSubstitution(ref other, otherInfo, otherTags));
            Assert.Equal(new[] { "Your matter is closed." }, Paragraphs(other));
        }

        [Fact]
        public void AForeachRangeListedAsItemsKeepsEachListedItem()
        {
            var collection = new Dictionary<InfoLite, TextReplacementObject>();
            for (int id = 1; id <= 5; id++)
            {
                InfoLite party = InfoLite.Instance(id, "oe.party", "Party " + id);
                collection[party] = new TextReplacementObject(party);
            }

            var ranged = ForeachTagHelper.GetCollectionRange("1,3,5", new List<string> { "Party" }, collection);

            Assert.Equal(new[] { 1, 3, 5 }, ranged.Keys.Select(k => k.infoId).ToArray());
        }

        [Fact]
        public void ReplacementsAreTrimmedToTheTagsATemplateUsesWithTheOrdinals()
        {
            var replacements = new TextReplacementObject(InfoLite.Instance(5, "oe.case", "M-42"));
            foreach (var pair in new[] { "ClientName:Ms Smith", "Status:Open", "MatterRef:M-42", "PartyOrdinalNumber:1" })
            {
                string[] parts = pair.Split(':');
                replacements.Add(new TextReplacement(InfoLite.Instance(5, "oe.case", "M-42"), string.Empty, parts[0], parts[1]));
            }
            string file = Template("Dear <ClientName>,", "Your matter is <IF 'Status' = \"Open\" ? active : closed>.");
            List<ITag> tags = Interpret(Document(file), file);

            TextReplacementObject trimmed = TextReplacementManager.Trim(replacements, tags);

            Assert.Equal(new[] { "ClientName", "PartyOrdinalNumber", "Status" }, trimmed.Values.Keys.OrderBy(k => k).ToArray());
            Assert.Equal("Ms Smith", trimmed.Values["ClientName"].Single().Value);
            Assert.Same(replacements, TextReplacementManager.Trim(replacements, null));
            Assert.Empty(TextReplacementManager.Trim(replacements, new List<ITag>()).Values);
        }
    }
}
