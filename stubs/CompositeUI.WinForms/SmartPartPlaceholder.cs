// Stand-in for the Composite UI Application Block (CAB), Windows Forms part: a place in a form that shows one SmartPart.
using System.Windows.Forms;

namespace Microsoft.Practices.CompositeUI.WinForms
{
    /// <summary>Shows the SmartPart control it is given, filling the placeholder.</summary>
    public class SmartPartPlaceholder : Control
    {
        private Control smartPart;

        public string SmartPartName { get; set; }

        public object SmartPart
        {
            get { return smartPart; }
            set
            {
                if (smartPart != null)
                {
                    Controls.Remove(smartPart);
                }
                smartPart = (Control)value;
                if (smartPart != null)
                {
                    smartPart.Dock = DockStyle.Fill;
                    Controls.Add(smartPart);
                }
            }
        }
    }
}
