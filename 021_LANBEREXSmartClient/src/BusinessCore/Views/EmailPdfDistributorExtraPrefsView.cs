/*
 * Lets a user edit the e-mail options of an EmailPdfDistributorConfig and keep them as named
 * templates. InitView fills the controls from a config and keeps it, OK copies the controls back
 * into that same object through WriteToConfig, and GetConfig returns it to the caller. Templates
 * live in one global configuration entry that maps each name to the JSON of a config. Each save or
 * delete reads that whole entry again, changes one key and writes it back. The template list is
 * then rebuilt from the store, and one of three visibility modes is applied to the template
 * buttons.
 */
namespace LANBEREX.SmartClient.BusinessCore.Views
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Task = System.Threading.Tasks.Task;
    using System.Windows.Forms;
    using LANBEREX.BusinessCore.Interface.Configuration;
    using LANBEREX.Infrastructure.Domain;
    using LANBEREX.Infrastructure.Domain.Constants;
    using LANBEREX.Infrastructure.Library.Configuration;
    using LANBEREX.SmartClient.BusinessCore.Services;
    using LANBEREX.SmartClient.Infrastructure.Library.Views;
    using DevExpress.XtraEditors;
    using Microsoft.Practices.CompositeUI.SmartParts;
    using Newtonsoft.Json;
    using SelbeRa.Accounting.Resources;

    [SmartPart]
    public partial class EmailPdfDistributorExtraPrefsView : BaseView
    {
        /// <summary>
        /// Set by InitView and read by OK and GetConfig, so InitView must run before OK is clicked.
        /// Picking a stored template also calls InitView, so this then refers to that template's
        /// config object.
        /// </summary>
        private EmailPdfDistributorConfig _config;

        public EmailPdfDistributorExtraPrefsView()
        {
            this.InitializeComponent();

            // The designer's fixed items are replaced here. Their order matters because InitView
            // and WriteToConfig cast between SelectedIndex and EmailPdfDistributorRecipient. Index
            // 3, the fourth entry, is the one that shows the address box.
            this.ccRecipientComboBoxEdit.EditValue = UIResources.ActingPerson;
            this.ccRecipientComboBoxEdit.Properties.Items.Clear();
            this.ccRecipientComboBoxEdit.Properties.Items.AddRange(new object[] {
                UIResources.ActingPerson, 
                UIResources.ResponsiblePerson, 
                "As Specified On Item", 
                "Specific E-mail" });

            this.bccRecipientComboBoxEdit.EditValue = UIResources.ActingPerson;
            this.bccRecipientComboBoxEdit.Properties.Items.Clear();
            this.bccRecipientComboBoxEdit.Properties.Items.AddRange(new object[] {
                UIResources.ActingPerson, 
                UIResources.ResponsiblePerson, 
                "As Specified On Item", 
                "Specific E-mail" });
        }

        /// <summary>
        /// The view stays disabled while the templates load. ConfigureAwait(true) resumes on the UI
        /// thread so ShowTemplates can touch controls, and finally re-enables the view on every
        /// path.
        /// </summary>
        protected override async void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            try
            {
                this.Enabled = false;
                this.ShowTemplates(await GetTemplates().ConfigureAwait(true));
            }
            finally
            {
                this.Enabled = true;
            }
        }

        /// <summary>
        /// Any read or unpack error becomes an empty template set. Loading and refreshing therefore
        /// never throw, and the list then holds only the Empty entry.
        /// </summary>
        private async Task<EmailTemplateConfig> GetTemplates()
        {
            try
            {
                return await this.ReadTemplates().ConfigureAwait(true);
            }
            catch
            {
            }

            return new EmailTemplateConfig();
        }

        /// <summary>
        /// Reads the shared global template set for GetTemplates, and for a save or delete, which let a
        /// failed read throw rather than write over the stored templates.
        /// </summary>
        private async Task<EmailTemplateConfig> ReadTemplates()
        {
            // The service call runs on the thread pool so the UI thread is not blocked while the
            // store is read.
            var config = await Task.Run(() => this.ConfigurationService.GetConfig(
                ConfigScopeType.Global,
                "LANBEREX.BusinessCore.Interface.Constants.ConfigurationNames.EmailTemplateConfig",
                "Global")).ConfigureAwait(true);

            // With no stored entry yet, an empty set is returned and the first save creates the
            // entry.
            return config != null ? ConfigurationUtils.Unpack<EmailTemplateConfig>(config.ConfigData) : new EmailTemplateConfig();
        }

        /// <summary>
        /// Rebuilds the list with Empty always first. An entry whose JSON fails to deserialize
        /// makes the UIEmailTemplate constructor throw, so it becomes null and is filtered out
        /// rather than breaking the list.
        /// </summary>
        private void ShowTemplates(EmailTemplateConfig config, string selected = null)
        {
            var items = this.templateLookUpEdit.Properties.Items;
            items.Clear();
            items.Add(UIEmailTemplate.Empty);
            items.AddRange(
                config.Templates
                    .Select(kv =>
                    {
                        try
                        {
                            return new UIEmailTemplate(kv.Key, kv.Value);
                        }
                        catch
                        {
                            return null;
                        }
                    })
                    .Where(uitp => uitp != null)
                    .Cast<object>()
                    .ToArray());

            // Only the save path passes a name; delete and load pass none and land on Empty in
            // pre-new mode.
            if (selected != null)
            {
                // The Cast holds because every item added above is a UIEmailTemplate. The name
                // match is an exact, case-sensitive string comparison, and no match leaves
                // SelectedItem null.
                this.templateLookUpEdit.SelectedItem = items.Cast<UIEmailTemplate>().FirstOrDefault(t => t.Name == selected);
                this.SetExistingMode();
            }
            else
            {
                this.templateLookUpEdit.SelectedItem = UIEmailTemplate.Empty;
                this.SetPreNewMode();
            }
        }

        /// <summary>
        /// Fills the controls from a config and keeps it as the object that OK will write into. The
        /// CC and BCC recipient controls are only set when a recipient is present. When the value
        /// is null, the check box is cleared.
        /// </summary>
        public void InitView(EmailPdfDistributorConfig config)
        {
            this._config = config;
            // Setting this runs collateToSingleFileCheckEdit_CheckedChanged when the value
            // changes, before the CC and BCC boxes are set below.
            this.collateToSingleFileCheckEdit.Checked = this._config.CollateItems;

            this.subjectTextEdit.Text = config.Subject;
            this.bodyMemoEdit.Text = config.Body;

            if (config.CcRecipient.HasValue)
            {
                this.ccCheckEdit.Checked        = true;
                // The enum value becomes the combo index, for example 1 selects the second item
                // added in the constructor.
                this.ccRecipientComboBoxEdit.SelectedIndex = (int)config.CcRecipient.Value;
                this.ccRecipientEmailTextEdit.Text = config.CcRecipientAddresses;
            }
            else
            {
                this.ccCheckEdit.Checked = false;
            }

            if (config.BccRecipient.HasValue)
            {
                this.bccCheckEdit.Checked = true;
                this.bccRecipientComboBoxEdit.SelectedIndex = (int)config.BccRecipient.Value;
                this.bccRecipientEmailTextEdit.Text = config.BccRecipientAddresses;
            }
            else
            {
                this.bccCheckEdit.Checked = false;
            }
        }

        /// <summary>
        /// Returns the object kept by InitView, not a copy. Its fields change only when OK runs
        /// WriteToConfig.
        /// </summary>
        public EmailPdfDistributorConfig GetConfig()
        {
            return this._config;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            this.WriteToConfig(this._config);
            this.CloseView();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.CloseView();
        }

        private void ccCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            // The chained assignment ties both the combo and the address box to the check box.
            this.ccRecipientComboBoxEdit.Enabled = this.ccRecipientEmailTextEdit.Enabled = this.ccCheckEdit.Checked;
        }

        private void bccCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            this.bccRecipientComboBoxEdit.Enabled = this.bccRecipientEmailTextEdit.Enabled = this.bccCheckEdit.Checked;
        }

        private void ccRecipientComboBoxEdit_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 3 is the fourth item, the specific e-mail choice. Every other choice hides the
            // address box without clearing its text.
            this.ccRecipientEmailTextEdit.Visible = (this.ccRecipientComboBoxEdit.SelectedIndex == 3);
        }

        private void bccRecipientComboBoxEdit_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.bccRecipientEmailTextEdit.Visible = (this.bccRecipientComboBoxEdit.SelectedIndex == 3);
        }

        private void collateToSingleFileCheckEdit_CheckedChanged(object sender, System.EventArgs e)
        {
            if (collateToSingleFileCheckEdit.Checked)
            {
                // The chain assigns right to left, so the check boxes are disabled and then
                // unchecked. Unchecking runs their handlers, which disable the recipient controls,
                // and OK then writes null CC and BCC recipients.
                this.ccCheckEdit.Checked = this.bccCheckEdit.Checked = this.ccCheckEdit.Enabled = this.bccCheckEdit.Enabled = false;
            }
            else
            {
                this.bccCheckEdit.Enabled = this.ccCheckEdit.Enabled = true;
            }
        }

        /// <summary>
        /// Early returns still pass through finally, so the button is always re-enabled. Errors
        /// from saving or re-reading appear in a message box.
        /// </summary>
        private async void saveTemplateButton_Click(object sender, EventArgs e)
        {
            try
            {
                var uit = this.templateLookUpEdit.SelectedItem as UIEmailTemplate;
                this.saveTemplateButton.Enabled = false;

                string templateName;
                EmailPdfDistributorConfig config;

                // Empty stays selected after New hides the list, so Save takes the name typed into
                // the name box. If that name already exists, the stored template is replaced.
                if (uit == UIEmailTemplate.Empty)
                {
                    if (!this.IsTemplateValid())
                        return;

                    templateName = this.templateNameTextEdit.Text;
                    config = new EmailPdfDistributorConfig();
                }
                else
                {
                    templateName = uit.Name;
                    // Config is null if the stored JSON was blank; a new one is written then.
                    config = uit.Config ?? new EmailPdfDistributorConfig();
                }

                // The current control values go into the template config, not into _config.
                this.WriteToConfig(config);

                await this.SaveTemplate(templateName, config).ConfigureAwait(true);

                // Re-reads the store and selects the saved name, which switches the buttons to
                // existing mode.
                this.ShowTemplates(await this.GetTemplates().ConfigureAwait(true), templateName);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message);
            }
            finally
            {
                this.saveTemplateButton.Enabled = true;
            }
        }

        private void templateLookUpEdit_SelectedIndexChanged(object sender, EventArgs e)
        {
            var uit = this.templateLookUpEdit.SelectedItem as UIEmailTemplate;

            // Empty needs no loading. A null item, when nothing is selected, is ignored.
            if (uit == UIEmailTemplate.Empty)
            {
                this.SetPreNewMode();
            }
            else if (uit != null)
            {
                this.SetExistingMode();
                // A template stored with blank JSON gets a fresh config so InitView receives an
                // object it can read.
                if (uit.Config == null)
                    uit.Config = new EmailPdfDistributorConfig();
                this.InitView(uit.Config);
            }
        }

        private void newTemplateButton_Click(object sender, EventArgs e)
        {
            this.SetNewMode();
        }

        private async void deleteTemplateButton_Click(object sender, EventArgs e)
        {
            var uit = this.templateLookUpEdit.SelectedItem as UIEmailTemplate;

            // Empty is not a stored template, so there is nothing to delete.
            if (uit == UIEmailTemplate.Empty)
            {
                return;
            }

            try
            {
                this.deleteTemplateButton.Enabled = false;
                await this.DeleteTemplate(uit.Name).ConfigureAwait(true);
                // The list is rebuilt without a selection, which returns to Empty and pre-new
                // mode.
                this.ShowTemplates(await this.GetTemplates().ConfigureAwait(true));
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message);
            }
            finally
            {
                this.deleteTemplateButton.Enabled = true;
            }
        }

        /// <summary>
        /// An unchecked CC or BCC clears both its recipient and its addresses. A checked one stores
        /// the combo index as the enum plus the address box text, even when that box is hidden. For
        /// example, CC checked with index 1 gives CcRecipient = (EmailPdfDistributorRecipient)1.
        /// </summary>
        private void WriteToConfig(EmailPdfDistributorConfig config)
        {
            config.Body = this.bodyMemoEdit.Text;
            config.Subject = this.subjectTextEdit.Text;
            config.CollateItems = this.collateToSingleFileCheckEdit.Checked;

            if (this.ccCheckEdit.Checked)
            {
                config.CcRecipient = (EmailPdfDistributorRecipient)this.ccRecipientComboBoxEdit.SelectedIndex;
                config.CcRecipientAddresses = this.ccRecipientEmailTextEdit.Text;
            }
            else
            {
                config.CcRecipient = null;
                config.CcRecipientAddresses = null;
            }

            if (this.bccCheckEdit.Checked)
            {
                config.BccRecipient = (EmailPdfDistributorRecipient)this.bccRecipientComboBoxEdit.SelectedIndex;
                config.BccRecipientAddresses = this.bccRecipientEmailTextEdit.Text;
            }
            else
            {
                config.BccRecipient = null;
                config.BccRecipientAddresses = null;
            }
        }

        /// <summary>
        /// Adds or replaces one key in the freshly read set, then packs and writes the whole set
        /// back under the same scope, name and key used for reading.
        /// </summary>
        private async Task SaveTemplate(string templateName, EmailPdfDistributorConfig config)
        {
            var templateConfig = await this.ReadTemplates().ConfigureAwait(true);
            templateConfig.Templates[templateName] = JsonConvert.SerializeObject(config);

            await Task.Run(() => this.ConfigurationService.SaveConfig(
                    ConfigScopeType.Global,
                    "LANBEREX.BusinessCore.Interface.Constants.ConfigurationNames.EmailTemplateConfig",
                    "Global",
                    ConfigurationUtils.Pack(templateConfig))).ConfigureAwait(true);
        }

        private bool IsTemplateValid()
        {
            // Errors are cleared first so an earlier message does not remain once the name is
            // valid. Whitespace-only names are rejected, and names are not checked against
            // existing ones.
            this.ErrorProvider.ClearErrors();

            if (string.IsNullOrWhiteSpace(this.templateNameTextEdit.Text))
            {
                this.ErrorProvider.SetError(this.templateNameTextEdit, "Specify a template name");
                return false;
            }

            return true;
        }

        private async Task DeleteTemplate(string templateName)
        {
            // The whole set is read again so only the named key is removed before the set is
            // written back.
            var config = await this.ReadTemplates().ConfigureAwait(true);
            config.Templates.Remove(templateName);

            await Task.Run(() => this.ConfigurationService.SaveConfig(
                    ConfigScopeType.Global,
                    "LANBEREX.BusinessCore.Interface.Constants.ConfigurationNames.EmailTemplateConfig",
                    "Global",
                    ConfigurationUtils.Pack(config))).ConfigureAwait(true);
        }

        /// <summary>
        /// Save and New share a position, Delete and Cancel share another, and the list shares one
        /// with the name box. Each mode shows one control of each pair. In this mode the list, Save
        /// and Delete are shown.
        /// </summary>
        private void SetExistingMode()
        {
            this.saveTemplateButton.Visible = true;
            this.newTemplateButton.Visible = false;
            this.deleteTemplateButton.Visible = true;
            this.cancelTemplateButton.Visible = false;
            this.templateLookUpEdit.Visible = true;

            this.templateNameTextEdit.Visible = false;
        }

        /// <summary>
        /// Save is hidden here, so Empty can be saved only after New switches to new mode.
        /// </summary>
        private void SetPreNewMode()
        {
            this.saveTemplateButton.Visible = false;
            this.newTemplateButton.Visible = true;
            this.deleteTemplateButton.Visible = false;
            this.cancelTemplateButton.Visible = true;
            this.templateLookUpEdit.Visible = true;

            this.templateNameTextEdit.Visible = false;
        }

        /// <summary>
        /// Hides the list and shows the name box, while Empty stays selected for
        /// saveTemplateButton_Click.
        /// </summary>
        private void SetNewMode()
        {
            this.newTemplateButton.Visible = false;
            this.saveTemplateButton.Visible = true;
            this.deleteTemplateButton.Visible = false;
            this.cancelTemplateButton.Visible = true;
            this.templateLookUpEdit.Visible = false;

            this.templateNameTextEdit.Visible = true;
        }

        /// <summary>
        /// Serves as a combo item whose ToString gives the displayed text. The constructor throws
        /// on malformed JSON and leaves Config null for blank JSON.
        /// </summary>
        private class UIEmailTemplate
        {
            /// <summary>
            /// A single shared instance that ShowTemplates adds on every rebuild. The == checks
            /// against it compare references, because the class defines no equality.
            /// </summary>
            public static readonly UIEmailTemplate Empty = new UIEmailTemplate("[Save as new template]", null);

            public UIEmailTemplate(string name, string json)
            {
                this.Name = name;
                this.Config = string.IsNullOrWhiteSpace(json) ? null : JsonConvert.DeserializeObject<EmailPdfDistributorConfig>(json);
            }

            public string Name { get; set; }

            public EmailPdfDistributorConfig Config { get; set; }

            public override string ToString()
            {
                return this.Name;
            }
        }
    }
}
