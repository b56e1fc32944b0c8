using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Ui.Forms;
using CMS.Ui.Forms.Util;
using Xunit;

namespace Program.Tests
{
    // The desktop's core UI (020, 110, 038, 042 ...): its dialogs open under Mono and do their
    // jobs, the recently used matters keep their order, searches are built from the rows.
    [Collection("CMS settings")]
    public class DesktopCoreUiTests
    {
        static DesktopCoreUiTests()
        {
            CMSLogger.CreateInstance(log4net.LogManager.GetLogger(typeof(DesktopCoreUiTests)));
        }

        static ICaseInfoDescriptor Case(int id)
        {
            return new CaseInfoDescriptor("case", id, 1, "Matter " + id, "M" + id, false);
        }

        [Fact]
        public void TheRecentlyUsedMattersComeNewestFirstOnceEachAndTheOldestGoesPastTwenty()
        {
            string dataHome = Path.Combine(Path.GetTempPath(), "recentlyused-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataHome);
            try
            {
                var manager = new CaseRecentlyUsedManager();
                manager.Add(Case(1));
                manager.Add(Case(2));
                manager.Add(Case(3));
                manager.Add(Case(1));
                Assert.Equal(new[] { 1, 3, 2 }, manager.Get().Select(c => c.ID));

                for (int id = 4; id <= 21; id++)
                {
                    manager.Add(Case(id));
                }
                var ids = manager.Get().Select(c => c.ID).ToList();
                Assert.Equal(20, ids.Count);
                Assert.Equal(21, ids.First());
                Assert.DoesNotContain(2, ids);
                // The file keeps them oldest first, as the next start reads them back.
                string file = Path.Combine(dataHome, "Jalravel", "TalneVia", "Client", "recentlyused-cases.txt");
                Assert.Equal(Enumerable.Reverse(ids).Select(i => i.ToString()), File.ReadAllLines(file));
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", null);
            }
        }

        [Fact]
        public void ASingleInputDialogDropsDisallowedCharactersAndStaysOpenUntilTheValueIsValid()
        {
            using (var form = new SingleInputForm())
            {
                form.Title = "Folder Name";
                form.DisallowCharacters = new[] { "\\", "/" };
                form.Validator = text => text.Length < 3 ? "Too short" : null;
                form.Show();
                form.Value = "a/b";
                Assert.Equal("ab", form.Value);
                Assert.Equal("Folder Name", form.TitleControl.Title);

                Button ok = form.ButtonControl.GetButton2();
                Assert.Equal("OK", ok.Text);
                ok.PerformClick();
                Assert.True(form.Visible);
                Assert.Equal(DialogResult.None, form.DialogResult);

                form.Value = "abc";
                ok.PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
                Assert.Equal("abc", form.Value);
            }
        }
    }
}
