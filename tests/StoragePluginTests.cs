using System;
using System.IO;
using CMS.Business.DataDriven;
using CMS.Business.Doc.Impl;
using CMS.Business.Util;
using iManage.Jalravel.Interface.Plugin;
using Xunit;

namespace Program.Tests
{
    // 088's document storage plug-in, as the storage plug-in manager creates it (a public
    // parameterless constructor): where a signed document's file is looked for.
    [Collection("CMS settings")]
    public class StoragePluginTests
    {
        static StoragePluginTests()
        {
            CMSLogger.CreateInstance(log4net.LogManager.GetLogger(typeof(StoragePluginTests)));
            // As a client whose sessions are in its session table (none here): the document's entity
            // helpers resolve theirs without a master process.
            SessionTable.Instance.Table = new System.Collections.Generic.Dictionary<string, string>();
        }

        [Fact]
        public void SignedFileIsFoundAtItsLocationOrUnderTheDocumentNameBesideIt()
        {
            string folder = Path.Combine(Path.GetTempPath(), "storage088-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "signed.pdf"), "%PDF");
            File.WriteAllText(Path.Combine(folder, "returned.pdf"), "%PDF");
            var plugin = new iManageDocumentStoragePlugin();
            Func<string, DocumentInfo> document = name => new DocumentInfo(new DataDrivenModel("oe.doc.storage088"), 1, 0, 0, name, 0, 0, 0,
                DateTime.UtcNow, DateTime.UtcNow, InfoBase.INVALID_ID, InfoBase.INVALID_ID, InfoBase.INVALID_ID, string.Empty, 0, string.Empty, 1, 0, null, false);
            try
            {
                Assert.True(plugin.DocuSignFileLocationExists(Path.Combine(folder, "returned.pdf"), document("other.pdf")));
                Assert.True(plugin.DocuSignFileLocationExists(Path.Combine(folder, "envelope.pdf"), document("signed.pdf")));
                Assert.False(plugin.DocuSignFileLocationExists(Path.Combine(folder, "envelope.pdf"), document("other.pdf")));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
