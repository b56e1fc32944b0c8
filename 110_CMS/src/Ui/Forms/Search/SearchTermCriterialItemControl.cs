/*
 * One row of a search form: a field combo filled from the term type's search terms, a combo of
 * match options, an editor for the value and a remove icon. Picking a field replaces the editor:
 * fields typed "Date" get a date editor, and other fields get a combo editor bound to the
 * data-driven attribute found under the field's search name. Each change of the editor's text
 * raises Search, and clicking the icon raises RemovedClicked. Term asks the editor to build the
 * query text from the search type, the attribute name and the chosen option.
 */
using System;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.Search;
using CMS.Business.Util;
using CMS.Util;
using CMS.Ui.Search;

namespace CMS.Ui.Forms.Search
{
    /// <summary>
    /// One criterion row of the search term builder: the field (one of its term type's search
    /// terms), how the words match, the value's editor (a date range for a date field, else the
    /// attribute's combo) and a remove icon. Term is the row's query text.
    /// </summary>
    public class SearchTermCriterialItemControl : UserControl
    {
        public const string CLICK_TO_SELECT = "Click to select field";

        private Panel leftPanel;
        private ComboBox fieldCombo;
        private ComboBox howCombo;
        private Panel fillPanel;
        private Panel rightPanel;
        private Label optionLabel;

        private readonly SearchTermTypeBase searchTermType;
        private ISearchTermText searchText = null;
        private SearchAttribute searchAttribute = null;

        [field: NonSerialized]
        public event EventHandler RemovedClicked;

        [field: NonSerialized]
        public event EventHandler Search;

        public SearchTermCriterialItemControl(SearchTermTypeBase searchTermType)
        {
            this.searchTermType = searchTermType;
            InitializeComponent();

            // The option texts are the enum's descriptions in declaration order; Term passes the
            // chosen text on as it stands.
            foreach (SearchFieldsAppendType how in Enum.GetValues(typeof(SearchFieldsAppendType)))
            {
                howCombo.Items.Add(EnumUtil.GetDescription(how));
            }
            howCombo.SelectedIndex = 0;

            fieldCombo.Items.Add(string.Format(" - {0} -", CLICK_TO_SELECT));
            foreach (string field in searchTermType.SearchTerms.Keys)
            {
                fieldCombo.Items.Add(field);
            }
            // The placeholder is selected before the handler is attached, so the row starts with
            // no editor and IsEmpty true.
            fieldCombo.SelectedIndex = 0;
            fieldCombo.SelectedIndexChanged += new EventHandler(OnFieldChanged);
        }

        /// <summary>
        /// The chosen field's label; setting it picks that field.
        /// </summary>
        public string Field
        {
            get { return fieldCombo.Text; }
            set
            {
                // A label that is not in the list leaves the current field; a match selects it,
                // running OnFieldChanged when the selection changes.
                int index = fieldCombo.FindStringExact(value);
                if (index >= 0)
                {
                    fieldCombo.SelectedIndex = index;
                }
            }
        }

        public bool IsEmpty
        {
            get { return searchText == null || searchText.IsEmpty; }
        }

        public string Term
        {
            get
            {
                if (IsEmpty)
                {
                    return string.Empty;
                }
                return searchText.SearchText(searchTermType.SearchType, searchAttribute.Name, howCombo.Text);
            }
        }

        private void OnFieldChanged(object sender, EventArgs e)
        {
            // The old editor is dropped first, so a field that cannot be resolved, such as the
            // placeholder, leaves the row empty rather than showing a stale editor.
            fillPanel.Controls.Clear();
            searchText = null;
            if (!searchTermType.SearchTerms.TryGetValue(fieldCombo.Text, out searchAttribute))
            {
                return;
            }

            if (searchAttribute.Type == "Date")
            {
                searchText = new DateSearchTermText();
            }
            else
            {
                IDataDrivenModel model;
                IDataDrivenAttributeModel attribute = FindAttribute(searchAttribute.Name, out model);
                if (attribute == null)
                {
                    CMSLogger.Logger.Warn("No attribute is searched as " + searchAttribute.Name);
                    return;
                }
                searchText = new ComboBoxSearchTermText(model, attribute);
            }

            // The option combo is usable only for editors that support it.
            howCombo.Enabled = searchText.SupportsHow;
            searchText.SearchTextChanged += new EventHandler(OnSearchTextChanged);
            // The editor must itself be a control to be docked into the fill panel.
            Control editor = (Control)searchText;
            editor.Dock = DockStyle.Fill;
            fillPanel.Controls.Add(editor);
        }

        /// <summary>
        /// The data-driven attribute (and its model) that is indexed under the search name.
        /// </summary>
        private static IDataDrivenAttributeModel FindAttribute(string searchName, out IDataDrivenModel model)
        {
            foreach (IDataDrivenModel candidate in DDMdlCache.Instance.GetModels().Values)
            {
                foreach (IDataDrivenAttributeModel attribute in candidate.AttributeModels)
                {
                    // Only attributes with a UI control count, and the first match across the
                    // cached models wins.
                    if (attribute.UiControl != null && attribute.Attributes.GetString("searchName", string.Empty) == searchName)
                    {
                        model = candidate;
                        return attribute;
                    }
                }
            }
            model = null;
            return null;
        }

        private void OnSearchTextChanged(object sender, EventArgs e)
        {
            if (Search != null)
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

        /// <summary>
        /// The left panel holds both combos at a fixed width, and the right panel holds the remove
        /// icon. The fill panel between them takes the editor and, added first, is docked last.
        /// </summary>
        private void InitializeComponent()
        {
            this.leftPanel = new Panel();
            this.fieldCombo = new ComboBox();
            this.howCombo = new ComboBox();
            this.fillPanel = new Panel();
            this.rightPanel = new Panel();
            this.optionLabel = new Label();
            this.leftPanel.SuspendLayout();
            this.rightPanel.SuspendLayout();
            this.SuspendLayout();
            this.fieldCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.fieldCombo.Location = new System.Drawing.Point(3, 3);
            this.fieldCombo.Name = "fieldCombo";
            this.fieldCombo.Size = new System.Drawing.Size(180, 21);
            this.fieldCombo.Sorted = false;
            this.fieldCombo.TabIndex = 0;
            this.howCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.howCombo.Location = new System.Drawing.Point(189, 3);
            this.howCombo.Name = "howCombo";
            this.howCombo.Size = new System.Drawing.Size(133, 21);
            this.howCombo.TabIndex = 1;
            this.leftPanel.Controls.Add(this.howCombo);
            this.leftPanel.Controls.Add(this.fieldCombo);
            this.leftPanel.Dock = DockStyle.Left;
            this.leftPanel.Name = "leftPanel";
            this.leftPanel.Size = new System.Drawing.Size(328, 26);
            this.leftPanel.TabIndex = 0;
            this.optionLabel.Image = global::CMS.Ui.Forms.Resources.Resources.forbidden;
            this.optionLabel.Location = new System.Drawing.Point(3, 3);
            this.optionLabel.Name = "optionLabel";
            this.optionLabel.Size = new System.Drawing.Size(20, 20);
            this.optionLabel.Click += new EventHandler(this.OnOptionClicked);
            this.rightPanel.Controls.Add(this.optionLabel);
            this.rightPanel.Dock = DockStyle.Right;
            this.rightPanel.Name = "rightPanel";
            this.rightPanel.Size = new System.Drawing.Size(27, 26);
            this.rightPanel.TabIndex = 2;
            this.fillPanel.Dock = DockStyle.Fill;
            this.fillPanel.Name = "fillPanel";
            this.fillPanel.TabIndex = 1;
            this.Controls.Add(this.fillPanel);
            this.Controls.Add(this.rightPanel);
            this.Controls.Add(this.leftPanel);
            this.Name = "SearchTermCriterialItemControl";
            this.Size = new System.Drawing.Size(741, 26);
            this.leftPanel.ResumeLayout(false);
            this.rightPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
