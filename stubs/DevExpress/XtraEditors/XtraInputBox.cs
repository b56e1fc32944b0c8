// Stand-in for DevExpress (DevExpress.XtraEditors): the input box, a modal dialog with a prompt, an editor and
// buttons; Show answers the editor's value when the dialog is closed with OK, and null otherwise.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class XtraInputBoxArgs
    {
        public string Caption { get; set; }
        public string Prompt { get; set; }
        public BaseEdit Editor { get; set; }
        public object DefaultResponse { get; set; }
        public DialogResult[] Buttons { get; set; } = { DialogResult.OK, DialogResult.Cancel };

        /// <summary>Raised with the dialog's buttons before it is shown.</summary>
        public event EventHandler<XtraMessageShowingArgs> Showing;

        internal void OnShowing(XtraMessageShowingArgs e)
        {
            Showing?.Invoke(this, e);
        }
    }

    public class XtraMessageShowingArgs : EventArgs
    {
        public XtraMessageShowingArgs(Form form, IDictionary<DialogResult, SimpleButton> buttons)
        {
            Form = form;
            Buttons = buttons;
        }

        public Form Form { get; private set; }
        public IDictionary<DialogResult, SimpleButton> Buttons { get; private set; }
    }

    public static class XtraInputBox
    {
        public static object Show(XtraInputBoxArgs args)
        {
            BaseEdit editor = args.Editor ?? new TextEdit();
            editor.EditValue = args.DefaultResponse;
            editor.Dock = DockStyle.Top;
            using (var form = new XtraForm { Text = args.Caption, StartPosition = FormStartPosition.CenterScreen, ClientSize = new System.Drawing.Size(360, 100) })
            {
                var buttons = new Dictionary<DialogResult, SimpleButton>();
                var panel = new PanelControl { Dock = DockStyle.Bottom, Height = 30 };
                foreach (DialogResult result in args.Buttons)
                {
                    // The button captions are the DialogResult names, such as "OK" and "Cancel".
                    // DevExpress uses its localized button captions instead.
                    var button = new SimpleButton { Text = result.ToString(), DialogResult = result, Dock = DockStyle.Right };
                    buttons[result] = button;
                    panel.Controls.Add(button);
                }
                form.Controls.AddRange(new Control[] { editor, new LabelControl { Text = args.Prompt, Dock = DockStyle.Top }, panel });
                args.OnShowing(new XtraMessageShowingArgs(form, buttons));
                return form.ShowDialog() == DialogResult.OK ? editor.EditValue : null;
            }
        }
    }
}
