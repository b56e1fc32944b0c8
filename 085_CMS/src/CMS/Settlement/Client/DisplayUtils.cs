/*
 * Wraps a control in a new modal CMSForm that is centred on its parent, and returns the dialog
 * result. The one-argument overload uses default specs with a sizable border and no title. The
 * form takes its size limits and client size from the control.
 */
using System.Windows.Forms;
using CMS.Ui.Forms;

namespace CMS.Settlement.Client
{
    public static class DisplayUtils
    {
        public static DialogResult ShowDialog(Control control)
        {
            return ShowDialog(control, BuildDefaultSpecs());
        }

        private static FormSpecs BuildDefaultSpecs()
        {
            var specs = new FormSpecs();
            specs.FormBorderStyle = FormBorderStyle.Sizable;
            return specs;
        }

        public static DialogResult ShowDialog(Control control, FormSpecs specs)
        {
            var form = new CMSForm() { Text = specs.Title, MinimizeBox = false, MaximizeBox = false, FormBorderStyle = specs.FormBorderStyle };
            form.MinimumSize = control.MinimumSize;
            form.MaximumSize = control.MaximumSize;
            // The client size is taken from the control before it is docked to fill the form. This
            // way the control's designed size becomes the form's inner area, and the control then
            // stretches with the form.
            form.ClientSize = control.Size;
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            form.StartPosition = FormStartPosition.CenterParent;
            return form.ShowDialog();
        }
    }

    public class FormSpecs
    {
        public string Title { get; set; }

        public FormBorderStyle FormBorderStyle { get; set; }
    }
}
