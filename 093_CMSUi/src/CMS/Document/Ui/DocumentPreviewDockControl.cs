/*
 * Drives a user control that places a preference panel beside a fill panel holding the document
 * preview. A button switches the panel between half the control's width and the button's width.
 * Panel preferences are loaded in OnLoad and saved in Dispose under "DocumentPreview". Both happen
 * only when no location was recorded before, or when the configured default location still matches
 * the recorded one (case-insensitive). The splitter's dock follows the panel's dock.
 */
using System;
using System.Windows.Forms;
using CMS.Config;
using CMS.Ui.Preference;

namespace CMS.Document.Ui
{
    public partial class DocumentPreviewDockControl : UserControl
    {
        /// <summary>
        /// Starts false, so the first button click widens the panel.
        /// </summary>
        bool _previewVisible = false;

        string localPositionStatus = string.Empty;

        /// <summary>
        /// Static, so it holds the configured location last seen by any instance and lets a new
        /// instance tell whether that setting changed.
        /// </summary>
        static string GlobalPositionStatus = string.Empty;

        public Control LeftPanel
        {
            get { return previewGroup; }
        }

        public DocumentPreviewControl PreviewControl
        {
            get { return this.previewUIControl1; }
        }

        public DocumentPreviewDockControl()
        {
            InitializeComponent();
            _btnShowHidePreview.Click += new EventHandler(OnShowHideClick);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Saved preferences load on the first load of any instance, or when the configured
            // location equals the value the last instance recorded; otherwise the designer layout
            // stays.
            if(String.IsNullOrEmpty(GlobalPositionStatus) || String.Compare(CMSConfigurationSettings.GetConfigString("cms.document.preview.default.location", String.Empty), GlobalPositionStatus, true) == 0)
                this.previewGroup.LoadPreferences("DocumentPreview");

            // Both fields are updated only after the check above, so the comparison always uses
            // the earlier value.
            GlobalPositionStatus = this.localPositionStatus = CMSConfigurationSettings.GetConfigString("cms.document.preview.default.location", String.Empty);
        }

        private void ShowPreviewPane()
        {
            // With the designer size of 455 pixels, the panel becomes 227 pixels wide.
            this.previewGroup.Width = this.Width / 2;
            _previewVisible = true;
        }

        private void HidePreviewPane()
        {
            // Shrinks the panel to the button's width, 35 pixels in the designer.
            this.previewGroup.Width = _btnShowHidePreview.Width;
            _previewVisible = false;
        }

        private void OnShowHideClick(object sender, EventArgs e)
        {
            if (_previewVisible)
            {
                HidePreviewPane();
            }
            else
            {
                ShowPreviewPane();
            }
        }

        private void OnDockChanged(object sender, EventArgs e)
        {
            // Keeps the splitter docked on the same side as the panel whenever the panel's dock
            // changes.
            splitter1.Dock = this.previewGroup.Dock;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);

            if (this.previewGroup != null)
            {
                // If OnLoad never ran, localPositionStatus is still empty and the preferences are
                // saved anyway.
                if (String.IsNullOrEmpty(this.localPositionStatus) || String.Compare(CMSConfigurationSettings.GetConfigString("cms.document.preview.default.location", String.Empty), this.localPositionStatus, true) == 0)
                    this.previewGroup.SavePreferences("DocumentPreview");
            }
        }
    }
}
