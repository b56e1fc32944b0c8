/*
 * Renders a button that lets the user pick a contact and fills attributes of the edited entity
 * from that contact. On click a ContactSelectionForm is shown, and the chosen contact is loaded as
 * a data-driven entity by primary key. Each attribute of the current entity whose model names a
 * contact role under contactattribute then gets the value of the matching contact attribute. An
 * attachto setting limits filling to roles with that prefix and strips the prefix off.
 * GetAttribute matches by declared role lists, then attribute keys, then dotted paths into nested
 * entities.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CMS.Business.Util;
using CMS.Business.Search;
using CMS.Business.DataDriven;
using System.Collections;

using CMS.Config;
using CMS.Ui.Util;
using CMS.Ui.DataDriven.Forms;
using CMS.Business.Notification;
using CMS.Ui.DataDriven.Render;

namespace CMS.Ui.DataDriven.Render
{
    public class SelectContactTypeRenderer : ADefaultRenderer
    {
        /// <summary>
        /// Key names: role on contact attributes lists the names they answer to, contactattribute
        /// on this entity's attributes names the contact role to copy from, and attachto in
        /// configuration is the role prefix filter.
        /// </summary>
        static readonly string ROLE = "role";
        static readonly string CONTACT_ROLE = "contactattribute";
        static readonly string ATTACHTO = "attachto";

        Button button;
        /// <summary>
        /// Empty means no prefix filter, so every attribute with a contact role is filled.
        /// </summary>
        string attachTo = string.Empty;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public SelectContactTypeRenderer()
        {
            InitializeComponent();
            CustomInitializeComponent();
        }
        public override event EventHandler ValueChanged;

        public override bool DisplayOnly
        {
            get
            {
                return displayOnly;
            }
            set
            {
            }
        }

        public override bool Initialise(System.Collections.Hashtable configAttributes)
        {
            if (!base.Initialise(configAttributes))
            {
                return false;
            }

            // The button takes the label's font and colours, then autosizes up to 1000 wide and 22
            // high.
            this.button.Font = this.ddLabel.Font;
            this.button.ForeColor = this.ddLabel.ForeColor;
            this.button.BackColor = this.ddLabel.BackColor;
            this.button.MaximumSize = new Size(1000, 22);
            this.button.AutoSize = true;
            // A click opens the contact picker and fills attributes.
            this.button.Click += new EventHandler(OnSelectContact);

            if (configAttributes.ContainsKey(ATTACHTO) == true)
            {
                attachTo = Convert.ToString(configAttributes[ATTACHTO]);
            }


            return true;
        }

        // override the Label property
        public override string Label
        {
            get
            {
                return base.Label;
            }
            set
            {
                // The button shows the label text, and base.Label keeps the stored value.
                this.button.Text = base.Label = value;
            }
        }

        // SETTERS and GETTERS
        public override void SetValue(object value, bool notifyChanges)
        {
        }
        /// <summary>
        /// No value is held: reads give an empty string and writes are dropped.
        /// </summary>
        public override object Value
        {
            get { return string.Empty; }
            set { }
        }
        public override object CopyValue
        {
            set { }
        }

        /// <summary>
        /// Left empty, so the button stays where the designer placed it.
        /// </summary>
        public override void SetLocations(int width)
        {
        }

        protected override Control getValueControl()
        {
            return this.button;
        }

        private void OnSelectContact(object sender, EventArgs e)
        {
            ContactSelectionForm contactSelection = new ContactSelectionForm();
            contactSelection.StartPosition = FormStartPosition.CenterParent;

            contactSelection.InitializeData();
            DialogResult result = contactSelection.ShowDialog();
            // Cancelling, or closing without a contact, leaves every attribute as it was.
            if ((result == DialogResult.Cancel) || (contactSelection.Contact == null))
            {
                return;
            }

            // The contact is reloaded as a data-driven entity so its attributes can be matched by
            // role; if it is not found, nothing is filled.
            IDataDrivenInfo contactDataDriven = EntityUtil.Instance.Session.FindByPrimaryKey(KnownDataDrivenEntities.CONTACT, contactSelection.Contact.ID);
            if (contactDataDriven == null)
            {
                return;
            }

            // info is the inherited entity being edited, and attributes without a contactattribute
            // entry are skipped.
            foreach (IDataDrivenAttribute attribute in info.Attributes)
            {
                string contactRole = this.GetContactAutopopulateRole(attribute);
                if (string.IsNullOrEmpty(contactRole) == true)
                {
                    continue;
                }

                if (string.IsNullOrEmpty(attachTo) == false)
                {
                    // Case-sensitive prefix test: attachto "billing" keeps "billing.email" and
                    // skips "shipping.email".
                    if (contactRole.StartsWith(attachTo) == false)
                    {
                        continue;
                    }
                }
                
                if (string.IsNullOrEmpty(attachTo) == false)
                {
                    try
                    {
                        // Takes the second dot segment, so "billing.email" becomes "email" and
                        // "billing.address.city" becomes "address". A role with no dot makes index
                        // 1 out of range; the exception is swallowed and the whole role is used.
                        contactRole = contactRole.Split('.')[1];
                    }
                    catch (Exception)
                    { }
                }

                IDataDrivenAttribute contactAttribute = this.GetAttribute(contactRole, contactDataDriven);
                if (contactAttribute == null)
                {
                    continue;
                }

                // Overwrites the target attribute's value with the contact attribute's Value
                // object.
                attribute.Value = contactAttribute.Value;

            }
        }
        #region Component Designer generated code

        /// <summary>
        /// With cms.renderer.fix.height true, height is capped at the current height while width
        /// may reach MAX_WIDTH.
        /// </summary>
        private void CustomInitializeComponent()
        {
            if (CMSConfigurationSettings.GetConfigBoolean("cms.renderer.fix.height", false) == true)
            {
                this.MaximumSize = new Size(MAX_WIDTH, this.Height);
            }
        }

        /// <summary>
        /// Returns the value of the first model key equal to contactattribute, ignoring case, or an
        /// empty string when there is none.
        /// </summary>
        protected string GetContactAutopopulateRole(IDataDrivenAttribute attribute)
        {
            foreach (string key in attribute.Model.Attributes.Keys)
            {
                if (string.Compare(key, CONTACT_ROLE, true) != 0)
                {
                    continue;
                }

                return attribute.Model.Attributes[key].ToString();

            }

            return string.Empty;
        }

        /// <summary>
        /// Search order is role lists, then AttributePairs keys, then a dotted path, and the first
        /// hit wins; null means no match.
        /// </summary>
        protected IDataDrivenAttribute GetAttribute(string name, IDataDrivenInfo info)
        {
            foreach (IDataDrivenAttribute attribute in info.Attributes)
            {
                foreach (string key in attribute.Model.Attributes.Keys)
                {
                    if (String.Compare(key, SelectContactTypeRenderer.ROLE, true) != 0)
                    {
                        continue;
                    }

                    // The role value is a semicolon list compared ignoring case, so "Email;Mail"
                    // answers to "mail".
                    string[] roles = attribute.Model.Attributes[key].ToString().Split(';');

                    foreach (string role in roles)
                    {
                        if (String.Compare(role, name, true) == 0)
                        {
                            return attribute;
                        }
                    }
                }
            }


            // Falls back to the attribute's own key in AttributePairs, compared ignoring case.
            foreach (string key in info.AttributePairs.Keys)
            {
                if (String.Compare(key, name, true) != 0)
                {
                    continue;
                }

                return info.AttributePairs[key];
            }

            // Dotted names walk nested entities: for "address.city", address is found in info, its
            // Value is taken as an IDataDrivenInfo, and city is found there. A missing segment or
            // a value that is not an entity yields null.
            if (name.IndexOf('.') != -1)
            {
                IDataDrivenAttribute attribute = null;
                IDataDrivenInfo curInfo = info;
                string[] names = name.Split('.');
                for (int ii = 0; ii < names.Length; ii++)
                {
                    if (curInfo == null)
                    {
                        return null;
                    }

                    attribute = GetAttribute(names[ii], curInfo);
                    curInfo = attribute == null ? null : attribute.Value as IDataDrivenInfo;
                }

                return attribute;
            }

            return null;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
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
            this.SuspendLayout();
            // 
            // button
            // 
            this.button.AutoSize = true;
            this.button.Location = new System.Drawing.Point(0, 2);
            this.button.Name = "button";
            this.button.Size = new System.Drawing.Size(50, 20);
            this.button.TabIndex = 0;
            this.button.Text = string.Empty;
            this.button.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // SelectContactTypeRenderer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.button);
            this.Name = "SelectContactTypeRenderer";
            this.Size = new System.Drawing.Size(66, 28);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
