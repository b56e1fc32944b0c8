using System;
using System.IO;
using CMS.Business.Booklet;
using CMS.Business.Brief;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.DataDriven.Descriptor;
using CMS.Business.Doc;
using CMS.Business.Doc.Impl;
using CMS.Business.Exceptions;
using CMS.Business.Util;
using CMS.Data.Doc;
using CMS.Business.Search;
using Xunit;

namespace Program.Tests
{
    // 045's archive tier as its access manager hands it out; 053's document-library model as its
    // descriptor makes and checks it, its document index contributor and its PDF bundles.
    [Collection("CMS settings")]
    public class DocumentDataTests
    {
        static readonly string Root = Path.Combine(Path.GetTempPath(), "doc045-" + Guid.NewGuid().ToString("N"));

        static DocumentDataTests()
        {
            CMSLogger.CreateInstance(log4net.LogManager.GetLogger(typeof(DocumentDataTests)));
            // As a server started by its master: the sessions it resolves are in its session table.
            SessionTable.Instance.Table = new System.Collections.Generic.Dictionary<string, string>();
        }

        // The archive helpers read their roots once, so they are set as DocumentFilesTests sets them.
        public DocumentDataTests()
        {
            new DocumentFilesTests();
        }

        static IDocumentInfo Document(int id, int version, int masterSite)
        {
            var model = new DataDrivenModel("oe.doc.archive045");
            int index = 0;
            foreach (string role in new[] { KnownDocumentAttributeRoles.FSID, KnownDocumentAttributeRoles.INFOID, KnownDocumentAttributeRoles.VERSION, KnownDocumentAttributeRoles.MASTERSITE, KnownDocumentAttributeRoles.STATUS })
            {
                model.AddAttributeModel(new DataDrivenAttributeModel { Name = role, SqlName = role.Replace(".", ""), Index = index++ });
                model.AddAttributeRole(role, role);
            }
            return new DocumentInfo(model, id, masterSite, 0, "brief.txt", 5, 9, 0, DateTime.UtcNow, DateTime.UtcNow,
                InfoBase.INVALID_ID, InfoBase.INVALID_ID, InfoBase.INVALID_ID, string.Empty, 0, string.Empty, version, 0, null, false);
        }

        static string File(string text)
        {
            Directory.CreateDirectory(Root);
            string path = Path.Combine(Root, Guid.NewGuid().ToString("N") + ".txt");
            System.IO.File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void TheArchiveTierKeepsAnUploadedVersionAndFetchesACopyOfIt()
        {
            IDocumentArchiveTier tier = DocumentArchiveAccessManager.Instance;
            Assert.IsType<DocumentArchiveTier>(tier);

            IDocumentInfo document = Document(12, 2, 1);
            string upload = File("first");
            string archived = tier.Upload(document, 1, upload);

            Assert.False(System.IO.File.Exists(upload));
            Assert.True(System.IO.File.Exists(archived));
            string copy = tier.Fetch(document);
            Assert.NotEqual(archived, copy);
            Assert.Equal("first", System.IO.File.ReadAllText(copy));
        }

        [Fact]
        public void AnArchivedVersionIsReplacedOnlyWhenAskedAndAnotherSiteMovesNothing()
        {
            IDocumentArchiveTier tier = DocumentArchiveAccessManager.Instance;
            IDocumentInfo document = Document(13, 1, 1);
            tier.Upload(document, 1, File("one"));

            string second = File("two");
            Assert.Equal(string.Empty, tier.Upload(document, 1, second));
            Assert.True(System.IO.File.Exists(second));
            Assert.NotEqual(string.Empty, tier.Upload(document, 1, second, true));
            Assert.Equal("two", System.IO.File.ReadAllText(tier.Fetch(document)));

            string elsewhere = File("three");
            string location = tier.Upload(Document(14, 1, 1), 2, elsewhere);
            Assert.True(System.IO.File.Exists(elsewhere));
            Assert.False(System.IO.File.Exists(location));
        }

        [Fact]
        public void AnOverwriteFromAnotherSiteKeepsTheArchivedVersion()
        {
            IDocumentArchiveTier tier = DocumentArchiveAccessManager.Instance;
            IDocumentInfo document = Document(15, 1, 1);
            tier.Upload(document, 1, File("kept"));

            tier.Upload(document, 2, File("elsewhere"), true);
            Assert.Equal("kept", System.IO.File.ReadAllText(tier.Fetch(document)));
        }

        [Fact]
        public void TheLibraryDescriptorMakesLibraryModelsAndRefusesOthers()
        {
            var descriptor = new DataDrivenDocumentLibraryDescriptor();
            var library = (DataDrivenModel)descriptor.MakeModel(KnownDataDrivenEntities.LIBRARY);
            Assert.IsAssignableFrom<IDataDrivenDocumentLibraryModel>(library);
            Assert.Same(descriptor, library.ModelFacade);

            library.AddAttributeModel(new DataDrivenAttributeModel { Name = "ID", SqlName = "id" });
            Assert.False(descriptor.ValidateModel(library));
            library.AddAttributeRole(DataDrivenModel.ID_ROLE, "ID");
            Assert.True(descriptor.ValidateModel(library));

            Assert.Throws<CMSException>(() => descriptor.MakeInstance(new DataDrivenModel("oe.phone045")));
            Assert.Throws<CMSException>(() => descriptor.MakeInstance(null));
        }

        [Fact]
        public void TheDocumentIndexContributerIndexesADocumentByItsNameWithAndWithoutItsExtension()
        {
            var luceneDocument = new DocumentIndexContributer().ConstructLuceneDocument(Document(21, 4, 1), "the lease");

            Assert.Equal(new[] { "brief.txt", "brief" }, luceneDocument.GetValues(DocumentSearchFields.FULL_DOCUMENT_NAME));
            Assert.Equal("brief", luceneDocument.Get(DocumentSearchFields.DOCUMENT_NAME_WITHOUT_EXT));
            Assert.Equal(".txt", luceneDocument.Get(DocumentSearchFields.EXTENSION));
            Assert.Equal("4", luceneDocument.Get(DocumentSearchFields.VERSION));
            Assert.Equal("the lease", luceneDocument.Get(DocumentSearchFields.CONTENT));
        }

        static string Pdf(int pages)
        {
            var document = new Aspose.Pdf.Document();
            for (int i = 0; i < pages; i++)
                document.Pages.Add();
            Directory.CreateDirectory(Root);
            string path = Path.Combine(Root, Guid.NewGuid().ToString("N") + ".pdf");
            document.Save(path);
            return path;
        }

        [Fact]
        public void APdfBundleHoldsThePagesOfItsDocumentsInTurn()
        {
            var builder = new PdfBundleBuilder();
            builder.Config = new BookletConfig { TableOfContents = false, PageNumbers = false, Introduction = false, Appendix = false };
            builder.AddDocument(Pdf(2), "first.pdf", 1);
            builder.AddDocument(Pdf(1), "second.pdf", 2);
            string bundle = Path.Combine(Root, "bundle.pdf");
            builder.Save(bundle);

            Assert.Empty(builder.Errors);
            Assert.Equal(3, new Aspose.Pdf.Document(bundle).Pages.Count);
        }

        [Fact]
        public void APdfBundleWithATableOfContentsOfNoStyleIsSaved()
        {
            var builder = new PdfBundleBuilder();
            builder.Config = new BookletConfig { TableOfContents = true, PageNumbers = false, Introduction = false, Appendix = false };
            builder.AddDocument(Pdf(2), "first.pdf", 1);
            string bundle = Path.Combine(Root, "toc.pdf");
            builder.Save(bundle);

            Assert.True(System.IO.File.Exists(bundle));
        }
    }
}
