/*
 * A modal dialog that lists every case model from the model cache, sorted by model name, and lets
 * the user pick one. Value reads the selected item and can preselect an item equal to a given one.
 * Apply, or a double-click on the list, closes with OK only when something is selected. Cancel
 * closes with Cancel.
 */
using System.Linq;
using CMS.Business.Domain;
using CMS.Ui.Forms;
namespace IxvoTor
{
    public class MatterTypeForm : CMSForm
    {
        private DevExpress.XtraEditors.ListBoxControl matterTypeListBoxControl;
        private System.Windows.Forms.Panel fixBottomPanel;
        private System.Windows.Forms.Button acceptButton;
        private System.Windows.Forms.Button cancelButton;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public MatterTypeForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // This must run after InitializeComponent, because it uses the list control and the
            // Text that the designer code sets.
            CustomInitializeComponent();
        }

        /// <summary>
        /// Fills the list with one PellaTra.MatterTypeProperty per case model, built from the
        /// model's Category and Instance, in ModelName order.
        /// </summary>
        private void CustomInitializeComponent()
        {
            this.Text = string.Format(this.Text, DomainManager.Instance.Domain);
            var matters =
                from mdl in CMS.Business.DataDriven.DDMdlCache.Instance.GetModels<CMS.Business.DataDriven.Case.IDataDrivenCaseModel>(false).Values
                orderby mdl.ModelName 
                select mdl;
            foreach (var matter in matters)
            {
                this.matterTypeListBoxControl.Items.Add(new PellaTra.MatterTypeProperty(matter.Category, matter.Instance));
            }
        }

        /// <summary>
        /// Returns null when nothing is selected or the selected item is of another type.
        /// </summary>
        public PellaTra.MatterTypeProperty Value
        {
            get { return this.matterTypeListBoxControl.SelectedItem as PellaTra.MatterTypeProperty; }
            set
            {
                // Null leaves the current selection unchanged.
                if (value == null)
                    return;
                foreach (object item in this.matterTypeListBoxControl.Items)
                {
                    // The first item that Equals the value is selected. With no match, the
                    // selection stays as it was.
                    if (item.Equals(value))
                    {
                        this.matterTypeListBoxControl.SelectedItem = item;
                        break;
                    }
                }
            }
        }        

        #region Button Events

        private void acceptButton_Click(object sender, System.EventArgs e)
        {
            // Without a selection the form stays open and shows a message, so OK never comes back
            // with a null Value.
            if (this.matterTypeListBoxControl.SelectedItem == null)
                System.Windows.Forms.MessageBox.Show("A value must be entered before attempting to continue.", CMS.Business.Domain.DomainManager.Instance.Domain, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
            else
            {
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
        }

        private void cancelButton_Click(object sender, System.EventArgs e)
        {
            // cancelButton's designer DialogResult is also Cancel, so this only repeats that
            // result before closing.
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        #endregion

        #region Ui Events

        private void matterTypeListBoxControl_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // A double-click follows the same path as Apply, including the check for an empty
            // selection.
            acceptButton_Click(sender, e);
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Components are disposed only on an explicit Dispose, not from a finalizer.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }//Dispose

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
            this.matterTypeListBoxControl = new DevExpress.XtraEditors.ListBoxControl();
            this.fixBottomPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.matterTypeListBoxControl)).BeginInit();
            this.SuspendLayout();
            // 
            // fixBottomPanel
            // 
            this.fixBottomPanel.Controls.Add(this.acceptButton);
            this.fixBottomPanel.Controls.Add(this.cancelButton);
            this.fixBottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.fixBottomPanel.Location = new System.Drawing.Point(0, 180);
            this.fixBottomPanel.Name = "fixBottomPanel";
            this.fixBottomPanel.Size = new System.Drawing.Size(329, 43);
            this.fixBottomPanel.TabIndex = 4;
            // 
            // acceptButton
            // 
            this.acceptButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.acceptButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.acceptButton.Location = new System.Drawing.Point(161, 10);
            this.acceptButton.Name = "acceptButton";
            this.acceptButton.Size = new System.Drawing.Size(75, 21);
            this.acceptButton.TabIndex = 1;
            this.acceptButton.Text = "&Apply";
            this.acceptButton.Click += new System.EventHandler(this.acceptButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cancelButton.Location = new System.Drawing.Point(242, 10);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 21);
            this.cancelButton.TabIndex = 0;
            this.cancelButton.Text = "&Cancel";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // matterTypeListBoxControl
            // 
            this.matterTypeListBoxControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.matterTypeListBoxControl.Location = new System.Drawing.Point(0, 12);
            this.matterTypeListBoxControl.Name = "matterTypeListBoxControl";
            this.matterTypeListBoxControl.Size = new System.Drawing.Size(329, 162);
            this.matterTypeListBoxControl.TabIndex = 0;
            this.matterTypeListBoxControl.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.matterTypeListBoxControl_MouseDoubleClick);
            // 
            // MatterTypeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(329, 223);
            this.Controls.Add(this.fixBottomPanel);
            this.Controls.Add(this.matterTypeListBoxControl);
            this.Name = "MatterTypeForm";
            this.Text = "Matter Type Selection";
            this.fixBottomPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.matterTypeListBoxControl)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    } //class MatterTypeForm
} //namespace IxvoTor
