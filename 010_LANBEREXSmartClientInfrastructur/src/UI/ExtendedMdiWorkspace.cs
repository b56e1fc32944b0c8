/*
 * Makes the parent form an MDI container and shows each SmartPart's window as one of its MDI
 * children. When the parent reports a new active child, the window map inherited from
 * ExtendedWindowWorkspace is searched for the SmartPart that owns that form. That SmartPart is
 * then made active and announced through the activated event.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.WinForms;

namespace LANBEREX.SmartClient.Infrastructure.Library.UI
{
    /// <summary>
    /// A window workspace whose windows are MDI children of the parent form: the child that becomes the active
    /// one activates its SmartPart.
    /// </summary>
    public class ExtendedMdiWorkspace : ExtendedWindowWorkspace
    {
        private readonly Form parentMdiForm;

        public ExtendedMdiWorkspace(Form parentForm)
            : base(parentForm)
        {
            parentMdiForm = parentForm;
            parentMdiForm.IsMdiContainer = true;
            parentMdiForm.MdiChildActivate += ParentMdiChildActivate;
        }

        public Form ParentMdiForm
        {
            get { return parentMdiForm; }
        }

        protected override void OnShow(Control smartPart, WindowSmartPartInfo smartPartInfo)
        {
            Form form = GetOrCreateForm(smartPart);
            // MdiParent is set before the info is applied and the form is shown, so the window
            // opens inside the parent.
            form.MdiParent = parentMdiForm;
            OnApplySmartPartInfo(smartPart, smartPartInfo);
            form.Show();
            form.BringToFront();
        }

        private void ParentMdiChildActivate(object sender, EventArgs e)
        {
            Form child = parentMdiForm.ActiveMdiChild;
            Control smartPart = Windows.Where(w => w.Value == child).Select(w => w.Key).FirstOrDefault();
            // ActiveMdiChild is null once the last child closes, and a form not in the map also
            // gives null; in either case nothing is activated.
            if (smartPart != null && SmartParts.Contains(smartPart))
            {
                SetActiveSmartPart(smartPart);
                RaiseSmartPartActivated(smartPart);
            }
        }
    }
}
