/*
 * A tree list view that reports through RightClickOK whether a right-button press is still valid.
 * A right mouse-down marks it valid, and expanding or collapsing a node marks it invalid. A right
 * mouse-up with at least one selected item also marks it invalid.
 */
using System.Windows.Forms;

namespace CMS.Ui.Forms
{
    public class CMSTreeListView : TreeListView
    {
        internal enum RightClickSTA
        {
            Invalid = 0,
            Valid = 1
        }

        /// <summary>
        /// Starts as Valid, so RightClickOK is true before any mouse input.
        /// </summary>
        private RightClickSTA rightClickSTA = RightClickSTA.Valid;

        public bool RightClickOK => rightClickSTA == RightClickSTA.Valid;


        #region
        protected override void OnAfterExpand(TreeListViewEventArgs e)
        {
            base.OnAfterExpand(e);

            if (rightClickSTA == RightClickSTA.Valid)
            {
                rightClickSTA = RightClickSTA.Invalid;
            }
        }

        protected override void OnAfterCollapse(TreeListViewEventArgs e)
        {
            base.OnAfterCollapse(e);

            if (rightClickSTA == RightClickSTA.Valid)
            {
                rightClickSTA = RightClickSTA.Invalid;
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            if (e.Button == MouseButtons.Right)
            {
                rightClickSTA = RightClickSTA.Valid;
            }
        }

        /// <summary>
        /// After a valid right-button release with a selection, the flag is reset. With no
        /// selection it stays valid.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            if (e.Button != MouseButtons.Right)
                return;

            if (rightClickSTA == RightClickSTA.Invalid)
            {
                return;
            }

            if (SelectedItems.Count == 0)
            {
                return;
            }
            rightClickSTA = RightClickSTA.Invalid;
        }


        #endregion

    }
}
