/*
 * Supplies the view half of the name generator: a list item that pairs a tag name with its value,
 * the user control that implements IIdGenerationView, and the dialog form that hosts it. The form
 * passes its controller to the control, which subscribes to its combo and list events and forwards
 * them. Choosing a generator calls HandleIdGeneratorSelection, and selecting or editing a row
 * calls ContributeTextChanged. The controller answers by pushing tag rows through
 * AddUserDefinedTags and text through UpdatePreviewText. Existing entries given to the second
 * Initialise prefill tag values as rows arrive.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Ui.Forms.List;
using CMS.Business.DataDriven;
using CMS.Ui.Util;
using CMS.Business.Domain;

namespace CMS.Ui.Id.Generation
{
    /// <summary>
    /// Shows the tag and value as its two columns but keeps its own copies, so setting Value does
    /// not change the displayed cell text.
    /// </summary>
    public class IDNameListViewItem : ListViewItem
    {
        private string _name = string.Empty;
        private string _value = string.Empty;

        public IDNameListViewItem(string name, string value)
            : base(new string[] { name, value })
        {
            _name = name;
            _value = value;
        }

        public string TagName
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }
    }

    /// <summary>
    /// Contribution control for name generator
    /// </summary>
    public class IdGeneratorControl : UserControl, IIdGenerationView
    {
        private IIdGenerationController _controller = null;
        private string _generatedName = string.Empty;
        private IDDInfoDescriptor _infoDes = null;
        private Dictionary<string, string> _existingGuiEntries = null;

        public IdGeneratorControl()
        {
            InitializeComponent();

            CustomInitializeComponent();
        }

        private void CustomInitializeComponent()
        {
        }

        /// <summary>
        /// Must run before the user interacts, because until then _controller is null and no
        /// handlers are attached; the form calls it from its constructor.
        /// </summary>
        public void Initialise(IIdGenerationController controller)
        {
            _controller = controller;
            _idGenComboBox.SelectedValueChanged += IdGenSelectedValueChanged;
            _contribListView.SelectedIndexChanged += OnSelectedCellChanged;
            _contribListView.CellTextChanged += OnCellItemTextChanged;
        }

        /// <summary>
        /// Affects only rows added afterwards, so it must be called before a generator is selected
        /// for its values to be prefilled.
        /// </summary>
        public void Initialise(Dictionary<string, string> existingGuiEntries)
        {
            _existingGuiEntries = existingGuiEntries;
        }

        public IdGenComboItem GetSelectedGenerator()
        {
            return _idGenComboBox.SelectedItem as IdGenComboItem;
        }

        /// <summary>
        /// id generator list bound to combobox
        /// </summary>
        public List<IdGenComboItem> IdGenerators
        {
            // Returns a new list copied from the combo items, so changing that list does not
            // change the combo.
            get
            {
                //Needed when id generators are configured in Configuration Settings
                List<IdGenComboItem> idGens = new List<IdGenComboItem>();
                foreach (IdGenComboItem idItem in _idGenComboBox.Items)
                {
                    idGens.Add(idItem);
                }

                return idGens;
            }
            set
            {
                // Appends rather than replaces, so assigning twice lists the generators twice.
                _idGenComboBox.Items.AddRange(value.ToArray());
            }
        }

        /// <summary>
        /// Called when the view needs to be updated
        /// with the preview text
        /// </summary>
        /// <param name="previewTxt"></param>
        public void UpdatePreviewText(string previewTxt)
        {
            _previewTextBox.Text = previewTxt;
        }

        public IDDInfoDescriptor InfoDescriptor
        {
            get
            {
                return _infoDes;
            }
            set
            {
                // A null descriptor is ignored, and the previous one, already handed to the
                // controller, stays in use.
                if (value == null)
                {
                    return;
                }
                _infoDes = value;
                // Forwards the descriptor so the controller's next Format call uses it.
                _controller.Initialise(_infoDes);
            }
        }

        /// <summary>
        /// Add the user defined tags for an id tag
        /// </summary>
        /// <param name="userDefinedTags"></param>
        public void AddUserDefinedTags(List<IDNameListViewItem> userDefinedTags)
        {
            if (userDefinedTags == null)
            {
                return;
            }

            foreach (IDNameListViewItem idNameEntry in userDefinedTags)
            {
                // A stored value replaces the empty default only when it is non-empty. Both the
                // item's Value and its visible second column are set, because the two are kept
                // separately.
                if (_existingGuiEntries != null && _existingGuiEntries.ContainsKey(idNameEntry.TagName))
                {
                    string val = _existingGuiEntries[idNameEntry.TagName];
                    if (!string.IsNullOrEmpty(val))
                    {
                        idNameEntry.Value = val;
                        idNameEntry.SubItems[1].Text = val;
                    }
                }

                // The same item objects the controller holds are added here, so later edits reach
                // the controller's list directly.
                _contribListView.Items.Add(idNameEntry);
                _contribListView.AddEditableCell(-1, 1);
            }
        }

        /// <summary>
        /// Called when the controller wants to report an issue
        /// </summary>
        /// <param name="errorTxt">Error message to display to user</param>
        public void ReportError(string errorTxt)
        {
            MessageBox.Show(errorTxt, DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void OnSelectedCellChanged(object sender, System.EventArgs e)
        {
            // Selecting a row recomputes the preview. Clearing the selection also fires this
            // handler and is ignored.
            if (_contribListView.SelectedItems.Count == 0)
            {
                return;
            }

            _controller.ContributeTextChanged(_contribListView.SelectedItems[0] as IDNameListViewItem);
        }

        private void OnCellItemTextChanged(object sender, System.EventArgs e)
        {
            if (_contribListView.SelectedItems.Count == 0)
            {
                return;
            }

            // Only update events carry the edited text; any other event arguments are ignored.
            if (!(e is ListViewEx.UpdateEventArgs))
            {
                return;
            }
            // The list view raises this event with the edited item as sender.
            IDNameListViewItem nameItem = sender as IDNameListViewItem;
            string txt = (e as ListViewEx.UpdateEventArgs).Text;

            // The comparison is case-sensitive, so a change only in letter case still counts and
            // updates the preview, while identical text does nothing.
            if (string.Compare(txt, nameItem.Value, false) == 0)
            {
                return;
            }

            nameItem.Value = txt;
            _controller.ContributeTextChanged(_contribListView.SelectedItems[0] as IDNameListViewItem);
        }

        private void IdGenSelectedValueChanged(object sender, System.EventArgs e)
        {
            // The combo is a drop-down list filled with IdGenComboItem objects, so the cast yields
            // the chosen generator.
            _controller.HandleIdGeneratorSelection((_idGenComboBox.SelectedItem as IdGenComboItem).GenId);
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this._idGenLabel = new System.Windows.Forms.Label();
            this._previewLabel = new System.Windows.Forms.Label();
            this._idGenComboBox = new System.Windows.Forms.ComboBox();
            this._previewTextBox = new System.Windows.Forms.TextBox();
            this._contribListView = new CMS.Ui.Forms.List.ListViewEx();
            this._nameHeader = new System.Windows.Forms.ColumnHeader();
            this._valueHeader = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // _idGenLabel
            // 
            this._idGenLabel.AutoSize = true;
            this._idGenLabel.Location = new System.Drawing.Point(9, 33);
            this._idGenLabel.Name = "_idGenLabel";
            this._idGenLabel.Size = new System.Drawing.Size(88, 13);
            this._idGenLabel.TabIndex = 0;
            this._idGenLabel.Text = "Name Generator:";
            // 
            // _previewLabel
            // 
            this._previewLabel.AutoSize = true;
            this._previewLabel.Location = new System.Drawing.Point(9, 9);
            this._previewLabel.Name = "_previewLabel";
            this._previewLabel.Size = new System.Drawing.Size(48, 13);
            this._previewLabel.TabIndex = 1;
            this._previewLabel.Text = "Preview:";
            // 
            // _nameHeader
            // 
            this._nameHeader.Text = "Name";
            this._nameHeader.Width = 126;
            // 
            // _valueHeader
            // 
            this._valueHeader.Text = "Value";
            this._valueHeader.Width = 185;
            // 
            // _idGenComboBox
            // 
            this._idGenComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._idGenComboBox.FormattingEnabled = true;
            this._idGenComboBox.Location = new System.Drawing.Point(103, 28);
            this._idGenComboBox.Name = "_idGenComboBox";
            this._idGenComboBox.Size = new System.Drawing.Size(248, 21);
            this._idGenComboBox.TabIndex = 3;
            // 
            // _previewTextBox
            // 
            this._previewTextBox.BackColor = System.Drawing.SystemColors.Control;
            this._previewTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._previewTextBox.Enabled = false;
            this._previewTextBox.Location = new System.Drawing.Point(103, 9);
            this._previewTextBox.Name = "_previewTextBox";
            this._previewTextBox.Size = new System.Drawing.Size(248, 13);
            this._previewTextBox.TabIndex = 4;
            // 
            // _contribListView
            // 
            this._contribListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._nameHeader,
            this._valueHeader});
            this._contribListView.FullRowSelect = true;
            this._contribListView.GridLines = true;
            this._contribListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this._contribListView.LabelEdit = true;
            this._contribListView.Location = new System.Drawing.Point(12, 59);
            this._contribListView.MultiSelect = false;
            this._contribListView.Name = "listView1";
            this._contribListView.Size = new System.Drawing.Size(339, 182);
            this._contribListView.TabIndex = 5;
            this._contribListView.UseCompatibleStateImageBehavior = false;
            this._contribListView.View = System.Windows.Forms.View.Details;
            // 
            // IdGeneratorControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._contribListView);
            this.Controls.Add(this._previewTextBox);
            this.Controls.Add(this._idGenComboBox);
            this.Controls.Add(this._previewLabel);
            this.Controls.Add(this._idGenLabel);
            this.Name = "IdGeneratorControl";
            this.Size = new System.Drawing.Size(363, 255);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label _idGenLabel;
        private System.Windows.Forms.Label _previewLabel;
        private System.Windows.Forms.ComboBox _idGenComboBox;
        private System.Windows.Forms.TextBox _previewTextBox;
        /// <summary>
        /// Editable list of tag rows. MultiSelect is off, so SelectedItems[0] is the only selected
        /// row.
        /// </summary>
        private CMS.Ui.Forms.List.ListViewEx _contribListView;
        private System.Windows.Forms.ColumnHeader _nameHeader;
        private System.Windows.Forms.ColumnHeader _valueHeader;
    }

    /// <summary>
    /// Form to contains the view of the ID generator
    /// </summary>
    public class IdGeneratorForm : CMS.Ui.Controls.Dialog.CMSTitleForm
    {
        public IdGeneratorForm(IIdGenerationController controller)
        {
            InitializeComponent();

            CustomInitializeComponent(controller);
        }

        /// <summary>
        /// Runs after InitializeComponent, so the size set here overrides the designer's client
        /// size.
        /// </summary>
        private void CustomInitializeComponent(IIdGenerationController controller)
        {
            this.Text = DomainManager.Instance.Domain + " - Name Generator Editor";
            this.Size = new System.Drawing.Size(380, 420);
            buttonControl.SetButton2("OK");
            buttonControl.SetButton3("Cancel");
            CancelButton = buttonControl.GetButton3();
            titlePanel.Title = "Name Generator Editor";
            titlePanel.Description = "Select the type of name you want to generate and populate the required fields";

            buttonControl.SetButton2ClickHandler(new System.EventHandler(acceptButton_Click));
            _idGenControl.Initialise(controller);
        }

        /// <summary>
        /// OK sets DialogResult.OK, which the controller's ShowView checks. Cancel is the form's
        /// CancelButton and closes with a different result.
        /// </summary>
        private void acceptButton_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Get the view being controlled
        /// </summary>
        public IIdGenerationView View
        {
            // Exposes the hosted control through its interface; the controller reaches the view
            // only through this property.
            get { return _idGenControl; }
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this._idGenControl = new CMS.Ui.Id.Generation.IdGeneratorControl();
            this.dialogPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // titlePanel
            // 
            this.titlePanel.Size = new System.Drawing.Size(738, 72);
            // 
            // buttonControl
            // 
            this.buttonControl.Location = new System.Drawing.Point(0, 465);
            this.buttonControl.Size = new System.Drawing.Size(738, 55);
            // 
            // dialogPanel
            // 
            this.dialogPanel.Controls.Add(this._idGenControl);
            this.dialogPanel.Padding = new System.Windows.Forms.Padding(3);
            this.dialogPanel.Size = new System.Drawing.Size(738, 393);
            // 
            // _idGenControl
            // 
            this._idGenControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._idGenControl.Location = new System.Drawing.Point(3, 3);
            this._idGenControl.Margin = new System.Windows.Forms.Padding(0);
            this._idGenControl.Name = "_idGenControl";
            this._idGenControl.Size = new System.Drawing.Size(732, 387);
            this._idGenControl.TabIndex = 0;
            // 
            // IdGeneratorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(380, 415);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MinimizeBox = false;
            this.Name = "IdGenForm";
            this.dialogPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private IdGeneratorControl _idGenControl;
    }
}
