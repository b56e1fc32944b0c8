using System;
using System.Collections;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.Domain;

namespace CMS.Ui.DataDriven.Render
{
    /// <summary>
    /// The dialog in which a one-to-many string field's entries are edited: the field's list
    /// view renderer with OK and Cancel. Collection holds the entries before and after.
    /// </summary>
    public class OneToManyListViewForm : Form
    {
        private OneToManyListViewTypeRenderer renderer = new OneToManyListViewTypeRenderer();
        private Button acceptButton = new Button();
        private Button cancelButton = new Button();
        private Panel bottomPanel = new Panel();

        public OneToManyListViewForm()
        {
            acceptButton.Text = "OK";
            acceptButton.DialogResult = DialogResult.OK;
            acceptButton.Dock = DockStyle.Right;
            cancelButton.Text = "Cancel";
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Dock = DockStyle.Right;
            bottomPanel.Height = 30;
            bottomPanel.Dock = DockStyle.Bottom;
            bottomPanel.Controls.Add(acceptButton);
            bottomPanel.Controls.Add(cancelButton);
            renderer.Dock = DockStyle.Fill;
            Controls.Add(renderer);
            Controls.Add(bottomPanel);
            AcceptButton = acceptButton;
            CancelButton = cancelButton;
            Size = new System.Drawing.Size(560, 300);
        }

        /// <summary>
        /// The field's name, shown in the title.
        /// </summary>
        public string Label
        {
            set { Text = string.Format("{0} - {1}", DomainManager.Instance.Domain, value); }
        }

        /// <summary>
        /// Sets the list view up for the field's model, record and attribute.
        /// </summary>
        public void Initialize(string model, IDataDrivenInfo parentInfo, IDataDrivenAttributeModel attribute, bool manyToMany, Guid configSessionKey)
        {
            Hashtable config = new Hashtable();
            config[OneToManyConstants.MODEL] = model;
            config[OneToManyConstants.SESSION_NAME] = OneToManyConstants.DEFAULT_SESSION_NAME;
            config[OneToManyConstants.MANY_TO_MANY] = manyToMany.ToString();
            config[ADefaultRenderer.INFO_ATTRIBUTE_MODEL] = attribute;
            config[ADefaultRenderer.INFO_OBJECT] = parentInfo;
            config[ADefaultRenderer.CONFIG_SESSION_KEY] = configSessionKey;
            config[ADefaultRenderer.LABEL_TITLE] = string.Empty;
            renderer.Label = string.Empty;
            renderer.Initialise(config);
            renderer.ValueControl.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// The entries shown; after OK, those the user kept, added and edited.
        /// </summary>
        public OneToManyCollection Collection
        {
            get { return renderer.Value as OneToManyCollection; }
            set { renderer.Value = value; }
        }
    }
}
