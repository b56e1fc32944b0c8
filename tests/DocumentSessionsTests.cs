using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using CMS.Business.Archive;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Schema;
using CMS.Business.Doc;
using CMS.Business.Doc.Impl;
using CMS.Business.Doc.Transfer;
using CMS.Business.Exceptions;
using CMS.Business.Tag.Language;
using CMS.Business.Util;
using CMS.Config;
using NPOI.HPSF;
using NPOI.POIFS.FileSystem;
using NPOI.XWPF.UserModel;
using Xunit;

namespace Program.Tests
{
    // 058: the server's document sessions, as far as they run without SQL Server.
    [Collection("CMS settings")]
    public class DocumentSessionsTests
    {
        static DocumentSessionsTests()
        {
            CMSLogger.CreateInstance(log4net.LogManager.GetLogger(typeof(DocumentSessionsTests)));
            // As a server started by its master: the sessions it resolves are in its session table.
            SessionTable.Instance.Table = new Dictionary<string, string>();
        }

        // A document of a model with the attributes the archive reads.
        static IDocumentInfo Document(int id, string name, int version)
        {
            var model = new DataDrivenModel("oe.doc.archive058");
            int index = 0;
            foreach (string role in new[] { KnownDocumentAttributeRoles.FSID, KnownDocumentAttributeRoles.INFOID, KnownDocumentAttributeRoles.VERSION })
            {
                model.AddAttributeModel(new DataDrivenAttributeModel { Name = role, SqlName = role.Replace(".", ""), Index = index++ });
                model.AddAttributeRole(role, role);
            }
            return new DocumentInfo(model, id, 0, 0, name, 4, 77, 0, DateTime.UtcNow, DateTime.UtcNow,
                InfoBase.INVALID_ID, InfoBase.INVALID_ID, InfoBase.INVALID_ID, string.Empty, 0, string.Empty, version, 0, null, false);
        }

        // The archive helpers read their roots once, so they are set as DocumentFilesTests sets them.
        public DocumentSessionsTests()
        {
            new DocumentFilesTests();
        }

        // A client's upload is put together in the transfer folder from its portions, and a download hands
        // the file back in the portion size that cms.file.transfer.portion sets.
        [Fact]
        public void AnUploadIsPutTogetherFromItsPortionsAndDownloadedInTheConfiguredPortions()
        {
            string folder = Path.Combine(Path.GetTempPath(), "ft058-" + Guid.NewGuid().ToString("N"));
            CMSConfigurationSettings.AppSettings["cms.file.transfer.folder"] = folder;
            CMSConfigurationSettings.AppSettings["cms.file.transfer.portion"] = "4";
            var session = new FileTransferMgmtSession();
            Assert.True(session.ComponentStartupPhase1());

            IFileUpload upload = session.Upload();
            Assert.True(upload.UploadNextPortion(Encoding.ASCII.GetBytes("brief ")));
            Assert.True(upload.UploadNextPortion(Encoding.ASCII.GetBytes("text")));
            Assert.True(upload.Close());
            string file = upload.FTContext.UniqueName;
            Assert.Equal(folder, Path.GetDirectoryName(file));
            Assert.Equal("brief text", File.ReadAllText(file));

            IFileDownload download = session.Download(file);
            var portions = new List<string>();
            for (byte[] portion = download.GetNextPortion(); portion.Length > 0; portion = download.GetNextPortion())
                portions.Add(Encoding.ASCII.GetString(portion));
            download.Release();
            Assert.Equal(new[] { "brie", "f te", "xt" }, portions);

            Assert.Throws<CMSException>(() => session.Download(Path.Combine(folder, "missing.doc")));
            Directory.Delete(folder, true);
        }

        // A folder needs its profile (or parent) and a name of at most 200 characters, and a folder path
        // something to find, before anything is looked up or stored.
        [Fact]
        public void AFolderNeedsItsParentAndANameOfAtMost200CharactersAndAPathSomethingToFind()
        {
            var session = new DocumentFolderMgmtSession();
            Assert.Throws<ArgumentNullException>(() => session.CreateRootFolder(-1, "Correspondence"));
            Assert.Throws<ArgumentNullException>(() => session.CreateSubFolder(12, ""));
            Assert.Equal("Folder name exceeds max length", Assert.Throws<CMSException>(() => session.CreateRootFolder(7, new string('a', 201))).Message);
            Assert.Equal("Folder name exceeds max length", Assert.Throws<CMSException>(() => session.CreateSubFolder(12, new string('a', 201))).Message);
            Assert.Throws<ArgumentNullException>(() => session.GetFolderPath(7, -1, "", false));
        }

        // The closed matters' documents go with every version from the archive to the secondary
        // archive; a document whose files are not in this archive is passed over.
        [Fact]
        public void AClosedMattersDocumentsGoWithEveryVersionToTheSecondaryArchive()
        {
            int id = new Random().Next(100000, 900000);
            foreach (int version in new[] { 1, 2 })
                File.WriteAllText(ServerDocumentHelper.MakeArchiveLocation(4, 77, id, version), "version " + version);

            var documents = new List<IDocumentInfo> { Document(id + 1, "Gone.docx", 1), Document(id, "Letter.docx", 2) };
            Assert.True(new DocumentMgmtSession().MoveAllClosedCasesDocsToSecondaryArchive(documents));

            foreach (int version in new[] { 1, 2 })
            {
                Assert.False(File.Exists(ServerDocumentHelper.MakeArchiveLocation(4, 77, id, version)));
                Assert.Equal("version " + version, File.ReadAllText(ServerDocumentHelper.MakeSecondaryArchiveLocation(4, 77, id, version)));
            }
        }

        // An import needs its document and transferred file and a valid name before the user's
        // rights or the database are asked.
        [Fact]
        public void AnImportNeedsItsFileAndAValidNameBeforeAnythingIsStored()
        {
            var session = new DocumentMgmtSession();
            IDocumentInfo document = Document(-1, "Letter/draft.docx", 1);
            var transfer = new FileTransferContext { UniqueName = Path.GetTempFileName() };
            Assert.Throws<ArgumentNullException>(() => session.Import(ref document, null));
            Assert.Throws<ValidationException>(() => session.Import(ref document, transfer, "scanned"));
            document.Name = "";
            Assert.Equal("The document name cannot be blank", Assert.Throws<ValidationException>(() => session.ImportLinked(ref document, null, transfer, "")).Message);
            File.Delete(transfer.UniqueName);
        }

        // A user who may not read documents is refused a document looked up by its unique id, as by its id.
        [Fact]
        public void ADocumentLookedUpByItsUniqueIdNeedsTheRightToReadDocuments()
        {
            IModelLoader loader = ModelLoaderFactory.Instance.Loader;
            ModelLoaderFactory.Instance.Loader = new XMLSchemaManager.ServerSideModelLoader();
            var previous = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.DOCUMENT);
            var model = previous ?? new DataDrivenModel(KnownDataDrivenEntities.DOCUMENT) { ModelName = "Document" };
            DDMdlCache.Instance.AddOrUpdateModel(model);
            try
            {
                ServerSessionsTests.AsUserWithoutRights(() =>
                    Assert.Throws<NotAuthorizedException>(() => new DocumentMgmtSession().GetDocumentByUniqueId(Guid.NewGuid())), model.ModelName);
            }
            finally
            {
                if (previous == null)
                    DDMdlCache.Instance.RemoveModel(model, 0);
                ModelLoaderFactory.Instance.Loader = loader;
            }
        }

        // A Word file with the text "Dear Sirs" and its own custom properties: a .docx, or a binary
        // .doc (an OLE2 file whose WordDocument stream holds the text).
        static string WordFile(string extension)
        {
            string file = Path.Combine(Path.GetTempPath(), "cp058-" + Guid.NewGuid().ToString("N") + extension);
            using (var stream = File.Create(file))
            {
                if (extension == ".docx")
                {
                    var word = new XWPFDocument();
                    word.CreateParagraph().CreateRun().SetText("Dear Sirs");
                    word.GetProperties().CustomProperties.AddProperty("Matter", "old");
                    word.GetProperties().CustomProperties.AddProperty("Keep", "kept");
                    word.Write(stream);
                    return file;
                }
                var binary = new POIFSFileSystem();
                binary.Root.CreateDocument("WordDocument", new MemoryStream(Encoding.ASCII.GetBytes("Dear Sirs")));
                var summary = PropertySetFactory.CreateDocumentSummaryInformation();
                var custom = new CustomProperties();
                custom.Put("Matter", "old");
                custom.Put("Keep", "kept");
                summary.CustomProperties = custom;
                summary.Write(binary.Root, DocumentSummaryInformation.DEFAULT_STREAM_NAME);
                binary.WriteFileSystem(stream);
            }
            return file;
        }

        // At check-in the custom property plugins put the record's values into a Word file as its
        // custom properties (053's form-field writer, through the Aspose.Words stand-in on NPOI);
        // the file's other properties and its text stay, in a .docx as in a binary .doc.
        [Fact]
        public void ARecordsValuesBecomeAWordFilesCustomPropertiesAndItsOwnStay()
        {
            var tags = new List<ITag> { new PrimitiveTag("Matter", "<", ">") { Value = "M-17" }, new PrimitiveTag("Client", "<", ">") { Value = "Brown & Co" } };
            string docx = WordFile(".docx"), doc = WordFile(".doc");
            Assert.True(DocumentAssemblyAsposeWordsFileTypeHandler.SetFormFields(tags, Document(5, "Letter.docx", 1), docx));
            Assert.True(DocumentAssemblyAsposeWordsFileTypeHandler.SetFormFields(tags, Document(6, "Letter.doc", 1), doc));

            Dictionary<string, object> docxProperties, docProperties;
            using (var stream = File.OpenRead(docx))
            {
                var saved = new XWPFDocument(stream);
                docxProperties = saved.GetProperties().CustomProperties.GetUnderlyingProperties().GetPropertyList().ToDictionary(p => p.name, p => p.Item);
                Assert.Equal("Dear Sirs", saved.Paragraphs[0].Text);
            }
            using (var stream = File.OpenRead(doc))
            {
                var saved = new POIFSFileSystem(stream);
                var custom = new HPSFPropertiesOnlyDocument(saved).DocumentSummaryInformation.CustomProperties;
                docProperties = custom.NameSet().Cast<string>().ToDictionary(n => n, n => custom[n]);
                Assert.Equal("Dear Sirs", new StreamReader(saved.CreateDocumentInputStream("WordDocument")).ReadToEnd());
            }
            foreach (var properties in new[] { docxProperties, docProperties })
            {
                Assert.Equal("M-17", properties["Matter"]);
                Assert.Equal("Brown & Co", properties["Client"]);
                Assert.Equal("kept", properties["Keep"]);
            }
            File.Delete(docx);
            File.Delete(doc);
        }
    }
}
