using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using CMS.Business.Doc;
using CMS.Business.Doc.Transfer;
using CMS.Business.Exceptions;
using CMS.Business.Util;
using CMS.Config;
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
    }
}
