using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.Dictation;
using CMS.Ui.Dictation.ListView;
using CMS.Ui.User;
using Xunit;

namespace Program.Tests
{
    // 048's dictation import: its window built as Main builds it once the logon dialog returns (every logon is
    // refused by the licence check here, so the test begins behind it), with the keys of 048's shipped config, on
    // the CMS server started on the SQL Server stand-in as ServerStartTests starts them.
    [Collection("CMS settings")]
    public class DictationImportTests
    {
        static DictationImportTests()
        {
            CMSLogger.CreateInstance(log4net.LogManager.GetLogger(typeof(DictationImportTests)));
        }

        // Sets the field (a cache of the sessions that the window reaches) and gives back the value it held.
        static object Swap(Type owner, object target, string field, object value)
        {
            FieldInfo holder = owner.GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic);
            object previous = holder.GetValue(target);
            holder.SetValue(target, value);
            return previous;
        }

        [Fact]
        public void TheImportWindowListsTheDictationsOfTheConfiguredSource()
        {
            string source = Path.Combine(Path.GetTempPath(), "dictations-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(source);
            string dictation = Path.Combine(source, "Letter to Smith.dss");
            File.WriteAllText(dictation, "audio");
            string port, log;
            using (ServerStartTests.StartOnStandIn(out port, out log))
            {
                string shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../048_CMS/App.config");
                var settings = XDocument.Load(shipped).Descendants("appSettings").Elements("add")
                    .ToDictionary(add => (string)add.Attribute("key"), add => (string)add.Attribute("value"));
                Assert.Contains("cms.dictation.source", settings.Keys);
                settings["cms.port"] = port;
                settings["cms.dictation.source"] = source;
                var before = settings.Keys.ToDictionary(key => key, key => CMSConfigurationSettings.AppSettings[key]);
                foreach (var setting in settings)
                    CMSConfigurationSettings.AppSettings[setting.Key] = setting.Value;
                ServerStartTests.RegisterChannel();
                object table = Swap(typeof(SessionTable), SessionTable.Instance, "_sessionTable", null);
                object proxy = Swap(typeof(UserSessionProxy), null, "instance", null), session = Swap(typeof(UserMgmtSessionSingleton), null, "_instance", null);
                try
                {
                    // A message box the window shows is closed as a user would, so that the test fails rather than waits.
                    using (DesktopJobsTests.Answer<System.Windows.Forms.Form>(DesktopJobsTests.CloseMessageBox))
                    using (var window = new CMSDictationImport())
                    {
                        var list = (DictationListView)typeof(CMSDictationImport).GetField("innerListView", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(window);
                        Assert.Contains(dictation, list.Items.Cast<DictationListItem>().Select(item => item.DictationFilename));
                    }
                }
                finally
                {
                    Swap(typeof(UserSessionProxy), null, "instance", proxy);
                    Swap(typeof(UserMgmtSessionSingleton), null, "_instance", session);
                    Swap(typeof(SessionTable), SessionTable.Instance, "_sessionTable", table);
                    foreach (var setting in before)
                        CMSConfigurationSettings.AppSettings[setting.Key] = setting.Value;
                    Directory.Delete(source, true);
                }
            }
        }
    }
}
