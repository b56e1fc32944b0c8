using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CMS.Business.Booklet;
using CMS.Business.Doc;
using CMS.Ui.DragAndDrop;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.Scanning.Wizard;
using CMS.Ui.Scanning.TreeListView;
using CMS.Business.Scanning;
using DevExpress.XtraTreeList.Nodes;
using Xunit;

namespace Program.Tests
{
    // 093's archive, scanning, dictation and bundles: the scan split's blank pages, the merging of
    // a split document's pages into one PDF or TIFF, a drop's list of files, a dropped e-mail's attachments split
    // off, a bundle's section numbers.
    [Collection("CMS settings")]
    public class ArchiveScanningTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "scansplit-" + Guid.NewGuid().ToString("N"));

        static ArchiveScanningTests()
        {
            CMSLogger.CreateInstance(log4net.LogManager.GetLogger(typeof(ArchiveScanningTests)));
            // The splitter reads its thresholds once, when first used.
            CMSConfigurationSettings.AppSettings["white.pixel.threshold"] = "252";
            CMSConfigurationSettings.AppSettings["cms.pixel.cropfactor"] = "0.05";
            CMSConfigurationSettings.AppSettings["white.pixel.tolerance"] = "0";
        }

        public ArchiveScanningTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            CMSConfigurationSettings.AppSettings["cms.tiff2pdf.filename"] = "true";
            Directory.Delete(dir, true);
        }

        private string Page(string name, int width, int height, params Point[] marks)
        {
            string file = Path.Combine(dir, name);
            using (var bitmap = new Bitmap(width, height))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.White);
                }
                foreach (Point mark in marks)
                {
                    for (int x = mark.X; x < mark.X + 2; x++)
                        for (int y = mark.Y; y < mark.Y + 2; y++)
                            bitmap.SetPixel(x, y, Color.Black);
                }
                bitmap.Save(file, ImageFormat.Png);
            }
            return file;
        }

        [Fact]
        public void APageIsBlankWhenItsOnlyMarksLieInTheCroppedMargin()
        {
            // 200x200 with a crop factor of 0.05: the outer 10 pixels are not looked at.
            Assert.True(PDFSplitter.Instance.IsWhite(Page("margin.png", 200, 200, new Point(2, 2), new Point(194, 100))));
            Assert.False(PDFSplitter.Instance.IsWhite(Page("text.png", 200, 200, new Point(100, 100))));
        }

        [Fact]
        public void ASplitDocumentsPagesMergeIntoOnePdfBesideTheScan()
        {
            var split = new SplitDocumentData
            {
                documentName = "Letter",
                pages = new ArrayList { Page("1.png", 60, 80), Page("2.png", 60, 80), Page("3.png", 60, 80) }
            };

            string merged = PDFSplitter.Instance.Merge(Path.Combine(dir, "scan.pdf"), split);

            Assert.Equal(Path.Combine(dir, "Letter.pdf"), merged.Replace('\\', Path.DirectorySeparatorChar));
            using (var pdf = new Aspose.Pdf.Document(merged.Replace('\\', Path.DirectorySeparatorChar)))
            {
                Assert.Equal(3, pdf.Pages.Count);
            }
            Assert.Null(PDFSplitter.Instance.Merge(Path.Combine(dir, "scan.pdf"), new SplitDocumentData { pages = new ArrayList() }));
        }

        [Fact]
        public void WithTiffOutputThePagesJoinInTheirOrderIntoOneMultipageTiff()
        {
            CMSConfigurationSettings.AppSettings["cms.tiff2pdf.filename"] = "false";
            var split = new SplitDocumentData
            {
                documentName = "Deed",
                pages = new ArrayList { Page("a.png", 40, 50), Page("b.png", 70, 30) }
            };

            string merged = PDFSplitter.Instance.Merge(Path.Combine(dir, "scan.pdf"), split).Replace('\\', Path.DirectorySeparatorChar);

            Assert.Equal(Path.Combine(dir, "Deed.tif"), merged);
            using (Image tiff = Image.FromFile(merged))
            {
                Assert.Equal(2, tiff.GetFrameCount(FrameDimension.Page));
                tiff.SelectActiveFrame(FrameDimension.Page, 0);
                Assert.Equal(new Size(40, 50), tiff.Size);
                tiff.SelectActiveFrame(FrameDimension.Page, 1);
                Assert.Equal(new Size(70, 30), tiff.Size);
            }
        }

        [Fact]
        public void ADropOfFilesListsEachFileUnderItsNameWithTheTypeItsExtensionGives()
        {
            string[] files = { Path.Combine(dir, "Report.docx"), Path.Combine(dir, "Scan 1.pdf"), Path.Combine(dir, "data.bin") };
            foreach (string file in files)
            {
                File.WriteAllText(file, "x");
            }
            var drop = new DragEventArgs(new DataObject(DataFormats.FileDrop, files), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy);

            List<DragAndDropDocument> documents = DragAndDropUiController.Instance.GetDragDropDocuments(drop, true);

            Assert.Equal(new[] { "Report.docx", "Scan 1.pdf", "data.bin" }, documents.Select(d => d.DocumentName).ToArray());
            Assert.Equal(new[] { DocumentType.WORD, DocumentType.PDF, DocumentType.UNKNOWN }, documents.Select(d => d.DocumentType).ToArray());
            Assert.Equal(files, documents.Select(d => d.FilePath).ToArray());
        }

        [Fact]
        public void AnEmailDroppedFromItsFolderStaysThereWhenTheImportEnds()
        {
            string mail = Path.Combine(dir, "Re offer.msg");
            File.WriteAllText(mail, "x");
            var documents = new List<DragAndDropDocument> { new DragAndDropEmailDocument { DocumentName = "Re offer.msg", FilePath = mail } };

            // No server answers here, so the import ends with its error message, which is closed as a user would.
            using (DesktopJobsTests.Answer<Form>(DesktopJobsTests.CloseMessageBox))
            using (var progress = new CMS.Ui.Util.ProgressWindow())
            {
                DragAndDropUiController.Instance.ImportDragAndDropDocuments(new object[]
                {
                    new CMS.Business.Doc.Folder.Impl.FolderInfo(7, "Correspondence", -1), progress, documents,
                    new CMS.Business.DataDriven.CaseInfoDescriptor("oe.claim093", 93002, 41, "Smith v Jones", "L-1", false), null
                });
            }

            Assert.True(File.Exists(mail));
        }

        [Fact]
        public void SplittingADroppedEmailListsItsAttachmentsBesideItAndMarksItSplit()
        {
            var email = new DragAndDropEmailDocument { DocumentName = "Re offer.msg", FilePath = Path.Combine(dir, "mail.msg") };
            email.Attachments.Add(new DragAndDropAttachmentDocument { DocumentName = "offer.pdf", FilePath = Path.Combine(dir, "offer.pdf") });
            email.Attachments.Add(new DragAndDropAttachmentDocument { DocumentName = "plan.docx", FilePath = Path.Combine(dir, "plan.docx") });
            var list = new ScanDocumentListView();
            list.CreateControl();
            list.AddDocument(email);
            list.Items[0].Selected = true;

            new SplitAttachmentMenuCommand(list).PerformClick();

            Assert.Equal(new[] { "offer.pdf", "plan.docx", "Re offer.msg" }, list.Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(t => t, StringComparer.OrdinalIgnoreCase).ToArray());
            Assert.True(email.AttachmentsSplit);
        }

        [Fact]
        public void AScanRenamedForTheSameUserShowsItsNewNameInTheScanList()
        {
            var owner = new CMS.Business.User.UserInfo(31001, "user31001", "", "Sam Reid", "", "", TimeZoneInfo.Utc, "U", true);
            using (var list = new ScanTreeListView(ScanTreeListViewMode.Deleted))
            {
                list.CustomInitializeComponent();
                list.AddScan(new ScanInfo { ID = 31101, Name = "Scan 1.pdf", User = owner });

                // As the scan centre hears of the rename: the scan updated, its user the same.
                var renamed = new ScanInfo { ID = 31101, Name = "Lease.pdf", User = owner };
                list.UpdateScan(renamed);

                TreeListNode node = list.GetScanTreeListNode(renamed);
                Assert.Equal("Lease.pdf", node.GetValue("Name"));
                Assert.Same(renamed, node.Tag);
            }
        }

        [Fact]
        public void ABundlesSectionsAreNumberedByLevelAfterTheCoverAndIntroduction()
        {
            var pleadings = new BookletContentImpl(BookletContentType.Section) { ID = 1, Level = 1 };
            var claim = new BookletContentImpl(BookletContentType.Section) { ID = 2, Level = 2 };
            var letter = new BookletContentImpl(BookletContentType.Document) { ID = 3, Level = 3 };
            var defence = new BookletContentImpl(BookletContentType.Section) { ID = 4, Level = 2 };
            var evidence = new BookletContentImpl(BookletContentType.Section) { ID = 5, Level = 1 };
            var statements = new BookletContentImpl(BookletContentType.Section) { ID = 6, Level = 2 };

            // As the bundle creator numbers them with a cover page and an introduction in front.
            Dictionary<IBookletContent, string> numbers = BookletContentWrapper.GenerateHeaderNumbering(
                new List<IBookletContent> { pleadings, claim, letter, defence, evidence, statements }, 2);

            Assert.Equal(new[] { "2", "2.1", "2.2", "3", "3.1" }, new[] { pleadings, claim, defence, evidence, statements }.Select(s => numbers[s]).ToArray());
            Assert.False(numbers.ContainsKey(letter));
        }
    }
}
