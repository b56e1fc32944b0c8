/*
 * Checks the deed and will wizards, the desktop's discovery of registries, reports and tools, and
 * the one-to-many list renderer. The one-to-many test builds two data-driven models in memory,
 * registers them in the shared model cache, and creates the renderer by reflection from the type
 * string its field names. A static counter gives each attribute made by Attribute a distinct Index
 * across every model built in this class. The wizard tests fill a named text box and read the
 * record back to check trimming and date handling.
 */
using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.Plugin;
using CMS.Business.Deed;
using CMS.Business.Util;
using CMS.Business.Will;
using CMS.Ui.DataDriven.Render;
using CMS.Ui.SnapIn;
using CMS.Ui.Deed.Wizards;
using CMS.Ui.Will.Wizards;
using Xunit;

namespace Program.Tests
{
    // 094's deed and will registries (a record's fields put into its wizard and read back) and
    // 092's one-to-many field (found by the type string its model names; its rows, the delete
    // and the auto-populate of a new entry from the record).
    [Collection("CMS settings")]
    public class DesktopFormsLegalTests
    {
        /// <summary>
        /// Sets up the logger and an empty session table once, before this class is first used.
        /// </summary>
        static DesktopFormsLegalTests()
        {
            CMSLogger.CreateInstance(log4net.LogManager.GetLogger(typeof(DesktopFormsLegalTests)));
            SessionTable.Instance.Table = new System.Collections.Generic.Dictionary<string, string>();
        }

        /// <summary>
        /// Controls.Find with true searches nested controls too; Single throws when the name is
        /// missing or used twice.
        /// </summary>
        static void Type(Form form, string name, string text)
        {
            form.Controls.Find(name, true).Single().Text = text;
        }

        /// <summary>
        /// Gives the full type names of the plug-ins found for the given interface type.
        /// </summary>
        static System.Collections.Generic.List<string> Plugins(System.Type type)
        {
            return new PluginManager { PluginType = type, InterfacePlugin = true }.GetPlugins().Cast<object>().Select(p => p.GetType().FullName).ToList();
        }

        [Fact]
        public void TheDesktopFindsTheRegistriesReportsAndConflictCheckBesideIt()
        {
            var snapIns = SnapInManager.Instance.SnapIns.Cast<object>().Select(s => s.GetType().FullName).ToList();
            Assert.Contains("CMS.Ui.Deed.Registrar.DeedRegistrarSnapIn", snapIns);
            // Both registrar snap-ins have the same class name in different namespaces, so only
            // the full names tell them apart.
            Assert.Contains("CMS.Ui.Will.Registrar.DeedRegistrarSnapIn", snapIns);
            Assert.Contains("CMS.Ui.Plugin.WillRegistryPlugin", Plugins(typeof(CMS.Ui.Plugin.IRegistryPlugin)));
            Assert.Contains("CMS.Ui.Reports.CallLog.CallLogReportSnapIn", Plugins(typeof(CMS.Ui.Reports.IReportSnapIn)));
            Assert.Contains("CMS.Ui.Conflict.SnapIn.ConflictCheckToolSnapIn", Plugins(typeof(IToolSnapIn)));
        }

        /// <summary>
        /// Shared by every Attribute call and never reset, so indexes keep rising across tests.
        /// </summary>
        static int index;

        static DataDrivenAttributeModel Attribute(DataDrivenModel model, string name, string uiClass)
        {
            // SqlName is the lower-cased name, so "Reference" gives "reference".
            var attribute = new DataDrivenAttributeModel { Name = name, SqlName = name.ToLower(), Index = index++ };
            attribute.UiControl = new UIControl(uiClass);
            model.AddAttributeModel(attribute);
            return attribute;
        }

        [Fact]
        public void AOneToManyFieldFoundByItsTypeStringListsItsEntriesAndADeleteTakesOneOutOfItsValue()
        {
            var parties = new DataDrivenGenericOneToManyModel("oe.party092") { ModelName = "Party", SqlName = "dd_party092" };
            Attribute(parties, "Name", "CMS.Ui.DataDriven.Render.StringTypeRenderer").Attributes["summarydisplay"] = "true";
            // The autopopulate value names the record's attribute to copy into this one, Reference
            // here.
            Attribute(parties, "Matter", "CMS.Ui.DataDriven.Render.StringTypeRenderer").Attributes["autopopulate"] = "Reference";
            var matter = new DataDrivenGenericOneToManyModel("oe.matter092") { ModelName = "Matter", SqlName = "dd_matter092" };
            Attribute(matter, "Reference", "CMS.Ui.DataDriven.Render.StringTypeRenderer");
            // The class name carries its library after the comma, so Type.GetType can load it from
            // that library.
            var field = Attribute(matter, "Parties", "CMS.Ui.DataDriven.Render.OneToManyListViewTypeRenderer,CMSOneToManyRendererLibrary");
            // Names the child model by its type string, the one given to the parties model.
            field.UiControl.Attributes[OneToManyConstants.MODEL] = "oe.party092";
            if (ModelLoaderFactory.Instance.Loader == null)
                ModelLoaderFactory.Instance.Loader = new CMS.Business.DataDriven.Schema.XMLSchemaManager.ServerSideModelLoader();
            DDMdlCache.Instance.AddOrUpdateModel(parties);
            DDMdlCache.Instance.AddOrUpdateModel(matter);
            IDataDrivenInfo record = matter.MakeInstance(false);
            record.ID = 4092;
            record["Reference"].Value = "M-4092";

            // The desktop's form makes the renderer from the type string its model names.
            var renderer = (OneToManyListViewTypeRenderer)Activator.CreateInstance(System.Type.GetType(field.UiControl.ClassName));
            // Starts from the field's UI attributes, then adds the record and the field's model
            // under the renderer's keys.
            var config = new Hashtable(field.UiControl.Attributes);
            config[ADefaultRenderer.INFO_OBJECT] = record;
            config[ADefaultRenderer.INFO_ATTRIBUTE_MODEL] = field;
            Assert.True(renderer.Initialise(config));

            var vendor = parties.MakeInstance(false);
            vendor["Name"].Value = "Vendor";
            var purchaser = parties.MakeInstance(false);
            purchaser["Name"].Value = "Purchaser";
            // The collection is made with the record's id, 4092.
            renderer.Value = new OneToManyCollection(4092) { vendor, purchaser };
            Assert.Equal(2, renderer.View.Values.Count);

            // Vendor leaves both the renderer's value and its view.
            OneToManyListViewActions.DeleteAction(renderer, vendor, false);
            Assert.Equal(new[] { purchaser }, ((OneToManyCollection)renderer.Value).ToArray());
            Assert.Equal(new[] { purchaser }, renderer.View.Values.ToArray());

            // A new entry takes the record's values its attributes name, unless it has one.
            var added = OneToManyListViewActions.AutoPopulate(parties.MakeInstance(false), record, false);
            Assert.Equal("M-4092", added["Matter"].Value);
            Assert.Same(record, OneToManyListViewActions.cache[4092]);
            var kept = parties.MakeInstance(false);
            kept["Matter"].Value = "M-1";
            // Matter already holds "M-1", so it is kept rather than overwritten.
            Assert.Equal("M-1", OneToManyListViewActions.AutoPopulate(kept, record, false)["Matter"].Value);
        }

        [Fact]
        public void ADeedsFieldsStandInItsWizardAndAreReadBackTrimmedWithTheDayOnly()
        {
            // InstructionDate has a time of day, which the wizard drops when read back.
            var deed = new DeedInfo { Name = "Conveyance 12 High St", TransferorName = "A. Vendor", StampDuty = "1,000", Notes = "Original in the safe",
                InstructionDate = new DateTime(2024, 3, 1, 15, 30, 0), RegistrationDate = new DateTime(2024, 4, 2), LodgmentDate = new DateTime(2024, 3, 20) };
            using (var wizard = new DeedWizard(deed))
            {
                // The surrounding spaces are trimmed off when the deed is read back.
                Type(wizard, "nameText", "  Conveyance 14 High St  ");
                DeedInfo read = wizard.Deed;
                // The wizard writes back into the deed it was given rather than making a new one.
                Assert.Same(deed, read);
                Assert.Equal("Conveyance 14 High St", read.Name);
                Assert.Equal(new DateTime(2024, 3, 1), read.InstructionDate);
                Assert.Equal("A. Vendor", read.TransferorName);
                Assert.Equal("1,000", read.StampDuty);
                Assert.Equal("Original in the safe", read.Notes);
            }
        }

        [Fact]
        public void AWillsFieldsStandInItsWizardAndAreReadBackTrimmedWithTheDayOnly()
        {
            var will = new WillInfo { Name = "Last will of J. Smith", Custodian = "Smith & Co", Storage = "Strong room",
                SignatureDate = new DateTime(2020, 6, 5, 11, 0, 0), ProbateDate = new DateTime(2024, 1, 9) };
            using (var wizard = new WillWizard(will))
            {
                // The leading and trailing spaces are trimmed; the signature date's hour is
                // dropped.
                Type(wizard, "nameText", " Last will of John Smith ");
                WillInfo read = wizard.Will;
                Assert.Equal("Last will of John Smith", read.Name);
                Assert.Equal(new DateTime(2020, 6, 5), read.SignatureDate);
                Assert.Equal("Smith & Co", read.Custodian);
                Assert.Equal("Strong room", read.Storage);
            }
        }
    }
}
