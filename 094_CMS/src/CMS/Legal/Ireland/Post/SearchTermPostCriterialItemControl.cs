/*
 * One search criterion row: a field combo, an optional "how" box, a swappable value editor in the
 * middle and a remove icon on the right. Picking a field looks up its type in PostSearchTermType
 * and installs the matching editor, which then supplies IsEmpty and Term. The editor's
 * SearchTextChanged becomes this row's Search, and a click on the icon becomes RemovedClicked. The
 * owning list handles both.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Business.DataDriven;


namespace CMS.Legal.Ireland.Post
{
    public class SearchTermPostCriterialItemControl : UserControl
    {
        private System.Windows.Forms.Panel leftPanel;
        private DevExpress.XtraEditors.TextEdit howComboEdit;
        private DevExpress.XtraEditors.ComboBoxEdit fieldComboEdit;
        private System.Windows.Forms.Panel rightPanel;
        private System.Windows.Forms.Panel fillPanel;
        private System.Windows.Forms.Label optionLabel;

        [field: NonSerialized()]
        public event EventHandler RemovedClicked;

        [field: NonSerialized()]
        public event EventHandler Search;

        public SearchTermPostCriteriaControl SearchTermCriteria
        {
            get
            {
                return control;
            }
            set
            {
                control = value;
            }
        }

        public bool IsEmpty
        {
            get
            {
                // True until a field has been picked, because no editor exists before that.
                return (searchText == null || searchText.IsEmpty);
            }
        }

        public List<DDQueryParameter> Term
        {
            get
            {
                if (searchText == null)
                {
                    return null;
                }
                // Passes the selected label as the field, plus the how text; the editor turns them
                // into parameters.
                return searchText.SearchText(fieldComboEdit.Text, howComboEdit.Text);
            }
        }

        public String SelectedField
        {
            get
            {
                return fieldComboEdit.Text;
            }
        }


        /// <summary>
        /// Its SearchTerms is rebuilt on each read, so every field change rebuilds the dictionary
        /// twice.
        /// </summary>
        private PostSearchTermType postSearchTermsType = new PostSearchTermType();

        private SearchTermPostCriteriaControl control = null;

        private IPostSearchTermText searchText = null;

        /// <summary>
        /// Replaced by the constructor's list, which is kept by reference, not copied.
        /// </summary>
        private List<string> fieldNames = new List<string>();

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Pass in all allowed fields to search on
        /// </summary>
        /// <param name="fieldNames">A List of field names as strings that are to be used to search on.</param>
        public SearchTermPostCriterialItemControl(List<string> fieldNames)
        {
            this.fieldNames = fieldNames;
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            howComboEdit.Text = "Where text begins with";

            fieldComboEdit.Properties.Items.Clear();
            // The placeholder is added and selected before the handler below is attached, so this
            // initial selection installs no editor.
            fieldComboEdit.SelectedIndex = fieldComboEdit.Properties.Items.Add(" - Click to select field -");
            foreach (string allowedName in fieldNames)
            {
                // Fields appear in the combo's own sorted order, since InitializeComponent sets
                // Sorted.
                fieldComboEdit.Properties.Items.Add(allowedName);
            }

            fieldComboEdit.Properties.SelectedIndexChanged += new EventHandler(OnSearchFieldChanged);
        }

        private void OnSearchFieldChanged(object sender, EventArgs e)
        {
            string fieldType = "String";
            // Labels missing from the dictionary, such as the placeholder, fall back to "String"
            // and get a text editor.
            if (postSearchTermsType.SearchTerms.ContainsKey(fieldComboEdit.Text))
            {
                fieldType = postSearchTermsType.SearchTerms[fieldComboEdit.Text].Type;
            }

            IPostSearchTermText fieldEditor = null;

            if (fieldType == "Date")
            {
                fieldEditor = new CMSStandardReportsLibrary.Post_Register.DatePostSearchTermText();
            }
            else if (fieldType == "User")
            {
                fieldEditor = new UserPostSearchTerm();
            }
            else if (fieldType == "Outgoing")
            {
                fieldEditor = new OutPostSearchTerm();
            }
            else
            {
                fieldEditor = new TextPostSearchTerm();
            }

            // The editor is swapped only when its class changes. Moving between two text fields
            // keeps the typed value and the existing handler.
            if (searchText == null || searchText.GetType() != fieldEditor.GetType())
            {
                fillPanel.Controls.Clear();
                searchText = fieldEditor;
                searchText.SearchTextChanged += new EventHandler(OnSearchTextChanged);
                (searchText as Control).Dock = DockStyle.Fill;
                ((Control)searchText).TabIndex = 0;
                // Editors without how support hide the how box and make it read-only.
                howComboEdit.Properties.ReadOnly = !searchText.SupportsHow;
                howComboEdit.Visible = searchText.SupportsHow;
                fillPanel.Controls.Add(fieldEditor as Control);
                ((Control)fieldEditor).TabIndex = 0;
            }
        }

        private void OnSearchTextChanged(object sender, EventArgs e)
        {
            // Only a non-empty editor triggers a search.
            if (Search != null && searchText != null && !searchText.IsEmpty)
            {
                Search(this, EventArgs.Empty);
            }
        }

        private void OnOptionClicked(object sender, EventArgs e)
        {
            if (RemovedClicked != null)
            {
                RemovedClicked(this, EventArgs.Empty);
            }
        }

        public void SetField(string fieldName)
        {
            // Matches ignore case. If nothing matches, index ends equal to the item count; for
            // example, a placeholder plus three names with no match gives 4.
            int index = 0;
            foreach (string item in fieldComboEdit.Properties.Items)
            {
                if (string.Compare(item, fieldName, true) == 0)
                {
                    break;
                }
                index++;
            }

            fieldComboEdit.SelectedIndex = index;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.leftPanel = new System.Windows.Forms.Panel();
            this.howComboEdit = new DevExpress.XtraEditors.TextEdit();
            this.howComboEdit.Enabled = false;
            this.fieldComboEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.rightPanel = new System.Windows.Forms.Panel();
            this.optionLabel = new System.Windows.Forms.Label();
            this.fillPanel = new System.Windows.Forms.Panel();
            this.leftPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.howComboEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fieldComboEdit.Properties)).BeginInit();
            this.rightPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // leftPanel
            // 
            this.leftPanel.Controls.Add(this.howComboEdit);
            this.leftPanel.Controls.Add(this.fieldComboEdit);
            this.leftPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.leftPanel.Location = new System.Drawing.Point(0, 0);
            this.leftPanel.Name = "leftPanel";
            this.leftPanel.Size = new System.Drawing.Size(328, 26);
            this.leftPanel.TabIndex = 0;
            // 
            // howComboEdit
            // 
            this.howComboEdit.EditValue = "";
            this.howComboEdit.Location = new System.Drawing.Point(192, 3);
            this.howComboEdit.Name = "howComboEdit";
            this.howComboEdit.Size = new System.Drawing.Size(130, 20);
            this.howComboEdit.TabIndex = 1;
            this.howComboEdit.Properties.LookAndFeel.SkinName = CMS.Ui.Forms.LookAndFeel.SkinName;
            this.howComboEdit.Properties.LookAndFeel.UseDefaultLookAndFeel = CMS.Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
            this.howComboEdit.Properties.LookAndFeel.UseWindowsXPTheme = CMS.Ui.Forms.LookAndFeel.UseWindowsXPTheme;
            // 
            // fieldComboEdit
            // 
            this.fieldComboEdit.EditValue = "";
            this.fieldComboEdit.Location = new System.Drawing.Point(3, 3);
            this.fieldComboEdit.Name = "fieldComboEdit";
            this.fieldComboEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.fieldComboEdit.Size = new System.Drawing.Size(180, 20);
            this.fieldComboEdit.TabIndex = 0;
            this.fieldComboEdit.Properties.LookAndFeel.SkinName = CMS.Ui.Forms.LookAndFeel.SkinName;
            this.fieldComboEdit.Properties.LookAndFeel.UseDefaultLookAndFeel = CMS.Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
            this.fieldComboEdit.Properties.LookAndFeel.UseWindowsXPTheme = CMS.Ui.Forms.LookAndFeel.UseWindowsXPTheme;
            this.fieldComboEdit.Properties.Sorted = true;
            // 
            // rightPanel
            // 
            this.rightPanel.Controls.Add(this.optionLabel);
            this.rightPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.rightPanel.Location = new System.Drawing.Point(714, 0);
            this.rightPanel.Name = "rightPanel";
            this.rightPanel.Size = new System.Drawing.Size(27, 26);
            this.rightPanel.TabIndex = 3;
            // 
            // optionLabel
            // 
            this.optionLabel.Image = CMS.Ui.Forms.Resources.Resources.forbidden;
            this.optionLabel.Location = new System.Drawing.Point(3, 3);
            this.optionLabel.Name = "optionLabel";
            this.optionLabel.Size = new System.Drawing.Size(20, 20);
            this.optionLabel.TabIndex = 5;
            this.optionLabel.Click += new System.EventHandler(this.OnOptionClicked);
            // 
            // fillPanel
            // 
            this.fillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fillPanel.Location = new System.Drawing.Point(328, 0);
            this.fillPanel.Name = "fillPanel";
            this.fillPanel.Size = new System.Drawing.Size(386, 26);
            this.fillPanel.TabIndex = 1;
            // 
            // SearchTermPostCriterialItemControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.fillPanel);
            this.Controls.Add(this.rightPanel);
            this.Controls.Add(this.leftPanel);
            this.Name = "SearchTermCriterialItemControl";
            this.Size = new System.Drawing.Size(741, 26);
            this.leftPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.howComboEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fieldComboEdit.Properties)).EndInit();
            this.rightPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
