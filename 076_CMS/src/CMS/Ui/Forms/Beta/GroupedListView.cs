/*
 * Subclasses ContainerListView without adding behaviour. Its click override only forwards to the
 * base class.
 */
using System;
using System.Windows.Forms;

namespace CMS.Ui.Forms.Beta {
    public class GroupedListView : DotNetLib.Windows.Forms.ContainerListView {
        public GroupedListView() {
        }

        protected override void OnClick(EventArgs e) {
            base.OnClick(e);
        }
    }
}
