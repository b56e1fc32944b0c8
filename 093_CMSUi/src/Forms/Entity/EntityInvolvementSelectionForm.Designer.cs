using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.Domain;
using DevExpress.XtraEditors;

namespace CMS.Ui.Forms.Entity
{
	public class EntityInvolvementSelectionForm : CMS.Ui.Preference.CMSPreferenceForm
	{
	    private IContainer components = null;
	    private System.Windows.Forms.Panel bottomPanel;
	    private System.Windows.Forms.Button acceptButton;
	    private System.Windows.Forms.Button cancelButton;
	    private System.Windows.Forms.Panel fillPanel;
	    private System.Windows.Forms.ListBox listBox;

	    public EntityInvolvementSelectionForm()
		{
			InitializeComponent();
		}

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            Text = string.Format(Text, DomainManager.Instance.Domain);
        }

        public List<EntityInvolvement> Involvement
        {
            set 
            { 
                listBox.Items.Clear();

                foreach (EntityInvolvement involvement in value)
                {
                    listBox.Items.Add(new EntityInvolvementItem(involvement));
                }

                if (0 != listBox.Items.Count)
                {
                    listBox.SelectedIndex = 0;
                }
            }
        }

        public EntityInvolvement SelectedInvolvement
        {
            get
            {
                EntityInvolvementItem item = listBox.SelectedItem as EntityInvolvementItem;

                return null == item ? null : item.involvement;
            }
            set
            {
                foreach (EntityInvolvementItem item in listBox.Items)
                {
                    if (item.involvement.Id == value.Id)
                    {
                        listBox.SelectedItem = item;
                        break;
                    }
                }
            }
        }

        public class EntityInvolvementItem
        {
            public EntityInvolvement involvement = null;

            public EntityInvolvementItem(EntityInvolvement involvement)
            {
                this.involvement = involvement;
            }

            public override string ToString()
            {
                return null == involvement ? string.Empty : string.Format("{0} as {1}", involvement.DisplayName, involvement.Decorator);
            }
        }

        private void OnListDoubleClicked(object sender, EventArgs e)
        {
            OnAcceptClicked(sender, e);
        }

        private void OnCancelClicked(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;

            Close();
        }

        private void OnAcceptClicked(object sender, EventArgs e)
        {
            if (null == SelectedInvolvement)
            {
                MessageBox.Show("Please select one from the list before attempting to continue", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            DialogResult = DialogResult.OK;

            Close();
        }

        protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

        private void InitializeComponent()
        {
            this.bottomPanel = new System.Windows.Forms.Panel();
            this.cancelButton = new System.Windows.Forms.Button();
            this.acceptButton = new System.Windows.Forms.Button();
            this.fillPanel = new System.Windows.Forms.Panel();
            this.listBox = new System.Windows.Forms.ListBox();
            this.bottomPanel.SuspendLayout();
            this.fillPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // bottomPanel
            // 
            this.bottomPanel.Controls.Add(this.acceptButton);
            this.bottomPanel.Controls.Add(this.cancelButton);
            this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottomPanel.Location = new System.Drawing.Point(0, 153);
            this.bottomPanel.Name = "bottomPanel";
            this.bottomPanel.Size = new System.Drawing.Size(272, 40);
            this.bottomPanel.TabIndex = 0;
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(194, 3);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 0;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.OnCancelClicked);
            // 
            // acceptButton
            // 
            this.acceptButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.acceptButton.Location = new System.Drawing.Point(113, 3);
            this.acceptButton.Name = "acceptButton";
            this.acceptButton.Size = new System.Drawing.Size(75, 23);
            this.acceptButton.TabIndex = 1;
            this.acceptButton.Text = "OK";
            this.acceptButton.UseVisualStyleBackColor = true;
            this.acceptButton.Click += new System.EventHandler(this.OnAcceptClicked);
            // 
            // fillPanel
            // 
            this.fillPanel.Controls.Add(this.listBox);
            this.fillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fillPanel.Location = new System.Drawing.Point(0, 0);
            this.fillPanel.Name = "fillPanel";
            this.fillPanel.Size = new System.Drawing.Size(272, 153);
            this.fillPanel.TabIndex = 1;
            // 
            // listBox
            // 
            this.listBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBox.FormattingEnabled = true;
            this.listBox.Location = new System.Drawing.Point(0, 0);
            this.listBox.Name = "listBox";
            this.listBox.Size = new System.Drawing.Size(272, 153);
            this.listBox.TabIndex = 0;
            this.listBox.DoubleClick += new System.EventHandler(this.OnListDoubleClicked);
            // 
            // EntityInvolvementSelectionForm
            // 
            this.AcceptButton = this.acceptButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(272, 193);
            this.Controls.Add(this.fillPanel);
            this.Controls.Add(this.bottomPanel);
            this.Name = "EntityInvolvementSelectionForm";
            this.Text = "{0} - Choose";
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.bottomPanel.ResumeLayout(false);
            this.fillPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
