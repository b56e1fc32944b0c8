using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Schema;
using CMS.Business.Util;
using CMS.Ui.Forms;
using CMS.Ui.Forms.Search;
using CMS.Ui.Forms.Util;
using CMS.Ui.Search;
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

        static DataDrivenAttributeModel Searchable(string name, string searchName, string uiClass)
        {
            var attribute = new DataDrivenAttributeModel { Name = name, UiControl = new UIControl(uiClass) };
            attribute.Attributes["searchName"] = searchName;
            return attribute;
        }

        static T Find<T>(Control parent) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                var found = child as T ?? Find<T>(child);
                if (found != null)
                    return found;
            }
            return null;
        }

        [Fact]
        public void TheSearchTermBuilderRowsGiveTheQueryOfTheirFieldAndValueAndAnEmptyRowGivesNone()
        {
            if (ModelLoaderFactory.Instance.Loader == null)
                ModelLoaderFactory.Instance.Loader = new XMLSchemaManager.ServerSideModelLoader();
            var previous = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.DOCUMENT);
            var model = (DataDrivenModel)new DataDrivenDocumentDescriptor().MakeModel(KnownDataDrivenEntities.DOCUMENT);
            model.ModelName = "Document";
            model.AddAttributeModel(Searchable("Document Name", "DocNameNoExt", "TextEdit"));
            model.AddAttributeModel(Searchable("Modified", "modified", "DateEdit"));
            DDMdlCache.Instance.AddOrUpdateModel(model);
            try
            {
                var criteria = new SearchTermCriteriaControl(new DocumentSearchTermType());
                var row = criteria.Controls.OfType<SearchTermCriterialItemControl>().Single();
                Assert.Empty(criteria.Terms);

                row.Field = "Document Name";
                Find<ComboBoxSearchTermText>(row).SearchValue = "lease draft";
                var dates = criteria.Add();
                dates.Field = "Modified";
                Find<DateSearchTermText>(dates).SearchValue = string.Format("[{0}][{1}]", new DateTime(2024, 2, 1).ToShortDateString(), new DateTime(2024, 2, 28).ToShortDateString());
                criteria.Add();

                var terms = criteria.Terms;
                Assert.Equal(2, terms.Count);
                Assert.Contains("(TYPE:DOCUMENT AND (DocNameNoExt:lease AND DocNameNoExt:draft))", terms);
                Assert.Contains("(TYPE:DOCUMENT AND (modified:[20240201 TO 20240228]))", terms);
            }
            finally
            {
                if (previous != null)
                    DDMdlCache.Instance.AddOrUpdateModel(previous);
            }
        }
    }
}
