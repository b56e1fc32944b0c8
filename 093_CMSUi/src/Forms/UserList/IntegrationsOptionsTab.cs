/*
 * Builds an options tab that puts every enabled IIntegrationOptionsTab plugin into its own inner
 * tab page, and only administrators are offered it. The constructor finds the plugins, loads each
 * one's settings and wires its ControlChanged event to the shared dirty handler. SaveOptions later
 * walks the same optionsTabs list to save them. The first time the tab is entered, it clears the
 * AcceptButton of the options form three parents up.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.Utils.Extensions;
using System.Windows.Forms;
using CMS.Business.Plugin;
using CMS.Business.Util;
using CMS.Ui.Options;
using CMS.Ui.Options.Form;
using CMS.Ui.Util;
using DevExpress.XtraTab;
using CMS.Business.Localisation;

namespace CMS.Ui.Forms.UserList {
    /// <summary>Summary description for Integrations OptionsTab.</summary>
    public class IntegrationsOptionsTab : AOptionTab {
        private DevExpress.XtraTab.XtraTabControl _tabControl;
        /// <summary>
        /// Holds the enabled plugins in the order their tabs were added; Initialise and SaveOptions
        /// both read it.
        /// </summary>
        private List<IIntegrationOptionsTab> optionsTabs = new List<IIntegrationOptionsTab>();
        /// <summary>
        /// Set after the first OnEnter so the one-off setup runs only once.
        /// </summary>
        private bool _loaded = false;

        /// <summary> Required designer variable. </summary>
        private IContainer components = null;

        /// <summary> Initialises a new instance of the IntegrationsOptionsTab class. </summary>
        public IntegrationsOptionsTab() {
            InitializeComponent();

            // Add tabs
            AddTabs();

            // InitializeComponent suspends _tabControl's layout without resuming it, so the pages
            // added by AddTabs are laid out here in one pass.
            _tabControl.ResumeLayout();
        }

        private void AddTabs() {
            // Asks the plugin manager for interface plugins of type IIntegrationOptionsTab; a
            // plugin whose IsEnabled is false gets neither a list entry nor a tab.
            PluginManager plgMgr = new PluginManager();
            plgMgr.InterfacePlugin = true;
            plgMgr.PluginType = typeof(IIntegrationOptionsTab);
            var plugins = plgMgr.GetPlugins();
            foreach (IIntegrationOptionsTab plugin in plugins) {
                if (plugin.IsEnabled) {
                    optionsTabs.Add(plugin);
                    InitialiseAndAddTab(plugin);
                }
            }
        }

        private void InitialiseAndAddTab(IIntegrationOptionsTab plugin) {
            XtraTabPage tab = new XtraTabPage();
            // Each plugin must derive from UserControl, otherwise the as-cast yields null and
            // setting Dock throws, failing the constructor.
            UserControl uc = plugin as UserControl;

            uc.Dock = DockStyle.Fill;
            uc.Location = new System.Drawing.Point(0, 0);
            uc.Size = new System.Drawing.Size(600, 309);
            uc.TabIndex = 0;

            //Add Control
            tab.Controls.Add(uc);

            tab.Text = plugin.TabName;

            // Settings are loaded before the dirty check is enabled and before ControlChanged is
            // hooked, so dirtyControl_Click cannot fire while the loaded values are filled in.
            plugin.LoadSettings();
            plugin.EnableDirtyCheck();
            plugin.ControlChanged += dirtyControl_Click;

            _tabControl.TabPages.Add(tab);
        }

        public override bool Initialise() {
            /* Only administrators should see this tab */
            if (!Authentication.Instance.LoggedOnUser.HasRole("Administrator")) {
                return false;
            } else {
                // An administrator still gets false when the constructor found no enabled plugin,
                // the same result as for other users.
                return optionsTabs.Count > 0;
            }
        }

        public override string GetTabName() {
            return "Other Integrations";
        }

        public override string GetTabTooltip() {
            return "This tab contains options to define and edit configuration settings for various integrations";
        }

        public override string GetTabDescription() {
            return "This tab contains options to define and edit settings for various integrations";
        }

        public override OptionsTabType GetOptionsTabType() {
            return OptionsTabType.SystemOptionsTab;
        }

        public override bool SaveOptions() {
            try {
                // Each tab's dirty check is off while it saves. An exception ends the loop and
                // false is returned, so earlier tabs stay saved, later ones are not saved, and the
                // failing tab's dirty check stays off.
                foreach (IIntegrationOptionsTab tab in optionsTabs) {
                    tab.DisableDirtyCheck();
                    tab.SaveSettings();
                    tab.EnableDirtyCheck();
                }

                return true;
            } catch (Exception e) {
                CMSLogger.Logger.Error(e);
                return false;
            }
        }

        private void CustomInitializeComponent() {
            try {
                (Parent.Parent.Parent as CMSOptionsForm).AcceptButton = null;
            }
            catch (Exception) {
                // N.B. Just a precautionary step
            }
        }

        protected override void OnEnter(EventArgs e) {
            base.OnEnter(e);

            // _loaded becomes true even when setup throws, so a failure is logged once and not
            // retried.
            if (!_loaded) {
                try {
                    CustomInitializeComponent();
                } catch (Exception innerEx) {
                    CMSLogger.Logger.Error("Failed to initialise DocuSignTab.", innerEx);
                }

                _loaded = true;
            }
        }

        /// <summary>Handles the AcceptButton click event of the form containing this control.</summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void acceptButton_Click(object sender, EventArgs e) {
            SaveOptions();
        }

        /// <summary>Clean up any resources being used.</summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> Required method for Designer support - do not modify the contents of this method with the code editor. </summary>
        private void InitializeComponent() {
            this._tabControl = new DevExpress.XtraTab.XtraTabControl();
            this._tabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tabControl
            // 
            this._tabControl.Dock = DockStyle.Fill;
            this._tabControl.Location = new System.Drawing.Point(0, 0);
            this._tabControl.Name = "_tabControl";
            this._tabControl.Size = new System.Drawing.Size(660, 309);
            this._tabControl.TabIndex = 0;

            this.Controls.Add(this._tabControl);
            this.Name = "IntegrationOptionsTab";
            this.Size = new System.Drawing.Size(660, 309);
            this.ResumeLayout(false);

        }
        #endregion
    } // Class
} // Namespace
