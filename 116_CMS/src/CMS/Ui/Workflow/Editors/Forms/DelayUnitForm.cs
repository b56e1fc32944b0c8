/*
 * Edits a due-time setting: an interval plus one unit from DiaryDueTime.UNITS, optionally tied to
 * a date attribute or a condition. Callers assign Unit and Interval before showing the form. The
 * Unit string is held in a field and parsed into the controls only in OnLoad, while reading Unit
 * rebuilds a string from the current controls. Every control change ends in ValidateButtons, which
 * enables Apply, and the shared setting flag keeps the check handler from reacting to checks made
 * by code.
 */
using System;

using System.Text;
using System.Windows.Forms;

using CMS.Ui.Forms;
using CMS.Ui.Workflow.Activities;
using CMS.Business.Domain;
using System.ComponentModel;
using System.Drawing;

namespace CMS.Ui.Workflow.Editors.Forms
{
	/// <summary>
	/// Summary description for DelayUnitForm.
	/// </summary>
	public class DelayUnitForm : CMSForm
	{
		#region Constructors

		public DelayUnitForm()
			: base()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//
			// Additional configuration for form elements
			//
			this.CustomInitializeComponent();
		}

		/// <summary>
		/// Both optional group boxes are moved to one spot so only the visible one shows. Checking
		/// timedRadio last raises OnDelayTypeChanged, which sets the first height and button state.
		/// </summary>
		private void CustomInitializeComponent()
		{
			this.Text = string.Format(this.Text, DomainManager.Instance.Domain);

			//Populate the delay unit
			//list box with options.
			for (int i = 0; i < DiaryDueTime.UNITS.Length; i++)
				this.delayUnitListView.Items.Add(DiaryDueTime.UNITS[i]);

			//Perform initialization
			this.intervalUpDown.ValueChanged += new EventHandler(this.OnIntervalChanged);
			this.attributeTextBox.TextChanged += new EventHandler(this.OnAttributeTextChanged);
			this.conditionTextBox.TextChanged += new EventHandler(this.OnConditionTextChanged);
			this.timedRadio.CheckedChanged += new EventHandler(this.OnDelayTypeChanged);
			this.attributeRadio.CheckedChanged += new EventHandler(this.OnDelayTypeChanged);
			this.conditionRadio.CheckedChanged += new EventHandler(this.OnDelayTypeChanged);
			this.delayUnitListView.ItemChecked += new ItemCheckedEventHandler(this.OnDelayUnitCheckChanged);

			this.timedAttributeGroupBox.Location = new Point(13, 163);
			this.timedConditionGroupBox.Location = new Point(13, 163);

			this.timedRadio.Checked = true;
		}

		#endregion

		#region Members

		private System.Windows.Forms.Panel fixBottomPanel;
		private System.Windows.Forms.Button acceptButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.GroupBox delayStyleGroup;
		private System.Windows.Forms.RadioButton conditionRadio;
		private System.Windows.Forms.RadioButton attributeRadio;
		private System.Windows.Forms.RadioButton timedRadio;
		private System.Windows.Forms.GroupBox intervalGroupBox;
		private System.Windows.Forms.ListView delayUnitListView;
		private System.Windows.Forms.NumericUpDown intervalUpDown;
		private System.Windows.Forms.GroupBox timedConditionGroupBox;
		private System.Windows.Forms.TextBox conditionTextBox;
		private System.Windows.Forms.GroupBox timedAttributeGroupBox;
		private System.Windows.Forms.Button selectAttribute;
		private System.Windows.Forms.TextBox attributeTextBox;

		/// <summary>
		/// True while code is changing check marks; OnDelayUnitCheckChanged returns at once while
		/// it is set, so its own unchecking and OnLoad's restoring do not recurse or get undone.
		/// </summary>
		private bool setting = false;
		/// <summary>
		/// Unit string from the caller, kept until OnLoad parses it; null makes OnLoad leave the
		/// controls alone.
		/// </summary>
		private string value = string.Empty;

		private IContainer components = null;

		#endregion

		#region Properties

		public string Unit
		{
			// Read from the controls, not the stored field. For example, attribute mode with text
			// X and item U checked gives Attribute(X);U, and timed mode gives just U. The unit
			// part is dropped unless exactly one item is checked.
			get
			{
				StringBuilder unit = new StringBuilder();

				//Attribute?
				//Condition?
				if (this.attributeRadio.Checked)
					unit.AppendFormat("{0}({1})", "Attribute", this.attributeTextBox.Text);
				else if (this.conditionRadio.Checked)
					unit.AppendFormat("{0}({1})", "Condition", this.conditionTextBox.Text);

				//Get the selected delay unit.
				if (this.delayUnitListView.CheckedItems.Count == 1)
				{
					unit.AppendFormat(
						"{0}{1}",
						unit.Length != 0 ? ";" : string.Empty,
						this.delayUnitListView.CheckedItems[0].Text);
				}

				return unit.ToString();
			}
			// Only stores the string, so it must be assigned before the form loads.
			set
			{
				this.value = value;

				//Validate the buttons
				this.ValidateButtons();
			}
		}

		public int Interval
		{
			get
			{
				return Convert.ToInt32(this.intervalUpDown.Value);
			}

			// NumericUpDown throws ArgumentOutOfRangeException outside its Minimum..Maximum range;
			// a changed value raises ValueChanged and revalidates.
			set
			{
				this.intervalUpDown.Value = value;
			}
		}
		#endregion

		#region Event Handlers

		private void OnIntervalChanged(object sender, EventArgs e)
		{
			this.ValidateButtons();
		}

		private void OnConditionTextChanged(object sender, EventArgs e)
		{
			this.ValidateButtons();
		}

		private void OnAttributeTextChanged(object sender, EventArgs e)
		{
			this.ValidateButtons();
		}

		/// <summary>
		/// All three radios share this handler, so one switch runs it more than once; it reads only
		/// current Checked states, so the last run wins. For example, the height is 241 + 46 = 287
		/// with the attribute box at its designer height.
		/// </summary>
		private void OnDelayTypeChanged(object sender, EventArgs e)
		{
			int size = 241;

			this.timedAttributeGroupBox.Visible = false;
			this.timedConditionGroupBox.Visible = false;

			if (this.attributeRadio.Checked)
			{
				size += this.timedAttributeGroupBox.Height;
				this.timedAttributeGroupBox.Visible = true;
				this.timedAttributeGroupBox.BringToFront();
			}
			else if (this.conditionRadio.Checked)
			{
				size += this.timedConditionGroupBox.Height;
				this.timedConditionGroupBox.Visible = true;
				this.timedConditionGroupBox.BringToFront();
			}

			this.Size = new Size(this.Width, size);

			this.ValidateButtons();
		}

		/// <summary>
		/// Apply needs exactly one checked unit. Ask and Now, in any case, need interval 0, and any
		/// other unit needs a non-zero interval; Now with 5 disables. In attribute or condition
		/// mode the matching text must be non-empty, and Ask is refused there.
		/// </summary>
		private void ValidateButtons()
		{
			//Check if it's a single select.
			if (this.delayUnitListView.CheckedItems.Count == 1)
			{
				string delayUnit = this.delayUnitListView.CheckedItems[0].Text;

				//Check if the interval unit is "ask".
				bool isAsk = String.Compare(delayUnit, "Ask", true) == 0 || String.Compare(delayUnit, "Now", true) == 0;

				//Check if interval is set but the unit type is "ask".
				if (this.intervalUpDown.Value != 0 && isAsk)
					this.acceptButton.Enabled = false;

				//Check if interval is zero but the unit is not "ask"
				else if (!isAsk && this.intervalUpDown.Value == 0)
					this.acceptButton.Enabled = false;
				else if (this.attributeRadio.Checked)
					this.acceptButton.Enabled = (String.Compare(delayUnit, "Ask", true) != 0 && !String.IsNullOrEmpty(this.attributeTextBox.Text));
				else if (this.conditionRadio.Checked)
					this.acceptButton.Enabled = (String.Compare(delayUnit, "Ask", true) != 0 && !String.IsNullOrEmpty(this.conditionTextBox.Text));
				else
					this.acceptButton.Enabled = true;
			}
			else
				this.acceptButton.Enabled = false;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);

			// Only reached if Unit was set to null, since the field starts empty.
			if (this.value == null)
				return;

			//Lock
			this.setting = true;

			//Clear all checked items.
			foreach (ListViewItem item in this.delayUnitListView.Items)
			{
				if (item.Checked)
					item.Checked = false;
			}

			this.attributeTextBox.Text = string.Empty;

			//Get the value from the arguments.
			string[] value = this.value.Split(';');
			// Each ';' part is handled alone. Attribute(...) and Condition(...) fill the text box
			// and switch the radio, which resizes the form. Any other part checks every item
			// matching it ignoring case, and with setting on, several items can end up checked.
			for (int i = 0; i < value.Length; i++)
			{
				string delayUnit = value[i];

				// Mapped so the text can match the Business Day list item.
				if (String.Compare("Day (Working Week)", delayUnit, true) == 0)
					delayUnit = "Business Day";

				if (delayUnit.StartsWith(string.Format("{0}(", "Attribute")))
				{
					this.attributeTextBox.Text = DiaryDueTime.DueAttribute(delayUnit);
					this.attributeRadio.Checked = true;
				}
				else if (delayUnit.StartsWith(string.Format("{0}(", "Condition")))
				{
					this.conditionTextBox.Text = DiaryDueTime.DueCondition(delayUnit);
					this.conditionRadio.Checked = true;
				}
				else
				{
					//Loop through the items, comparting and selecting the 
					//appropriate item if found.
					foreach (ListViewItem item in this.delayUnitListView.Items)
					{
						if (String.Compare(item.Text, delayUnit, true) == 0)
							item.Checked = true;
					}
				}
			}

			//Release lock
			this.setting = false;

			//Validate the buttons
			this.ValidateButtons();
		}

		/// <summary>
		/// Makes the list act as a single choice: checking an item unchecks the rest, whose own
		/// ItemChecked events the flag ignores.
		/// </summary>
		private void OnDelayUnitCheckChanged(object sender, ItemCheckedEventArgs e)
		{
			//Is setting locked?
			if (this.setting)
				return;

			//Lock
			this.setting = true;

			//Uncheck every other checked item.
			foreach (ListViewItem item in this.delayUnitListView.CheckedItems)
			{
				if (item != e.Item)
					item.Checked = false;
			}

			//Unlock
			this.setting = false;

			//Validate the buttons
			this.ValidateButtons();
		}

		/// <summary>
		/// Wired to the attribute button. A Cancel result leaves the text unchanged; any other
		/// result copies the chosen attribute back.
		/// </summary>
		private void OnDelayUnitListBoxDoubleClicked(object sender, EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;

			BranchAttributeForm editor = new BranchAttributeForm();
			editor.AllowTagValue = false;

			string attribute = this.attributeTextBox.Text;
			BranchAttribute branchAttribute = new BranchAttribute();
			branchAttribute.Attribute = attribute;

			editor.Attribute = branchAttribute;
			editor.StartPosition = FormStartPosition.CenterParent;
			if (editor.ShowDialog() == DialogResult.Cancel)
			{
				Cursor.Current = Cursors.Default;
				return;
			}

			this.attributeTextBox.Text = editor.Attribute.Attribute;

			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// With nothing checked the dialog stays open. Otherwise an item named Attribute, or more
		/// than two checked items, needs attribute text. Setting OK is the only way Apply closes
		/// the form, since the button has no DialogResult.
		/// </summary>
		private void OnAcceptButtonClicked(object sender, EventArgs e)
		{
			//At least something should be selected.
			if (this.delayUnitListView.CheckedItems.Count == 0)
			{
				//Show error.
				MessageBox.Show(
					"A value must be entered before attempting to continue.",
					DomainManager.Instance.Domain,
					MessageBoxButtons.OK,
					MessageBoxIcon.Asterisk
					);
			}
			else
			{
				//Check if the attribute is empty
				foreach (ListViewItem item in this.delayUnitListView.CheckedItems)
				{
					if (String.Compare(item.Text, "Attribute", true) == 0)
					{
						if (String.IsNullOrEmpty(this.attributeTextBox.Text))
						{
							MessageBox.Show(
								"An attribute must be entered before attempting to continue.",
								DomainManager.Instance.Domain,
								MessageBoxButtons.OK,
								MessageBoxIcon.Asterisk
								);
							return;
						}
					}

					//Check for more than 2 selected.
					if (this.delayUnitListView.CheckedItems.Count > 2)
					{
						//Is the attribute empty?
						if (String.IsNullOrEmpty(this.attributeTextBox.Text))
						{
							//Show error
							MessageBox.Show(
								"Please select a single unit type to be used with the attribute.",
								DomainManager.Instance.Domain,
								MessageBoxButtons.OK,
								MessageBoxIcon.Asterisk
								);
							return;
						}
					}
				}

				//Valid set the result appropriately.
				this.DialogResult = DialogResult.OK;
			}
		}
		#endregion

		#region Methods

		#region Override Methods

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
				this.components.Dispose();

			base.Dispose(disposing);
		}

		#endregion

		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.fixBottomPanel = new System.Windows.Forms.Panel();
			this.acceptButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.delayStyleGroup = new System.Windows.Forms.GroupBox();
			this.conditionRadio = new System.Windows.Forms.RadioButton();
			this.attributeRadio = new System.Windows.Forms.RadioButton();
			this.timedRadio = new System.Windows.Forms.RadioButton();
			this.intervalGroupBox = new System.Windows.Forms.GroupBox();
			this.delayUnitListView = new System.Windows.Forms.ListView();
			this.intervalUpDown = new System.Windows.Forms.NumericUpDown();
			this.timedConditionGroupBox = new System.Windows.Forms.GroupBox();
			this.conditionTextBox = new System.Windows.Forms.TextBox();
			this.timedAttributeGroupBox = new System.Windows.Forms.GroupBox();
			this.selectAttribute = new System.Windows.Forms.Button();
			this.attributeTextBox = new System.Windows.Forms.TextBox();
			this.fixBottomPanel.SuspendLayout();
			this.delayStyleGroup.SuspendLayout();
			this.intervalGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.intervalUpDown)).BeginInit();
			this.timedConditionGroupBox.SuspendLayout();
			this.timedAttributeGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// fixBottomPanel
			// 
			this.fixBottomPanel.Controls.Add(this.acceptButton);
			this.fixBottomPanel.Controls.Add(this.cancelButton);
			this.fixBottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.fixBottomPanel.Location = new System.Drawing.Point(0, 361);
			this.fixBottomPanel.Name = "fixBottomPanel";
			this.fixBottomPanel.Size = new System.Drawing.Size(376, 43);
			this.fixBottomPanel.TabIndex = 3;
			// 
			// acceptButton
			// 
			this.acceptButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.acceptButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.acceptButton.Location = new System.Drawing.Point(208, 10);
			this.acceptButton.Name = "acceptButton";
			this.acceptButton.Size = new System.Drawing.Size(75, 21);
			this.acceptButton.TabIndex = 0;
			this.acceptButton.Text = "&Apply";
			this.acceptButton.Click += new System.EventHandler(this.OnAcceptButtonClicked);
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cancelButton.Location = new System.Drawing.Point(289, 10);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 21);
			this.cancelButton.TabIndex = 1;
			this.cancelButton.Text = "&Cancel";
			// 
			// delayStyleGroup
			// 
			this.delayStyleGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.delayStyleGroup.Controls.Add(this.conditionRadio);
			this.delayStyleGroup.Controls.Add(this.attributeRadio);
			this.delayStyleGroup.Controls.Add(this.timedRadio);
			this.delayStyleGroup.Location = new System.Drawing.Point(13, 13);
			this.delayStyleGroup.Name = "delayStyleGroup";
			this.delayStyleGroup.Size = new System.Drawing.Size(357, 43);
			this.delayStyleGroup.TabIndex = 6;
			this.delayStyleGroup.TabStop = false;
			this.delayStyleGroup.Text = "Delay Type";
			// 
			// conditionRadio
			// 
			this.conditionRadio.Location = new System.Drawing.Point(207, 14);
			this.conditionRadio.Name = "conditionRadio";
			this.conditionRadio.Size = new System.Drawing.Size(140, 23);
			this.conditionRadio.TabIndex = 2;
			this.conditionRadio.Text = "Tied to Condition";
			this.conditionRadio.UseVisualStyleBackColor = true;
			// 
			// attributeRadio
			// 
			this.attributeRadio.Location = new System.Drawing.Point(69, 14);
			this.attributeRadio.Name = "attributeRadio";
			this.attributeRadio.Size = new System.Drawing.Size(132, 23);
			this.attributeRadio.TabIndex = 1;
			this.attributeRadio.Text = "Tied to Date Attribute";
			this.attributeRadio.UseVisualStyleBackColor = true;
			// 
			// timedRadio
			// 
			this.timedRadio.Location = new System.Drawing.Point(6, 14);
			this.timedRadio.Name = "timedRadio";
			this.timedRadio.Size = new System.Drawing.Size(57, 23);
			this.timedRadio.TabIndex = 0;
			this.timedRadio.TabStop = true;
			this.timedRadio.Text = "Timed";
			this.timedRadio.UseVisualStyleBackColor = true;
			// 
			// intervalGroupBox
			// 
			this.intervalGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.intervalGroupBox.Controls.Add(this.delayUnitListView);
			this.intervalGroupBox.Controls.Add(this.intervalUpDown);
			this.intervalGroupBox.Location = new System.Drawing.Point(13, 62);
			this.intervalGroupBox.Name = "intervalGroupBox";
			this.intervalGroupBox.Size = new System.Drawing.Size(357, 90);
			this.intervalGroupBox.TabIndex = 7;
			this.intervalGroupBox.TabStop = false;
			this.intervalGroupBox.Text = "Interval";
			// 
			// delayUnitListView
			// 
			this.delayUnitListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.delayUnitListView.CheckBoxes = true;
			this.delayUnitListView.HideSelection = false;
			this.delayUnitListView.Location = new System.Drawing.Point(49, 19);
			this.delayUnitListView.MultiSelect = false;
			this.delayUnitListView.Name = "delayUnitListView";
			this.delayUnitListView.Size = new System.Drawing.Size(302, 65);
			this.delayUnitListView.TabIndex = 3;
			this.delayUnitListView.UseCompatibleStateImageBehavior = false;
			this.delayUnitListView.View = System.Windows.Forms.View.List;
			// 
			// intervalUpDown
			// 
			this.intervalUpDown.Location = new System.Drawing.Point(6, 19);
			this.intervalUpDown.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
			this.intervalUpDown.Minimum = new decimal(new int[] {
            10000,
            0,
            0,
            -2147483648});
			this.intervalUpDown.Name = "intervalUpDown";
			this.intervalUpDown.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.intervalUpDown.Size = new System.Drawing.Size(40, 20);
			this.intervalUpDown.TabIndex = 2;
			// 
			// timedConditionGroupBox
			// 
			this.timedConditionGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.timedConditionGroupBox.Controls.Add(this.conditionTextBox);
			this.timedConditionGroupBox.Location = new System.Drawing.Point(11, 158);
			this.timedConditionGroupBox.Name = "timedConditionGroupBox";
			this.timedConditionGroupBox.Size = new System.Drawing.Size(358, 94);
			this.timedConditionGroupBox.TabIndex = 9;
			this.timedConditionGroupBox.TabStop = false;
			this.timedConditionGroupBox.Text = "Timed Condition";
			// 
			// conditionTextBox
			// 
			this.conditionTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.conditionTextBox.BackColor = System.Drawing.SystemColors.Window;
			this.conditionTextBox.Location = new System.Drawing.Point(6, 20);
			this.conditionTextBox.Multiline = true;
			this.conditionTextBox.Name = "conditionTextBox";
			this.conditionTextBox.Size = new System.Drawing.Size(346, 62);
			this.conditionTextBox.TabIndex = 7;
			this.conditionTextBox.TabStop = false;
			// 
			// timedAttributeGroupBox
			// 
			this.timedAttributeGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.timedAttributeGroupBox.Controls.Add(this.selectAttribute);
			this.timedAttributeGroupBox.Controls.Add(this.attributeTextBox);
			this.timedAttributeGroupBox.Location = new System.Drawing.Point(11, 258);
			this.timedAttributeGroupBox.Name = "timedAttributeGroupBox";
			this.timedAttributeGroupBox.Size = new System.Drawing.Size(357, 46);
			this.timedAttributeGroupBox.TabIndex = 10;
			this.timedAttributeGroupBox.TabStop = false;
			this.timedAttributeGroupBox.Text = "Timed Attribute";
			// 
			// selectAttribute
			// 
			this.selectAttribute.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.selectAttribute.Location = new System.Drawing.Point(325, 19);
			this.selectAttribute.Name = "selectAttribute";
			this.selectAttribute.Size = new System.Drawing.Size(26, 20);
			this.selectAttribute.TabIndex = 6;
			this.selectAttribute.Text = "...";
			this.selectAttribute.UseVisualStyleBackColor = true;
			this.selectAttribute.Click += new System.EventHandler(this.OnDelayUnitListBoxDoubleClicked);
			// 
			// attributeTextBox
			// 
			this.attributeTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.attributeTextBox.BackColor = System.Drawing.SystemColors.Window;
			this.attributeTextBox.Location = new System.Drawing.Point(6, 19);
			this.attributeTextBox.Name = "attributeTextBox";
			this.attributeTextBox.ReadOnly = true;
			this.attributeTextBox.Size = new System.Drawing.Size(313, 20);
			this.attributeTextBox.TabIndex = 7;
			this.attributeTextBox.TabStop = false;
			// 
			// DelayUnitForm
			// 
			this.AcceptButton = this.acceptButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(376, 404);
			this.Controls.Add(this.timedAttributeGroupBox);
			this.Controls.Add(this.timedConditionGroupBox);
			this.Controls.Add(this.intervalGroupBox);
			this.Controls.Add(this.delayStyleGroup);
			this.Controls.Add(this.fixBottomPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "DelayUnitForm";
			this.Text = "{0} - Due When";
			this.fixBottomPanel.ResumeLayout(false);
			this.delayStyleGroup.ResumeLayout(false);
			this.intervalGroupBox.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.intervalUpDown)).EndInit();
			this.timedConditionGroupBox.ResumeLayout(false);
			this.timedConditionGroupBox.PerformLayout();
			this.timedAttributeGroupBox.ResumeLayout(false);
			this.timedAttributeGroupBox.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
