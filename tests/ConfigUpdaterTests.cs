/*
 * Runs the config updater's private static Main in-process through reflection and reads its result
 * from Environment.ExitCode. One test gives it a minimal remoting configuration with an http
 * channel and checks the rewritten channel. The other checks that a missing argument and a file
 * that does not exist both give failure code 1.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;
using Xunit;

namespace Program.Tests
{
    // 078: the remoting-config patcher that the desktop loader starts elevated (TalneViaDesktopConfigUpdater.exe).
    public class ConfigUpdaterTests
    {
        static int RunUpdater(params string[] args)
        {
            var main = Assembly.Load("TalneViaDesktopConfigUpdater").GetType("CMS.Config.Program")
                .GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            // Preset to -1 so that a Main which never sets the code cannot pass for success. It is
            // reset to 0 afterwards so the test host's own exit code is not left changed.
            Environment.ExitCode = -1;
            main.Invoke(null, new object[] { args });
            var code = Environment.ExitCode;
            Environment.ExitCode = 0;
            return code;
        }

        [Fact]
        public void AddsClientProvidersToAChannelThatHasNone()
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".config");
            File.WriteAllText(path,
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><system.runtime.remoting><application>" +
                "<channels><channel ref=\"http\" port=\"8080\"><serverProviders /></channel></channels>" +
                "</application></system.runtime.remoting></configuration>");
            try
            {
                Assert.Equal(0, RunUpdater(path));
                var doc = new XmlDocument();
                doc.Load(path);
                var channel = doc.SelectSingleNode("//channels/channel");
                Assert.Equal("tcp", channel.Attributes["ref"].Value);
                Assert.Equal("0", channel.Attributes["port"].Value);
                Assert.Equal("binary", doc.SelectSingleNode("//channel/clientProviders/formatter/@ref").Value);
                Assert.NotNull(doc.SelectSingleNode("//channel/clientProviders/provider/@type"));
            }
            finally { File.Delete(path); }
        }

        [Fact]
        public void FailsWithoutArgumentOrFile()
        {
            Assert.Equal(1, RunUpdater());
            Assert.Equal(1, RunUpdater(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".config")));
        }
    }
}
