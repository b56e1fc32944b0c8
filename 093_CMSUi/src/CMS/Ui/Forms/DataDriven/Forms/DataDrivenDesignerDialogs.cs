using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using CMS.Business.DataDriven;
using CMS.Business.Domain;

namespace CMS.Ui.Forms.DataDriven.Forms
{
    /// <summary>
    /// The form designer's small dialogs share this frame: their content above OK and Cancel.
    /// </summary>
    public class DesignerDialog : Form
    {
        protected DesignerDialog(string title, Control content, int height)
        {
            Text = DomainManager.Instance.Domain + " - " + title;
            ClientSize = new System.Drawing.Size(400, height);
            StartPosition = FormStartPosition.CenterParent;
            Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 36 };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 230, Top = 6 };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 314, Top = 6 };
            buttons.Controls.AddRange(new Control[] { ok, cancel });
            content.Dock = DockStyle.Fill;
            Controls.Add(content);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }
    }

    /// <summary>The message saved with a draft or a published form.</summary>
    public class MessageEntryForm : DesignerDialog
    {
        private readonly TextBox message;

        public MessageEntryForm() : this(new TextBox { Multiline = true }) { }

        private MessageEntryForm(TextBox message) : base("Change Message", message, 140) { this.message = message; }

        public string Message { get { return message.Text; } }
    }

    /// <summary>A tab's new name.</summary>
    public class RenameTabForm : DesignerDialog
    {
        private readonly TextBox name;

        public RenameTabForm(string tabName) : this(new TextBox { Text = tabName }) { }

        private RenameTabForm(TextBox name) : base("Rename Tab", name, 60) { this.name = name; }

        public string UpdatedTabName { get { return name.Text; } }
    }

    /// <summary>Confirms that an attribute leaves the form; the attribute is kept among the hidden ones.</summary>
    public class HideAttributeForm : DesignerDialog
    {
        public HideAttributeForm(IDataDrivenAttributeModel attribute)
            : base("Hide Attribute", new Label { Text = "Hide '" + EntityUtil.GetNameOrTitle(attribute) + "' from the form?" }, 60)
        {
            Model = attribute;
        }

        public IDataDrivenAttributeModel Model { get; private set; }
    }

    /// <summary>Hides or shows forms: the models' obsolete flags, ticked for the hidden, saved on OK.</summary>
    public class RemoveFormForm : DesignerDialog
    {
        private readonly CheckedListBox models;

        public RemoveFormForm() : this(new CheckedListBox { CheckOnClick = true }) { }

        private RemoveFormForm(CheckedListBox models) : base("Hide/Show Forms", models, 400)
        {
            this.models = models;
            foreach (KeyValuePair<string, bool> obsolete in DataDrivenModelMgmtSessionSingleton.Instance.Obsoletes.OrderBy(o => o.Key))
                models.Items.Add(obsolete.Key, obsolete.Value);
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                Dictionary<string, bool> obsoletes = new Dictionary<string, bool>();
                for (int i = 0; i < models.Items.Count; i++)
                    obsoletes[(string)models.Items[i]] = models.GetItemChecked(i);
                DataDrivenModelMgmtSessionSingleton.Instance.Obsoletes = obsoletes;
            }
            base.OnClosing(e);
        }
    }

    /// <summary>The folder profiles of each matter model, one line a model: model id, then its profiles, comma separated; saved on OK.</summary>
    public class ModelProfileEditorForm : DesignerDialog
    {
        private readonly TextBox profiles;

        public ModelProfileEditorForm() : this(new TextBox { Multiline = true, ScrollBars = ScrollBars.Both, WordWrap = false }) { }

        private ModelProfileEditorForm(TextBox profiles) : base("Folder Profile Editor", profiles, 400)
        {
            this.profiles = profiles;
            profiles.Lines = DataDrivenModelMgmtSessionSingleton.Instance.UserModelProfiles
                .Select(p => p.Key + "," + string.Join(",", p.Value)).ToArray();
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                DataDrivenModelMgmtSessionSingleton.Instance.UserModelProfiles = profiles.Lines
                    .Select(l => l.Split(',').Select(s => s.Trim()).ToList())
                    .Where(l => l[0].Length > 0)
                    .ToDictionary(l => l[0], l => l.Skip(1).ToList());
            }
            base.OnClosing(e);
        }
    }
}
