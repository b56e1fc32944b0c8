using System;
using System.Configuration;
using System.Xml;

namespace CMS.Config
{
    class TalneViaDesktopConfigUpdater
    {
        public void UpdateRemotingConfiguration(string exePath)
        {
            // The argument is used directly as the configuration file name, so the caller passes
            // the .config path itself. The file is edited as XML: Mono's configuration API neither
            // returns nor saves the raw XML of the remoting section.
            var doc = new XmlDocument();
            doc.Load(exePath);

            var channels = doc.SelectNodes("//system.runtime.remoting//channels");
            // Without a channels element there is no channel to rewrite, so the run fails rather
            // than saving an unchanged file.
            if(channels.Count == 0) throw new Exception("No channels node found");

            var clientProviders = doc.SelectNodes("//system.runtime.remoting//clientProviders");
            // A clientProviders element anywhere means the edit already ran; returning here keeps
            // repeated runs from adding a second set.
            if (clientProviders.Count != 0) return;

            //<channel ref="tcp" port="0">
            var channelNode = channels[0].ChildNodes[0];
            // RemoveAll drops every existing attribute and child of the first channel, so only ref
            // and port survive.
            channelNode.RemoveAll();
            var refAttribute = doc.CreateAttribute("ref");
            refAttribute.Value = "tcp";
            channelNode.Attributes.Append(refAttribute);
            var portAttribute = doc.CreateAttribute("port");
            // Port 0 lets the system pick any free port.
            portAttribute.Value = "0";
            channelNode.Attributes.Append(portAttribute);

            //<clientProviders>
            var clientProvidersNode = doc.CreateNode(XmlNodeType.Element, "clientProviders", null);
            channelNode.AppendChild(clientProvidersNode);

            //<formatter ref="binary" />
            var formatterNode = doc.CreateNode(XmlNodeType.Element, "formatter", null);
            var formatterRefAttribute = doc.CreateAttribute("ref");
            formatterRefAttribute.Value = "binary";
            formatterNode.Attributes.Append(formatterRefAttribute);
            clientProvidersNode.AppendChild(formatterNode);

            //<provider type="TALDAREN.Remoting.Util.ClientSinkSerializerProvider, TALDARENRemotingSharedLibrary" />
            var typeNode = doc.CreateNode(XmlNodeType.Element, "provider", null);
            var typeAttribute = doc.CreateAttribute("type");
            typeAttribute.Value =
                "CMS.Remoting.Util.ClientSinkSerializerProvider, CMSRemotingSharedLibrary";
            typeNode.Attributes.Append(typeAttribute);
            clientProvidersNode.AppendChild(typeNode);

            doc.Save(exePath);
            ConfigurationManager.RefreshSection("system.runtime.remoting");
        }
    }
}
