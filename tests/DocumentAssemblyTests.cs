/*
 * Loads a tag-source plugin from a copy of the test assembly and publishes the document assembly
 * session over a local TCP remoting channel. It then resolves that session by name through the
 * session table and checks that the session's additional tags for a document record are exactly
 * the plugin's. The plugin must be loaded first. The channel, the publication and the session
 * table entry must all be in place before Resolve, which looks the name up in that table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using CMS.Business.Archive;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Schema;
using CMS.Business.Doc.Impl;
using CMS.Business.Plugin;
using CMS.Business.Tag.Language;
using CMS.Business.Util;
using Xunit;

namespace Program.Tests
{
    // 053: the server session that DocumentLibraryUtil resolves by name as
    // "DocumentAssemblyMgmtSession", published as the server publishes it. A tag source plugin is
    // found in a *Library.dll, as PluginLoader finds plugins.
    [Collection("CMS settings")]
    public class DocumentAssemblyTests
    {
        /// <summary>
        /// This class is public and nested, so it is a visible type of the copied assembly. It
        /// gives one tag whose value is "M-" followed by the record's ID, so ID 42 gives "M-42".
        /// </summary>
        public class MatterTagSource : ITagSourcePlugin
        {
            public string Name { get { return "matter"; } }

            public List<ITag> GetTags(ref IDataDrivenInfo info)
            {
                var tag = new PrimitiveTag("MatterNumber", "<", ">");
                tag.Value = "M-" + info.ID;
                return new List<ITag> { tag };
            }
        }

        [Fact]
        public void AdditionalTagsAreThoseTheTagSourcePluginsGiveForTheRecord()
        {
            CMSLogger.CreateInstance(log4net.LogManager.GetLogger(typeof(DocumentAssemblyTests)));
            string folder = Path.Combine(Path.GetTempPath(), "asm053-" + Guid.NewGuid());
            Directory.CreateDirectory(folder);
            // The test assembly, which holds MatterTagSource, is copied under a name ending in
            // Library.dll so the loader picks it up.
            File.Copy(typeof(DocumentAssemblyTests).Assembly.Location, Path.Combine(folder, "TagSourceLibrary.dll"));
            new PluginLoader().LoadAssemblyPlugins(folder);

            // Binding to port 0 lets the system choose a free port. The listener is stopped at
            // once so the channel can take that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            ChannelServices.RegisterChannel(new TcpChannel(new Hashtable { { "name", "asm053" }, { "port", port } }, null, null), false);
            // The session is published as a singleton under the URI that the session table entry
            // below ends with.
            SessionResolver.RegisterAndPublish(typeof(DocumentAssemblyMgmtSession), "CMS.DocumentAssemblyMgmtSession", WellKnownObjectMode.Singleton);
            SessionTable.Instance.Table = new Dictionary<string, string> { { "DocumentAssemblyMgmtSession", "tcp://localhost:" + port + "/CMS.DocumentAssemblyMgmtSession" } };
            var session = (IDocumentAssemblyMgmtSession)SessionResolver.Resolve(typeof(IDocumentAssemblyMgmtSession), "DocumentAssemblyMgmtSession");

            // The model loader is set here, before the document model is made below.
            ModelLoaderFactory.Instance.Loader = new XMLSchemaManager.ServerSideModelLoader();
            IDataDrivenInfo record = new DocumentInfo(new DataDrivenDocumentDescriptor().MakeModel(KnownDataDrivenEntities.DOCUMENT), null) { ID = 42 };
            List<ITag> tags = session.GetAdditionalTags(ref record);

            // Assert.Single shows that the session returns the plugin's tag and no other for this
            // record.
            ITag matter = Assert.Single(tags);
            Assert.Equal("MatterNumber", matter.Name);
            Assert.Equal("M-42", matter.Value);
        }
    }
}
