/*
 * Tests the file-system layer and the helpers built on it: temp file and folder names, archive and
 * work-area paths, archive file copies, files held open, refused e-mails and content hashes. The
 * paths depend on settings that the instance constructor writes before each test, since xUnit
 * makes a new class instance for every test. Root is unique to the run, so no test sees files from
 * an earlier run. A test that changes a setting puts it back in finally, so later tests in the
 * collection see the configured roots.
 */
using System;
using System.IO;
using System.Linq;
using CMS.Business.Doc;
using CMS.Business.Email;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.Doc;
using Xunit;

namespace Program.Tests
{
    // 039's file-system layer and the document jobs that rest on it: the temp area, archive and
    // work-area paths from the settings, archive copies, files in use, e-mail and content hashes.
    [Collection("CMS settings")]
    public class DocumentFilesTests
    {
        /// <summary>
        /// Every configured root lies under this folder.
        /// </summary>
        static readonly string Root = Path.Combine(Path.GetTempPath(), "fsl039-" + Guid.NewGuid().ToString("N"));

        static DocumentFilesTests()
        {
            CMSLogger.CreateInstance(log4net.LogManager.GetLogger(typeof(DocumentFilesTests)));
        }

        // BusinessCoreTests loads a settings file of its own (same collection, so never during a
        // test here); the archive helpers read their roots once, so these are set before each test.
        public DocumentFilesTests()
        {
            // The settings hold the temp root, two primary archive roots joined by semicolons
            // around an empty entry, a secondary archive root and the work-area root.
            CMSConfigurationSettings.AppSettings[FileSystemLayer.TEMP_DIR_KEY] = Path.Combine(Root, "temp");
            CMSConfigurationSettings.AppSettings["cms.archive.root"] = Path.Combine(Root, "a") + ";;" + Path.Combine(Root, "b");
            CMSConfigurationSettings.AppSettings["cms.archive.root.secondary"] = Path.Combine(Root, "c");
            CMSConfigurationSettings.AppSettings["cms.workarea.root"] = Path.Combine(Root, "work");
        }

        /// <summary>
        /// Appends the directory separator, because the layer's folder paths end with one.
        /// </summary>
        static string Sep(string path)
        {
            return path + Path.DirectorySeparatorChar;
        }

        [Fact]
        public void TempFilesGoToTheConfiguredFolderOrElseToTheSystemTempFolder()
        {
            // This is true while the temp key names a folder.
            Assert.True(FileSystemLayer.CustomTempDirectory);
            Assert.Equal(Sep(Path.Combine(Root, "temp")), FileSystemLayer.GetTempPath());
            Assert.True(Directory.Exists(FileSystemLayer.GetTempPath()));
            try
            {
                // Clearing the key turns the custom folder off. The layer then uses an IxmeVex
                // folder inside the system temp folder.
                CMSConfigurationSettings.AppSettings[FileSystemLayer.TEMP_DIR_KEY] = "";
                Assert.False(FileSystemLayer.CustomTempDirectory);
                Assert.Equal(Sep(Path.Combine(Path.GetTempPath(), "IxmeVex")), FileSystemLayer.GetTempPath());
            }
            finally
            {
                // The key is restored so later tests get the configured temp folder again.
                CMSConfigurationSettings.AppSettings[FileSystemLayer.TEMP_DIR_KEY] = Path.Combine(Root, "temp");
            }
        }

        [Fact]
        public void TempNamesAreNewEachTimeAndReportNamesAreCleanedAndNumbered()
        {
            string temp = FileSystemLayer.GetTempPath();
            // The extension is accepted with or without its dot. Each call gives a new name and
            // creates no file.
            string first = FileSystemLayer.GetTempFileName(".pdf"), second = FileSystemLayer.GetTempFileName("pdf");
            Assert.NotEqual(first, second);
            Assert.Equal(temp, Sep(Path.GetDirectoryName(first)));
            Assert.EndsWith(".pdf", second);
            Assert.False(File.Exists(first));
            // With no argument, the name has no extension.
            Assert.Equal("", Path.GetExtension(FileSystemLayer.GetTempFileName()));
            // The two-argument form keeps the given name and joins the extension to it.
            Assert.Equal(Path.Combine(temp, "Brief(1).doc"), FileSystemLayer.GetTempFileName("Brief(1)", ".doc"));
            // Asking for a named subfolder creates it.
            Assert.True(Directory.Exists(FileSystemLayer.GetTempPath("scan-7")));

            // Slashes are dropped from the name, so "01/02/2024" becomes "01022024".
            string report = FileSystemLayer.GetTempDocumentName("Task Report - 01/02/2024", ".pdf");
            Assert.Equal(Path.Combine(temp, "Task Report - 01022024.pdf"), report);
            File.WriteAllText(report, "first");
            // Once that name exists, the next request adds " (2)" before the extension.
            Assert.Equal(Path.Combine(temp, "Task Report - 01022024 (2).pdf"), FileSystemLayer.GetTempDocumentName("Task Report - 01/02/2024", ".pdf"));
            // The file is deleted so the name is free again in the shared temp folder.
            File.Delete(report);
        }

        [Fact]
        public void ArchiveAndWorkareaPathsFollowTheConfiguredRoots()
        {
            string a = Sep(Path.Combine(Root, "a")), c = Sep(Path.Combine(Root, "c"));
            // The primary archive is the first entry of the archive root setting.
            Assert.Equal(a, ServerDocumentHelper.PrimaryArchive);
            Assert.Equal(c, ServerDocumentHelper.SecondaryArchive);
            Assert.Equal(a + "Preview" + Path.DirectorySeparatorChar, ServerDocumentHelper.PreviewLocation);

            // Arguments 3, 7, 12 and 2 give the path 3\7\12#2 under the secondary root; the file
            // is not created.
            string secondary = ServerDocumentHelper.MakeSecondaryArchiveLocation(3, 7, 12, 2);
            Assert.Equal(c + @"3\7\12#2", secondary);
            // The lookup returns an empty string while the secondary file does not exist. Once the
            // file is written, the lookup finds it there.
            Assert.Equal("", ServerDocumentHelper.GetArchiveLocation(3, 7, 12, 2));
            File.WriteAllText(secondary, "v2");
            Assert.Equal(secondary, ServerDocumentHelper.GetArchiveLocation(3, 7, 12, 2));
            // The id is the number before '#', and the version is the number after it, even with
            // an extension added. A name without '#' gives -1.
            Assert.Equal(12, ServerDocumentHelper.GetDocumentId(secondary));
            Assert.Equal(2, ServerDocumentHelper.GetDocumentVersion(secondary + ".pdf"));
            Assert.Equal(-1, ServerDocumentHelper.GetDocumentId("Letter.doc"));
            // The preview path joins the id and the version with a dash, as in 12-4.
            Assert.Equal(a + "preview" + Path.DirectorySeparatorChar + "12-4", ServerDocumentHelper.MakeArchivePreviewLocation(3, 7, 12, 4));

            string work = Sep(Path.Combine(Root, "work"));
            // A work-area path joins the first two arguments as 3-7, then adds the id, then the
            // version in the versioned form. Making the versioned path also creates its folder.
            Assert.Equal(work + @"3-7\12\2\Letter to Ann.docx", DocPathFormatter.MakeWorkareaLocation(3, 7, 12, "Letter to Ann.docx", 2));
            Assert.Equal(work + @"3-7\12\Letter to Ann.docx", DocPathFormatter.MakeNonVersionedWorkareaLocation(3, 7, 12, "Letter to Ann.docx"));
            Assert.True(Directory.Exists(work + @"3-7\12\2\"));
        }

        [Fact]
        public void CopyingADocumentsArchiveFilesTakesItsVersionsAloneAndNamesTheSources()
        {
            string from = FileSystemLayer.GetTempPath("from"), to = FileSystemLayer.GetTempPath("to");
            // The files 12#1 and 12#2 match the pattern 12#*, while 120#1 and 3#1 do not. The
            // target already holds a 12#2 with other content.
            foreach (string name in new[] { "12#1", "12#2", "120#1", "3#1" })
                File.WriteAllText(Path.Combine(from, name), name);
            File.WriteAllText(Path.Combine(to, "12#2"), "old");

            // Without overwrite, the existing 12#2 makes the copy throw IOException.
            Assert.Throws<IOException>(() => FileSystemLayer.FileCopy(from, to, "12#*", false));
            // With overwrite, the call replaces the old 12#2 and returns the copied paths.
            string[] copied = FileSystemLayer.FileCopy(from, to, "12#*", true);

            // The names are sorted ordinally so the comparison does not depend on the order in
            // which the files are listed.
            Assert.Equal(new[] { "12#1", "12#2" }, copied.Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal));
            Assert.Equal("12#2", File.ReadAllText(Path.Combine(to, "12#2")));
            Assert.False(File.Exists(Path.Combine(to, "120#1")));
        }

        [Fact]
        public void AFileHeldOpenIsReportedOpenAndCannotBeAccessed()
        {
            string file = FileSystemLayer.GetTempFileName(".msg");
            // A file that does not exist is neither open nor accessible.
            Assert.False(FileSystemLayer.IsFileOpen(file));
            Assert.False(FileSystemLayer.CanAccess(file));
            File.WriteAllText(file, "conversation");
            // The handle held here keeps the file open until the using block ends.
            using (FileSystemLayer.OpenForReadWrite(file))
            {
                Assert.True(FileSystemLayer.IsFileOpen(file));
                Assert.False(FileSystemLayer.CanAccess(file));
            }
            Assert.False(FileSystemLayer.IsFileOpen(file));
            Assert.True(FileSystemLayer.CanAccess(file));
            // The call returns true whether it deletes the file or finds it already gone, as the
            // second call shows.
            Assert.True(FileSystemLayer.TryDeleteIfExists(file));
            Assert.True(FileSystemLayer.TryDeleteIfExists(file));
        }

        // Mono's SmtpClient has no ServicePoint, so here a send ends before the SMTP server with a
        // failed response; the refusals below come first.
        [Fact]
        public void AnEmailWithoutRecipientOrWithABadAddressIsRefusedWithAReason()
        {
            var plugin = new StandaloneEmailPlugin();
            // An empty recipient is refused before any send, with a reason that names the address.
            var noRecipient = plugin.SendEmail(new EmailPluginArgs { From = "clerk@firm.example", To = "", Subject = "s", Message = "m" });
            Assert.False(noRecipient.Result);
            Assert.Contains("Valid to address", noRecipient.Message);

            // A recipient that is not an address is refused too. The message only has to differ
            // from the success text.
            var badAddress = plugin.SendEmail(new EmailPluginArgs { From = "clerk@firm.example", To = "ann at client", Subject = "s", Message = "m" });
            Assert.False(badAddress.Result);
            Assert.NotEqual("Successfully sent", badAddress.Message);
        }

        [Fact]
        public void TheSameMessageHashesAlikeAndAnotherMessageDoesNot()
        {
            string body = "Dear Ann,\r\nPlease find the contract for the sale of 4 Mill Lane attached, signed by both parties.\r\n";
            // The files one and two are separate files with the same content, so matching hashes
            // come from the content, not the path.
            string one = WriteMessage(body), two = WriteMessage(body), other = WriteMessage("Invoice 4411 for the searches is now overdue; kindly settle it within seven days of this letter.\r\n");

            string hash = ContentHash.CalculateContentHash(one);
            Assert.NotEqual("", hash);
            Assert.True(ContentHash.IsMatch(hash, ContentHash.CalculateContentHash(two)));
            Assert.False(ContentHash.IsMatch(hash, ContentHash.CalculateContentHash(other)));
            // A file that does not exist hashes to the empty string.
            Assert.Equal("", ContentHash.CalculateContentHash(one + ".missing"));
        }

        /// <summary>
        /// Writes a message with fixed headers and the given body to a new temp .eml file and
        /// returns its path.
        /// </summary>
        static string WriteMessage(string body)
        {
            string file = FileSystemLayer.GetTempFileName(".eml");
            File.WriteAllText(file, "From: clerk@firm.example\r\nTo: Ann Smith <ann@client.example>\r\nSubject: 4 Mill Lane\r\n\r\n" + body);
            return file;
        }
    }
}
