/*
 * Edits a report's name, folder, description, orientation, the data models it reports on and the
 * user roles allowed to see it. The constructor fills the "Report On" list from a model list
 * shared by all instances, rebuilt only when the model cache has been reset since it was built. It
 * also fills the security list with every user role, with the two administrator roles checked by
 * default. Callers read and write the selections through the ModelIds and UserRoles properties.
 * ModelChanged fires with the selected model list as its sender when ModelIds is assigned or when
 * the model popup closes.
 */
#region Using

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.Reports;
using CMS.Business.Security;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Ui.User;
using CMS.Ui.Util;

#endregion

namespace CMS.Ui.Reports.Forms
{
    /// <summary>
    /// A form that contains the common properties of reports.
    /// </summary>
    public class ReportPropertiesControl : UserControl
    {
        #region Fields

        /// <summary>
        /// Shared by every instance; built once in the constructor and reused until DDMdlCache
        /// reports a later reset time than MODELS_TIMESTAMP.
        /// </summary>
        private static List<ModelItem> MODELS;
        /// <summary>
        /// UTC time MODELS was last built, compared against DDMdlCache.Instance.CacheResetTime.
        /// </summary>
        private static DateTime MODELS_TIMESTAMP;

        /// <summary>
        /// Selected models; refreshed from the combo's check marks only in OnPopupClosed or the
        /// ModelIds setter.
        /// </summary>
        private List<IDataDrivenModel> models = new List<IDataDrivenModel>();
        private IContainer components = null;

        private Label nameLabel;
        private TextEdit nameText;
        private Label reportOnLabel;
        private CheckedComboBoxEdit reportOnCombo;
        private Label categoryLabel;
        private TextEdit categoryText;
        private Label securityLabel;
        private CheckedComboBoxEdit securityComboBox;
        private Label orientationLabel;
        private ComboBoxEdit orientationComboBox;
        private Label descriptionLabel;
        private MemoEdit descriptionText;
        [field: NonSerialized]
        public event EventHandler ModelChanged;

        /// <summary>
        /// Gets or sets the name of the report.
        /// </summary>
        /// <value>The name of the report.</value>
        public string ReportName
        {
            // Trimmed, so a name of only spaces reads back as an empty string.
            get { return nameText.Text.Trim(); }
            set { nameText.Text = value; }
        }

        /// <summary>
        /// Gets or sets the Folder of the report.
        /// </summary>
        /// <value>The Folder of the report.</value>
        public string Category
        {
            get { return categoryText.Text.Trim(); }
            set { categoryText.Text = value; }
        }

        /// <summary>
        /// Gets or sets the description of the report.
        /// </summary>
        /// <value>The description of the report.</value>
        public string Description
        {
            get { return descriptionText.Text.Trim(); }
            set { descriptionText.Text = value; }
        }

        /// <summary>
        /// Gets or sets the model.
        /// </summary>
        /// <value>The model.</value>
        public List<IDataDrivenModel> Models
        {
            get { return models; }
            // Replaces the list without touching the combo's check marks or raising ModelChanged.
            set { models = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether report's orientation is landscape.
        /// </summary>
        /// <value>
        /// <see langword="true"/> if landscape; otherwise, <see langword="false"/>.
        /// </value>
        public bool Landscape
        {
            // Case-insensitive match, so any text other than "Landscape" (including empty) counts
            // as portrait.
            get { return String.Compare(orientationComboBox.Text, "Landscape", true) == 0; }

            set { orientationComboBox.Text = value ? "Landscape" : "Portrait"; }
        }

        /// <summary>
        /// Model IDs of the selected models; the getter reads the models field, not the combo.
        /// </summary>
        public List<string> ModelIds
        {
            set
            {
                // IDs the cache cannot resolve are dropped, so reading back ["a","missing"] gives
                // only ["a"].
                models = new List<IDataDrivenModel>();
                foreach (string modelId in value)
                {
                    IDataDrivenModel model = DDMdlCache.Instance.GetModel(modelId);
                    if (model != null)
                    {
                        models.Add(model);
                    }
                }

                foreach (CheckedListBoxItem checkBoxModel in reportOnCombo.Properties.Items)
                {
                    ModelItem item = checkBoxModel.Value as ModelItem;
                    if (item == null) continue;
                    // Sets every item explicitly, so models checked earlier but absent from the
                    // new IDs become unchecked.
                    checkBoxModel.CheckState = models.Contains(item.model) ? CheckState.Checked : CheckState.Unchecked;
                }

                if (ModelChanged != null)
                {
                    // Subscribers receive the models list itself as the sender, not this control.
                    ModelChanged(models, EventArgs.Empty);
                }
            }
            get
            {
                List<string> list = new List<string>();
                foreach (IDataDrivenModel model in models)
                {
                    list.Add(model.ID);
                }
                return list;
            }
        }

        public List<string> UserRoles
        {
            set
            {
                // Only adds checks: roles already checked, such as the administrator defaults from
                // the constructor, stay checked.
                foreach (string userRole in value)
                {
                    foreach (CheckedListBoxItem checkBoxItem in securityComboBox.Properties.Items)
                    {
                        IUserRoleInfo item = checkBoxItem.Value as IUserRoleInfo;
                        if (item == null) continue;
                        // Case-insensitive name match; the first matching item is checked and the
                        // inner search stops.
                        if (String.Compare(userRole, item.Name, true) == 0)
                        {
                            securityComboBox.Properties.Items[item].CheckState = CheckState.Checked;
                            break;
                        }
                    }
                }
            }
            get
            {
                List<string> list = new List<string>();
                // Each checked value is cast to IUserRoleInfo, which holds because the constructor
                // adds only role objects.
                foreach (IUserRoleInfo userRole in securityComboBox.Properties.Items.GetCheckedValues())
                {
                    list.Add(userRole.Name);
                }
                return list;
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportPropertiesControl"/> class.
        /// </summary>
        public ReportPropertiesControl()
        {
            InitializeComponent();
            // Hides the "select all" entry so each model must be chosen individually.
            reportOnCombo.Properties.SelectAllItemVisible = false;
            reportOnCombo.Closed += OnPopupClosed;

            // Rebuilds when no list exists yet or the model cache was reset after the last build.
            if (MODELS == null || MODELS_TIMESTAMP < DDMdlCache.Instance.CacheResetTime)
            {
                MODELS = new List<ModelItem>();
                List<IDataDrivenModel> aggregateModels = EntityUtil.AggregateModels(KnownDataDrivenEntities.ENTITY, true);
                foreach (IDataDrivenModel model in DDMdlCache.Instance.GetModels(true).Values)
                {

                    // A model qualifies if it is flagged reportable, is a case, client or generic
                    // case model, or is one of the entity's aggregate models, and the security
                    // list must also allow it for the logged-on user at build time.
                    if ((model.Attributes.GetBoolean(ReportConstants.REPORTABLE, false) ||
                         model is IDataDrivenCaseModel || model is Business.DataDriven.IDataDrivenClientModel || model is IGenericCaseDataDrivenModel || aggregateModels.Contains(model))
                         && SecurityListManager.Instance.Evaluate(model, Authentication.Instance.LoggedOnUser))
                    {
                        MODELS.Add(new ModelItem(model));
                    }
                }
                // Requires ModelItem to be comparable; the sorted order is the order shown in the
                // combo.
                MODELS.Sort();
                MODELS_TIMESTAMP = DateTime.UtcNow;
            }
            foreach (ModelItem model in MODELS)
            {
                reportOnCombo.Properties.Items.Add(model);
            }

            // Roles are collected into a list so they can be sorted by name before being added.
            List<IUserRoleInfo> rolesList = IteratorUtil.GetAllAndRelease<IUserRoleInfo>(UserSessionProxy.Instance.GetAllUserRoles());
            rolesList.Sort(new UserRoleComparer());
            foreach (IUserRoleInfo role in rolesList)
            {
                int idx = securityComboBox.Properties.Items.Add(role);
                // "Administrator" and "Report Administrator" start checked, matched regardless of
                // case.
                if (String.Compare(role.Name, "Administrator", true) == 0 || String.Compare(role.Name, "Report Administrator", true) == 0)
                {
                    securityComboBox.Properties.Items[idx].CheckState = CheckState.Checked;
                }
            }
        }

        #endregion

        #region Private Methods

        private void OnPopupClosed(object sender, ClosedEventArgs e)
        {
            // Without a subscriber the models field is left unchanged, so ModelIds keeps returning
            // the previous selection.
            if (ModelChanged == null) return;
            
            models = new List<IDataDrivenModel>();
            foreach (CheckedListBoxItem checkBoxModel in reportOnCombo.Properties.Items)
            {
                if (checkBoxModel.CheckState == CheckState.Checked)
                {
                    // Rebuilds the selection from scratch from every checked combo item.
                    models.Add((checkBoxModel.Value as ModelItem).model);
                }
            }
            ModelChanged(models, EventArgs.Empty);
        }

        #endregion

        #region IDisposable implementation

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><see langword="true"/> to release both managed and unmanaged resources;
        /// <see langword="false"/> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only during explicit disposal.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region UI related

        /// <summary>
        /// Designer layout: two columns of label/editor pairs, with BeginInit/EndInit and
        /// Suspend/ResumeLayout batching property changes.
        /// </summary>
        private void InitializeComponent()
        {
            this.nameLabel = new System.Windows.Forms.Label();
            this.nameText = new DevExpress.XtraEditors.TextEdit();
            this.reportOnLabel = new System.Windows.Forms.Label();
            this.reportOnCombo = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.categoryLabel = new System.Windows.Forms.Label();
            this.categoryText = new DevExpress.XtraEditors.TextEdit();
            this.securityLabel = new System.Windows.Forms.Label();
            this.securityComboBox = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.descriptionLabel = new System.Windows.Forms.Label();
            this.descriptionText = new DevExpress.XtraEditors.MemoEdit();
            this.orientationComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.orientationLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.nameText.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.reportOnCombo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.categoryText.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.securityComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.descriptionText.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // nameLabel
            // 
            this.nameLabel.Location = new System.Drawing.Point(3, 0);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(69, 23);
            this.nameLabel.TabIndex = 0;
            this.nameLabel.Text = "Name";
            this.nameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nameText
            // 
            this.nameText.Location = new System.Drawing.Point(78, 2);
            this.nameText.Name = "nameText";
            this.nameText.Properties.NullValuePrompt = "Enter a report name";
            this.nameText.Properties.NullValuePromptShowForEmptyValue = true;
            this.nameText.Size = new System.Drawing.Size(150, 20);
            this.nameText.TabIndex = 0;
            // 
            // reportOnLabel
            // 
            this.reportOnLabel.Location = new System.Drawing.Point(234, 2);
            this.reportOnLabel.Name = "reportOnLabel";
            this.reportOnLabel.Size = new System.Drawing.Size(62, 23);
            this.reportOnLabel.TabIndex = 2;
            this.reportOnLabel.Text = "Report On";
            this.reportOnLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // reportOnCombo
            // 
            this.reportOnCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.reportOnCombo.Location = new System.Drawing.Point(302, 2);
            this.reportOnCombo.Name = "reportOnCombo";
            this.reportOnCombo.Properties.NullValuePrompt = "Select here to select the dataset for the report";
            this.reportOnCombo.Properties.NullValuePromptShowForEmptyValue = true;
            this.reportOnCombo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.reportOnCombo.Size = new System.Drawing.Size(259, 20);
            this.reportOnCombo.TabIndex = 1;
            this.reportOnCombo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnReportOnKeyPress);
            // 
            // categoryLabel
            // 
            this.categoryLabel.Location = new System.Drawing.Point(3, 25);
            this.categoryLabel.Name = "categoryLabel";
            this.categoryLabel.Size = new System.Drawing.Size(69, 23);
            this.categoryLabel.TabIndex = 4;
            this.categoryLabel.Text = "Folder";
            this.categoryLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // categoryText
            // 
            this.categoryText.Location = new System.Drawing.Point(78, 28);
            this.categoryText.Name = "categoryText";
            this.categoryText.Size = new System.Drawing.Size(150, 20);
            this.categoryText.TabIndex = 2;
            // 
            // securityLabel
            // 
            this.securityLabel.Location = new System.Drawing.Point(234, 25);
            this.securityLabel.Name = "securityLabel";
            this.securityLabel.Size = new System.Drawing.Size(62, 23);
            this.securityLabel.TabIndex = 6;
            this.securityLabel.Text = "Security";
            this.securityLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // securityComboBox
            // 
            this.securityComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.securityComboBox.Location = new System.Drawing.Point(302, 28);
            this.securityComboBox.Name = "securityComboBox";
            this.securityComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.securityComboBox.Size = new System.Drawing.Size(259, 20);
            this.securityComboBox.TabIndex = 3;
            // 
            // orientationLabel
            // 
            this.orientationLabel.Location = new System.Drawing.Point(3, 51);
            this.orientationLabel.Name = "orientationLabel";
            this.orientationLabel.Size = new System.Drawing.Size(69, 23);
            this.orientationLabel.TabIndex = 8;
            this.orientationLabel.Text = "Orientation";
            this.orientationLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // orientationComboBox
            // 
            this.orientationComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.orientationComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.orientationComboBox.Properties.Items.AddRange(new object[] {
            "Landscape",
            "Portrait"});
            this.orientationComboBox.Location = new System.Drawing.Point(78, 54);
            this.orientationComboBox.Name = "orientationComboBox";
            this.orientationComboBox.Size = new System.Drawing.Size(483, 21);
            this.orientationComboBox.TabIndex = 4;
            // 
            // descriptionLabel
            // 
            this.descriptionLabel.Location = new System.Drawing.Point(3, 77);
            this.descriptionLabel.Name = "descriptionLabel";
            this.descriptionLabel.Size = new System.Drawing.Size(69, 23);
            this.descriptionLabel.TabIndex = 8;
            this.descriptionLabel.Text = "Description";
            this.descriptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // descriptionText
            // 
            this.descriptionText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.descriptionText.Location = new System.Drawing.Point(78, 80);
            this.descriptionText.Name = "descriptionText";
            this.descriptionText.Size = new System.Drawing.Size(483, 84);
            this.descriptionText.TabIndex = 5;
            // 
            // ReportPropertiesControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.descriptionText);
            this.Controls.Add(this.orientationLabel);
            this.Controls.Add(this.orientationComboBox);
            this.Controls.Add(this.descriptionLabel);
            this.Controls.Add(this.securityComboBox);
            this.Controls.Add(this.securityLabel);
            this.Controls.Add(this.categoryText);
            this.Controls.Add(this.categoryLabel);
            this.Controls.Add(this.reportOnCombo);
            this.Controls.Add(this.reportOnLabel);
            this.Controls.Add(this.nameText);
            this.Controls.Add(this.nameLabel);
            this.Name = "ReportPropertiesControl";
            this.Size = new System.Drawing.Size(564, 164);
            ((System.ComponentModel.ISupportInitialize)(this.nameText.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.reportOnCombo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.categoryText.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.securityComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.descriptionText.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        private void OnReportOnKeyPress(object sender, KeyPressEventArgs e)
        {
            CheckedComboBoxEdit edit = sender as CheckedComboBoxEdit;
            // Typing into the closed combo opens its popup, then resends the key so the character
            // reaches the opened list.
            if (!edit.IsPopupOpen)
            {
                edit.ShowPopup();
                SendKeys.Send(e.KeyChar.ToString());
            }
        }
        #endregion

        #region Nested types

        /// <summary>
        /// Sorts roles by Name with the culture-sensitive, case-sensitive String.CompareTo.
        /// </summary>
        private class UserRoleComparer : IComparer<IUserRoleInfo>
        {
            #region IComparer<UserRoleInfo> Members

            public int Compare(IUserRoleInfo x, IUserRoleInfo y)
            {
                return x.Name.CompareTo(y.Name);
            }

            #endregion
        }
        #endregion
    }
}
