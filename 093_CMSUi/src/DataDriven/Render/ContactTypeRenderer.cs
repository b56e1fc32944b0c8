using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CMS.Config;
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Ui.DataDriven.Forms;
using DevExpress.XtraEditors;

namespace CMS.Ui.DataDriven.Render
{
    /// <summary>
    /// Provides a basic renderer of a read-only textbox which uses a contact selection form for data input.
    /// Attributes of the data item that name a contact attribute are autopopulated from the selected contact.
    /// </summary>
    public class ContactTypeRenderer : ADefaultRenderer
    {
        #region Private
        private System.Windows.Forms.Panel panel;
        private System.Windows.Forms.Button button;
        private TextEdit textBox;
        private IDataDrivenInfo contactInfo = null;
        private static readonly string CONTACT_ROLE = "contactattribute";
        
        // Limits autopopulated contacts to the appropriate attributes
        private static readonly string ATTACHTO = "attachto";
        private string attachTo = String.Empty;

        #endregion

        #region Constructors and Initialisation
        /// <summary>
        /// Constructor
        /// </summary>
        public ContactTypeRenderer()
            : base()
        {
            InitializeComponent();
            CustomInitializeComponent();
        }

        #endregion

        #region Event Handling
        public override event EventHandler ValueChanged;
        #endregion Event Handling

        #region Inherited Functionality
        /// <summary>
        /// Property which returns the focus
        /// </summary>
        public override bool HasUserFocus
        {
            get { return this.textBox.EditorContainsFocus; }
        }

        /// <summary>
        /// Property which gets/sets whether the control is in 'displayonly' mode
        /// </summary>
        public override bool DisplayOnly
        {
            get { return displayOnly; }
            set
            {
                displayOnly = value;
                button.Enabled = !value;
            }
        }

        /// <summary>
        /// Method to populate the field with data, controlling whether or not to do the usual change-event updates
        /// </summary>
        /// <param name="value">The value</param>
        /// <param name="notifyChanges">Whether or not to do the usual change-event update</param>
        public override void SetValue(object value, bool notifyChanges)
        {
            // The value may be the ID of the entity, an entity descriptor or the IDataDrivenInfo itself.
            IDataDrivenInfo tmpContactInfo = value is int ? 
                                             EntityUtil.Instance.Session.FindByPrimaryKey(KnownDataDrivenEntities.CONTACT, ((int)value)) 
                                             : (value is IDataDrivenEntityInfoDescriptor 
                                                ? EntityUtil.Instance.Session.FindByPrimaryKey(KnownDataDrivenEntities.CONTACT, ((IDDInfoDescriptor)(value as IDataDrivenEntityInfoDescriptor)).ID) 
                                                : value as IDataDrivenInfo); 
                                            

            // Null results are ignored, so a value that cannot be resolved to a contact leaves the
            // current contact in place, and the field is never cleared through this path.
            // Re-selecting the same contact ID also returns early, with no validation and no
            // ValueChanged event.
            if (tmpContactInfo == null
                || (contactInfo != null && tmpContactInfo.ID == contactInfo.ID)
                )
            {
                return;
            }
            // The value is the CONTACT id, not the attribute id. We need the same logic for this as for all fk attributes.

            contactInfo = tmpContactInfo;
            // The text box is read-only, so this is its only source of text, and it always shows
            // the name of the contact held in contactInfo.
            this.textBox.Text = contactInfo.Name;
            RunValidation();

            // ValueChanged is raised only when the caller asks for notification and the field is
            // editable. Setting CopyValue or Value always asks for notification.
            if (notifyChanges && !DisplayOnly && ValueChanged != null)
            {
                ValueChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Property which returns the value
        /// </summary>
        public override object Value
        {
            get { return contactInfo; }
            set { SetValue(value, true); }
        }

        /// <summary>
        /// Property which returns the value
        /// </summary>
        public override object CopyValue
        {
            set { this.Value = value; }
        }

        /// <summary>
        /// Initialises the for usage within the process managers
        /// </summary>
        /// <param name="configAttributes"></param>
        public override bool Initialise(Hashtable configAttributes)
        {
            if (!base.Initialise(configAttributes))
            {
                return false;
            }

            if (configAttributes.ContainsKey(ATTACHTO))
            {
                // Without this key attachTo stays empty, and every attribute that has a contact
                // role is autopopulated.
                attachTo = Convert.ToString(configAttributes[ATTACHTO]);
            }

            return true;
        }

        /// <summary>
        /// Returns the UI control which presents and gets the value.
        /// </summary>
        /// <returns></returns>
        protected override Control getValueControl()
        {
            return panel;
        }
        #endregion

        #region Event Findings
        /// <summary>
        /// Shows the contact selection form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_Click(object sender, EventArgs e)
        {
            ContactSelectionForm contactSelectionForm = new ContactSelectionForm();
            contactSelectionForm.InitializeData();

            contactSelectionForm.StartPosition = FormStartPosition.CenterParent;
            if (contactSelectionForm.ShowDialog() == DialogResult.OK)
            {
                // Assigning Value goes through SetValue with notification on. If the form returns
                // no contact, or the contact is unchanged, the earlier contact is kept, and the
                // autopopulation below runs against that contact.
                this.Value = contactSelectionForm.Contact;
                contactSelectionForm.Dispose();

                if (contactInfo != null)
                {
                    this.textBox.Text = contactInfo.Name;
                }

                // Dataitem with contact information (fullfilment request)
                foreach (IDataDrivenAttribute dataAttribute in info.Attributes)
                {
                    // Only attributes whose model names a contact attribute take part. An empty
                    // role means the attribute is not autopopulated.
                    string contactRole = GetContactAutopopulateRole(dataAttribute);
                    if (String.IsNullOrEmpty(contactRole))
                    {
                        continue;
                    }

                    // With attachTo set, a role such as "billing.Email" is used only when it
                    // starts with the attachTo text. The match is case-sensitive and checks the
                    // prefix only, so "billingX.Email" also passes.
                    if (!String.IsNullOrEmpty(attachTo) && !contactRole.StartsWith(attachTo))
                    {
                        continue;
                    }

                    if (!String.IsNullOrEmpty(attachTo))
                    {
                        try
                        {
                            // This keeps the part after the first dot, so "billing.Email" becomes
                            // "Email". A role with no dot throws IndexOutOfRange, which is
                            // swallowed, and the whole role is then looked up as given.
                            contactRole = contactRole.Split('.')[1];
                        }
                        catch (Exception)
                        { }
                    }

                    IDataDrivenAttribute contactDataAttribute = EntityUtil.GetAttribute(contactRole, contactInfo);
                    // Contact attributes that cannot be found are skipped, and the target
                    // attribute keeps its current value.
                    if (contactDataAttribute == null)
                    {
                        continue;
                    }

                    dataAttribute.Value = contactDataAttribute.Value;
                }

            }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Restricts the height of the renderer when configured to do so.
        /// </summary>
        private void CustomInitializeComponent()
        {
            if (CMSConfigurationSettings.GetConfigBoolean("cms.renderer.fix.height", false))
            {
                this.MaximumSize = new Size(MAX_WIDTH, this.Height);
            }
        }

        /// <summary>
        /// Determines if the data item refers to an autopopulate attribute
        /// </summary>
        /// <param name="attribute"></param>
        /// <returns></returns>
        protected string GetContactAutopopulateRole(IDataDrivenAttribute attribute)
        {
            foreach (string key in attribute.Model.Attributes.Keys)
            {
                // The key match ignores case, so "ContactAttribute" in the model configuration is
                // also found.
                if (string.Compare(key, CONTACT_ROLE, true) == 0)
                {
                    return attribute.Model.Attributes[key].ToString();
                }
            }

            return string.Empty;   
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ddLabel = new System.Windows.Forms.Label();
            this.button = new System.Windows.Forms.Button();
            this.textBox = new DevExpress.XtraEditors.TextEdit();
            this.SuspendLayout();
            // 
            // label
            // 
            this.ddLabel.AutoSize = true;
            this.ddLabel.Location = new System.Drawing.Point(8, 8);
            this.ddLabel.Name = "label";
            this.ddLabel.Size = new System.Drawing.Size(81, 13);
            this.ddLabel.TabIndex = 0;
            this.ddLabel.Text = "Label is a horse";
            this.ddLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBox
            // 
            this.textBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox.Location = new System.Drawing.Point(0, 4);
            this.textBox.Name = "textBox";
            this.textBox.Size = new System.Drawing.Size(375, 20);
            this.textBox.TabIndex = 1;
            this.textBox.EditValue = string.Empty;
            this.textBox.Properties.ReadOnly = true;
            this.textBox.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
            // 
            // button
            // 
            this.button.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button.Location = new System.Drawing.Point(384, 4);
            this.button.Name = "button";
            this.button.Size = new System.Drawing.Size(31, 21);
            this.button.TabIndex = 1;
            this.button.Text = "...";
            this.button.UseVisualStyleBackColor = true;
            this.button.Click += new System.EventHandler(this.button_Click);
            // 
            // panel
            // 
            this.panel = new System.Windows.Forms.Panel();
            this.panel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel.Location = new System.Drawing.Point(93, 0);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(414, 28);
            this.panel.Controls.Add(this.textBox);
            this.panel.Controls.Add(this.button);
            // 
            // ContactTypeRenderer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel);
            this.Controls.Add(this.ddLabel);
            this.Name = "ContactTypeRenderer";
            this.Size = new System.Drawing.Size(516, 28);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Component Designer generated code
    }
}
