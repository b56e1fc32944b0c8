using System.Drawing;
using System.Windows.Forms;
using CMS.Ui.Forms.List;

namespace CMS.Ui.Tag.Forms
{
    partial class TagEditorControl
    {
        private Label _nameLabel;
        private TextBox _nameTextBox;
        private Label valueLabel;
        private TextBox _valueTextBox;
        private Button _addButton;
        private Button _removeButton;
        private ListViewEx _nvListView;
        private ColumnHeader _nameHeader;
        private ColumnHeader _valueHeader;

        private System.ComponentModel.IContainer components = null;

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
            this._nameLabel = new Label();
            this._nameTextBox = new TextBox();
            this.valueLabel = new Label();
            this._valueTextBox = new TextBox();
            this._addButton = new Button();
            this._removeButton = new Button();
            this._nvListView = new ListViewEx();
            this._nameHeader = new ColumnHeader();
            this._valueHeader = new ColumnHeader();
            this.SuspendLayout();
            // 
            // _nameLabel
            // 
            this._nameLabel.AutoSize = true;
            this._nameLabel.Location = new Point(6, 12);
            this._nameLabel.Name = "_nameLabel";
            this._nameLabel.Size = new Size(38, 13);
            this._nameLabel.TabIndex = 0;
            this._nameLabel.Text = "Name:";
            // 
            // _nameTextBox
            // 
            this._nameTextBox.Location = new Point(48, 9);
            this._nameTextBox.MaxLength = 50;
            this._nameTextBox.Name = "_nameTextBox";
            this._nameTextBox.Size = new Size(281, 20);
            this._nameTextBox.TabIndex = 1;
            // 
            // valueLabel
            // 
            this.valueLabel.AutoSize = true;
            this.valueLabel.Location = new Point(6, 38);
            this.valueLabel.Name = "valueLabel";
            this.valueLabel.Size = new Size(37, 13);
            this.valueLabel.TabIndex = 2;
            this.valueLabel.Text = "Value:";
            // 
            // _valueTextBox
            // 
            this._valueTextBox.Location = new Point(48, 36);
            this._valueTextBox.MaxLength = 200;
            this._valueTextBox.Name = "_valueTextBox";
            this._valueTextBox.Size = new Size(281, 20);
            this._valueTextBox.TabIndex = 3;
            // 
            // _addButton
            // 
            this._addButton.Enabled = false;
            this._addButton.Location = new Point(335, 9);
            this._addButton.Name = "_addButton";
            this._addButton.Size = new Size(75, 23);
            this._addButton.TabIndex = 4;
            this._addButton.Text = "Add";
            this._addButton.UseVisualStyleBackColor = true;
            // 
            // _removeButton
            // 
            this._removeButton.Enabled = false;
            this._removeButton.Location = new Point(335, 68);
            this._removeButton.Name = "_removeButton";
            this._removeButton.Size = new Size(75, 23);
            this._removeButton.TabIndex = 6;
            this._removeButton.Text = "Remove";
            this._removeButton.UseVisualStyleBackColor = true;
            // 
            // _nvListView
            // 
            this._nvListView.Columns.AddRange(new ColumnHeader[] {
                this._nameHeader,
                this._valueHeader});
            this._nvListView.FullRowSelect = true;
            this._nvListView.GridLines = true;
            this._nvListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this._nvListView.LabelEdit = true;
            this._nvListView.Location = new Point(9, 68);
            this._nvListView.MultiSelect = false;
            this._nvListView.Name = "_nvListView";
            this._nvListView.Size = new Size(320, 254);
            this._nvListView.TabIndex = 7;
            this._nvListView.UseCompatibleStateImageBehavior = false;
            this._nvListView.View = View.Details;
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
            // TagEditorControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this._nvListView);
            this.Controls.Add(this._removeButton);
            this.Controls.Add(this._addButton);
            this.Controls.Add(this._valueTextBox);
            this.Controls.Add(this.valueLabel);
            this.Controls.Add(this._nameTextBox);
            this.Controls.Add(this._nameLabel);
            this.Name = "TagEditorControl";
            this.Size = new Size(413, 329);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
