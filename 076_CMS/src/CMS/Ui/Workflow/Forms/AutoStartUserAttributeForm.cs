/*
 * A fixed dialog for picking one data-driven attribute from a sorted drop-down list and setting an
 * "Instance Owner" flag. The caller sets Attributes first, may then preset Attribute and IsOwner,
 * shows the dialog, and reads both values after OK. Attributes without a UI control class name are
 * not offered. Save will not close the dialog until an attribute is selected, and Cancel closes it
 * with DialogResult.Cancel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CMS.Ui.Forms;
using CMS.Business.Domain;
using CMS.Business.DataDriven;

namespace CMS.Ui.Workflow.Forms
{
	/// <summary>
	/// Lets the user pick the user attribute of an auto start.
	/// </summary>
    public class AutoStartUserAttributeForm : CMSForm
	{
		private Panel southPanel;
		private Button acceptButton;
		private Button cancelButton;
        private Label attributeLabel;
        private ComboBox attributeComboBox;
        private CheckBox ownerCheck;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        /// <summary>
        /// Wraps an attribute model so that the combo box shows, and sorts by, the model's Name.
        /// </summary>
        private class AttributeItem
        {
            public IDataDrivenAttributeModel model = null;

            public AttributeItem(IDataDrivenAttributeModel model)
            {
                this.model = model;
            }

            public override string ToString()
            {
                return model.Name;
            }
        }

        /// <summary>
        /// Sets the Attributes property.
        /// </summary>
        public List<IDataDrivenAttributeModel> Attributes
        {
            // Refills the list, skipping attributes that have no UiControl or whose ClassName is
            // empty. Because the box is sorted, index 0 is the alphabetically first remaining
            // name.
            set
            {
                this.attributeComboBox.Items.Clear();
                foreach (IDataDrivenAttributeModel attr in value)
                {
                    if (attr.UiControl == null || string.IsNullOrEmpty(attr.UiControl.ClassName))
                    {
                        continue;
                    }
                    this.attributeComboBox.Items.Add(new AttributeItem(attr));
                }

                if (this.attributeComboBox.Items.Count > 0)
                {
                    this.attributeComboBox.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Gets or sets the Attribute property.
        /// </summary>
        public string Attribute
        {
            get
            {
                // Expects a selection to exist, as it does after Save returns OK. With none, the
                // cast yields null.
                return ((AttributeItem)this.attributeComboBox.SelectedItem).model.Name;
            }
            set
            {
                // Looks for an exact, case-sensitive name match among the loaded items. It must
                // follow Attributes, and an unknown name leaves the current selection.
                for (int i = 0; i < this.attributeComboBox.Items.Count; i++)
                {
                    if (((AttributeItem)this.attributeComboBox.Items[i]).model.Name == value)
                    {
                        this.attributeComboBox.SelectedIndex = i;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the IsOwner property.
        /// </summary>
        public bool IsOwner
        {
            get
            {
                return this.ownerCheck.Checked;
            }
            set
            {
                this.ownerCheck.Checked = value;
            }
        }

		public AutoStartUserAttributeForm()
		{
			InitializeComponent();
			CustomInitializeComponent();
		}

		/// <summary>
		/// Fills the "{0}" in the designer title with the domain, so it has to run after
		/// InitializeComponent.
		/// </summary>
		private void CustomInitializeComponent()
		{
			this.Text = string.Format(this.Text, DomainManager.Instance.Domain);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
		}

		private void OnCancelClick(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void OnSaveClick(object sender, EventArgs e)
		{
            // Blocks closing with OK while nothing is selected. This can happen when Attributes
            // yielded no items.
            if(this.attributeComboBox.SelectedItem == null)
            {
                MessageBox.Show(@"Please select an attribute before attempting to continue.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

			this.DialogResult = DialogResult.OK;
			this.Close();
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AutoStartUserAttributeForm));
            this.southPanel = new System.Windows.Forms.Panel();
            this.acceptButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.attributeLabel = new System.Windows.Forms.Label();
            this.attributeComboBox = new System.Windows.Forms.ComboBox();
            this.ownerCheck = new System.Windows.Forms.CheckBox();
            this.southPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // southPanel
            // 
            this.southPanel.Controls.Add(this.acceptButton);
            this.southPanel.Controls.Add(this.cancelButton);
            this.southPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.southPanel.Location = new System.Drawing.Point(0, 69);
            this.southPanel.Name = "southPanel";
            this.southPanel.Size = new System.Drawing.Size(322, 41);
            this.southPanel.TabIndex = 2;
            // 
            // acceptButton
            // 
            this.acceptButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.acceptButton.Location = new System.Drawing.Point(154, 6);
            this.acceptButton.Name = "acceptButton";
            this.acceptButton.Size = new System.Drawing.Size(75, 23);
            this.acceptButton.TabIndex = 0;
            this.acceptButton.Text = "Save";
            this.acceptButton.UseVisualStyleBackColor = true;
            this.acceptButton.Click += new System.EventHandler(this.OnSaveClick);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.Location = new System.Drawing.Point(235, 6);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.OnCancelClick);
            // 
            // attributeLabel
            // 
            this.attributeLabel.Location = new System.Drawing.Point(12, 9);
            this.attributeLabel.Name = "attributeLabel";
            this.attributeLabel.Size = new System.Drawing.Size(54, 23);
            this.attributeLabel.TabIndex = 3;
            this.attributeLabel.Text = "Attribute";
            this.attributeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // attributeComboBox
            // 
            this.attributeComboBox.FormattingEnabled = true;
            this.attributeComboBox.Location = new System.Drawing.Point(105, 12);
            this.attributeComboBox.Name = "attributeComboBox";
            this.attributeComboBox.Size = new System.Drawing.Size(204, 21);
            this.attributeComboBox.TabIndex = 0;
            this.attributeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.attributeComboBox.Sorted = true;
            // 
            // ownerCheck
            // 
            this.ownerCheck.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ownerCheck.Location = new System.Drawing.Point(12, 39);
            this.ownerCheck.Name = "ownerCheck";
            this.ownerCheck.Size = new System.Drawing.Size(107, 24);
            this.ownerCheck.TabIndex = 1;
            this.ownerCheck.Text = "Instance Owner";
            this.ownerCheck.UseVisualStyleBackColor = true;
            // 
            // AutoStartUserAttributeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(322, 110);
            this.Controls.Add(this.ownerCheck);
            this.Controls.Add(this.attributeComboBox);
            this.Controls.Add(this.attributeLabel);
            this.Controls.Add(this.southPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "AutoStartUserAttributeForm";
            this.Text = "{0} - User Attribute";
            this.southPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
		#endregion
	}
}
