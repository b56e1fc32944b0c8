using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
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
    }
}
