/*
 * Lets the user view and edit the HotDocs integration settings. LoadSettings copies five config
 * values into the controls. EnableDirtyCheck then hooks the same five controls to the base class's
 * setDirty. SaveSettings writes every value to both the remote and local settings, but only while
 * isDirty is set, and then resets the session's libraries. The enable checkbox shows or hides the
 * otherwise hidden layout items, and the browse and Test buttons fill in and check the two paths.
 * Call LoadSettings before EnableDirtyCheck, or filling the controls will already fire setDirty.
 */
using CMS.Business.Util;
using CMS.Config;
using CMS.Hotdocs.Shared;
using CMS.Ui.Forms.HotDocs;
using CMS.Ui.Options.Form;
using DevExpress.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace CMS.Ui.Tag.Forms
{
    public partial class HotDocsIntegrationOptionsTab : CMS.Ui.Forms.AIntegrationOptionsTab
    {
        /// <summary>
        /// Created in the constructor and placed inside tagMappingParentPanel, so it stays hidden
        /// until the enable checkbox is checked.
        /// </summary>
        private HotDocsTagMappingControl tagMappingPanel = null;
        /// <summary>
        /// Resolved once and shared. The tag mapping control receives it, and SaveSettings calls
        /// ResetLibraries on it.
        /// </summary>
        private IHotDocsMgmtSession hotdocsMgmtSession = null;
        public HotDocsIntegrationOptionsTab()
        {
            // Must run first, because tagMappingParentPanel only exists after InitializeComponent.
            InitializeComponent();
            hotdocsMgmtSession = SessionResolver.Resolve(typeof(IHotDocsMgmtSession), "HotDocsMgmtSession") as IHotDocsMgmtSession;
            tagMappingPanel = new HotDocsTagMappingControl(hotdocsMgmtSession);
            // Fill docking makes the mapping control resize along with its host panel.
            tagMappingPanel.Dock = DockStyle.Fill;
            tagMappingParentPanel.Controls.Add(tagMappingPanel);
            
        }

        public DevExpress.XtraEditors.TextEdit MacroEdit { get => macroWaitTextEdit; }
        public DevExpress.XtraEditors.ButtonEdit DataLocationEdit { get => dataLocationButtonEdit; }
        public DevExpress.XtraEditors.ButtonEdit ExecutableEdit { get => executableLocationButtonEdit;}

        public CheckBox EnabledCheckBox { get { return hotDocsEnabledCheckbox; } }

        public CheckBox LegacyIngestCheckbox { get { return useLegacyCheckbox; } }
        public override EventHandler ControlChanged { get; set; }

        /// <summary>
        /// Reads cms.hotdocs.isvisible, which is a separate key from the cms.hotdocs.enabled value
        /// this tab edits.
        /// </summary>
        public override bool IsEnabled { get { return CMS.Business.Configuration.ConfigurationMgmtSessionSingleton.Session.GetConfigBoolean("cms.hotdocs.isvisible", false); }  }

        private void hotDocsEnabledCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            // One value for every item: checked gives Always, unchecked gives Never, matching the
            // designer's starting state of Never.
            DevExpress.XtraLayout.Utils.LayoutVisibility visibility  = hotDocsEnabledCheckbox.Checked ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // A chained assignment evaluates right to left, so all eight items end up with the
            // same visibility. The separators and spacers are not in the chain and stay visible.
            this.executableLayoutItem.Visibility = this.dataLayoutItem.Visibility = this.macroWaitLayoutItem.Visibility = this.legacyCheckboxLayoutControlItem.Visibility =  this.testButtonLayoutControlItem.Visibility = this.answerFileLayoutItem.Visibility = this.simpleLabelItem1.Visibility = this.tagMappingPanelLayoutControlItem.Visibility = visibility;


            // ControlChanged is a plain settable property, so it may be null. It is invoked with
            // null event args.
            if (this.ControlChanged != null)
                this.ControlChanged(this, null);
        }

        private void dataLocationButtonEdit_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            // Seeds the dialog with the current path so it opens there.
            if (!string.IsNullOrEmpty(dataLocationButtonEdit.Text))
                fbd.SelectedPath = dataLocationButtonEdit.Text;
            // Cancelling leaves the text unchanged and raises no ControlChanged.
            if (fbd.ShowDialog() == DialogResult.OK)
            {
                dataLocationButtonEdit.Text = fbd.SelectedPath;
                if (this.ControlChanged != null)
                    this.ControlChanged(this, null);
            }
        }

        private void executableLocationButtonEdit_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            OpenFileDialog fbd = new OpenFileDialog();
            fbd.Filter = "HotDocs Executable (*.exe)|*exe";
            fbd.Multiselect = false;
            // Prefills the dialog with the current executable path.
            if (!string.IsNullOrEmpty(executableLocationButtonEdit.Text))
                fbd.FileName = executableLocationButtonEdit.Text;
            if (fbd.ShowDialog() == DialogResult.OK)
            {
                executableLocationButtonEdit.Text = fbd.FileName;
                if (this.ControlChanged != null)
                    this.ControlChanged(this, null);
            }
        }

        private void testButton_Click(object sender, EventArgs e)
        {
            List<string> errors = new List<string>();
            // Only checks that the paths exist on disk; nothing is launched. For example, an empty
            // data location with a valid executable produces exactly one error line.
            if (string.IsNullOrEmpty(dataLocationButtonEdit.Text) || !Directory.Exists(dataLocationButtonEdit.Text))
            {
                errors.Add("Data location is not set or is not reachable");
            }
            if (string.IsNullOrEmpty(this.executableLocationButtonEdit.Text) || !File.Exists(this.executableLocationButtonEdit.Text))
            {
                errors.Add("Executable location is not set or is not reachable");
            }
            if (errors.Count == 0)
            {
                MessageBox.Show("Success!");
            }
            else
            {
                // Each error appears on its own line under the "Error:" heading.
                MessageBox.Show("Error:" +  Environment.NewLine + string.Join(Environment.NewLine, errors));
            }
        }

        public override string TabName => "HotDocs";



        public override void EnableDirtyCheck()
        {
            // Clears the flag before subscribing, so the tab starts out clean from this point.
            this.isDirty = false;
            this.macroWaitTextEdit.TextChanged += base.setDirty;
            this.executableLocationButtonEdit.TextChanged += base.setDirty;
            this.dataLocationButtonEdit.TextChanged += base.setDirty;
            this.hotDocsEnabledCheckbox.CheckedChanged += base.setDirty;
            this.useLegacyCheckbox.CheckedChanged += base.setDirty;
        }

        public override void DisableDirtyCheck()
        {
            // Removes the same five handlers; removing a delegate that was never added does
            // nothing.
            this.macroWaitTextEdit.TextChanged -= base.setDirty;
            this.executableLocationButtonEdit.TextChanged -= base.setDirty;
            this.dataLocationButtonEdit.TextChanged -= base.setDirty;
            this.hotDocsEnabledCheckbox.CheckedChanged -= base.setDirty;
            this.useLegacyCheckbox.CheckedChanged -= base.setDirty;
        }

        public override void LoadSettings()
        {
            // Uses the same five keys that SaveSettings writes.
            EnabledCheckBox.Checked = CMSConfigurationSettings.GetConfigBoolean("cms.hotdocs.enabled");
            LegacyIngestCheckbox.Checked = CMSConfigurationSettings.GetConfigBoolean("cms.hotdocs.useoldingest");
            ExecutableEdit.Text = CMSConfigurationSettings.GetConfigString("cms.hotdocs.executable");
            DataLocationEdit.Text = CMSConfigurationSettings.GetConfigString("cms.hotdocs.datadirectory");
            MacroEdit.Text = CMSConfigurationSettings.GetConfigString("cms.hotdocs.macrowait");
        }

        public override void SaveSettings()
        {
            // When nothing was edited, no keys are written and the libraries are not reset.
            if (this.isDirty)
            {
                // Each key goes to the remote store and to the in-memory AppSettings, so the
                // running process sees the change immediately. Booleans are stored through
                // bool.ToString, which gives "True" or "False".
                CMSConfigurationSettings.RemoteAppSettings.CreateOrUpdateKey("cms.hotdocs.macrowait", MacroEdit.Text, string.Empty);
                CMSConfigurationSettings.AppSettings["cms.hotdocs.macrowait"] = MacroEdit.Text;
                CMSConfigurationSettings.RemoteAppSettings.CreateOrUpdateKey("cms.hotdocs.datadirectory", DataLocationEdit.Text, string.Empty);
                CMSConfigurationSettings.AppSettings["cms.hotdocs.datadirectory"] = DataLocationEdit.Text;
                CMSConfigurationSettings.RemoteAppSettings.CreateOrUpdateKey("cms.hotdocs.executable", ExecutableEdit.Text, string.Empty);
                CMSConfigurationSettings.AppSettings["cms.hotdocs.executable"] = ExecutableEdit.Text;
                CMSConfigurationSettings.RemoteAppSettings.CreateOrUpdateKey("cms.hotdocs.enabled", EnabledCheckBox.Checked.ToString(), string.Empty);
                CMSConfigurationSettings.AppSettings["cms.hotdocs.enabled"] = EnabledCheckBox.Checked.ToString();
                CMSConfigurationSettings.RemoteAppSettings.CreateOrUpdateKey("cms.hotdocs.useoldingest", LegacyIngestCheckbox.Checked.ToString(), string.Empty);
                CMSConfigurationSettings.AppSettings["cms.hotdocs.useoldingest"] = LegacyIngestCheckbox.Checked.ToString();
                // Runs after all five keys are updated, so the reset sees the new values.
                this.hotdocsMgmtSession.ResetLibraries();
            }
        }

        public override void EnableApplyButton(object sender, EventArgs e)
        {
            // The is check already fails on null, so the tab only acts when hosted in a
            // CMSOptionsForm. It then enables that form's third button.
            if (ParentForm != null && ParentForm is CMSOptionsForm)
            {
                CMSOptionsForm cmsOptionsForm = ParentForm as CMSOptionsForm;
                cmsOptionsForm.ButtonControl.GetButton3().Enabled = true;
            }
        }
    }
}
