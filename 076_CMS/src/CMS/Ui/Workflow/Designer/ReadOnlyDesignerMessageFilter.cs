/*
 * Keeps a workflow designer view read-only while still reporting what the user selects. Mouse
 * messages pass through, so clicking still selects, and after each mouse-up or arrow-key release
 * UpdateSelection raises ActivitySelected with the activities now selected. Drag-and-drop,
 * context-menu and key-up messages are swallowed by returning true. Key-down is swallowed only for
 * Delete, which blocks deletion by keyboard while leaving other keys alone.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Collections.Generic;

using System.ComponentModel;
using System.ComponentModel.Design;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel;



namespace CMS.Ui.Workflow.Designer
{
    public class ReadOnlyDesignerMessageFilter : WorkflowDesignerMessageFilter
    {
        /// <summary>
        /// Subscribers receive a new list copied from the selection service at the moment the event
        /// is raised.
        /// </summary>
        public delegate void ActivitySelectionEvent(List<Activity> activities);
        [field: NonSerialized]
        public event ActivitySelectionEvent ActivitySelected;

        /// <summary>
        /// Used only to look up ISelectionService each time the selection is reported.
        /// </summary>
        private IServiceProvider serviceProvider;

        public ReadOnlyDesignerMessageFilter(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }

        protected override bool OnMouseDown(MouseEventArgs eventArgs)
        {
            return false;
        }

        protected override bool OnMouseMove(MouseEventArgs eventArgs)
        {
            return false;
        }

        /// <summary>
        /// Reports the selection once a click is released; returning false still lets later filters
        /// process the release.
        /// </summary>
        protected override bool OnMouseUp(MouseEventArgs eventArgs)
        {
            UpdateSelection();
            return false;
        }

        protected override bool OnMouseDoubleClick(MouseEventArgs eventArgs)
        {
            return false;
        }

        protected override bool OnMouseEnter(MouseEventArgs eventArgs)
        {
            return false;
        }

        protected override bool OnMouseHover(MouseEventArgs eventArgs)
        {
            return false;
        }

        protected override bool OnMouseLeave()
        {
            return false;
        }

        protected override bool OnMouseWheel(MouseEventArgs eventArgs)
        {
            return false;
        }

        protected override bool OnMouseCaptureChanged()
        {
            return false;
        }

        protected override bool OnDragEnter(DragEventArgs eventArgs)
        {
            return true;
        }

        protected override bool OnDragOver(DragEventArgs eventArgs)
        {
            return true;
        }

        protected override bool OnDragLeave()
        {
            return true;
        }

        protected override bool OnDragDrop(DragEventArgs eventArgs)
        {
            return true;
        }

        protected override bool OnGiveFeedback(GiveFeedbackEventArgs gfbevent)
        {
            return true;
        }

        protected override bool OnQueryContinueDrag(QueryContinueDragEventArgs qcdevent)
        {
            return true;
        }

        /// <summary>
        /// Only arrow-key releases refresh the selection, but every key-up, arrow or not, is
        /// swallowed by returning true.
        /// </summary>
        protected override bool OnKeyUp(KeyEventArgs eventArgs)
        {
            switch (eventArgs.KeyCode)
            {
                case Keys.Right:
                case Keys.Left:
                case Keys.Up:
                case Keys.Down:
                    UpdateSelection();
                    break;
            }
            return true;
        }
        
        protected override bool OnShowContextMenu(Point menuPoint)
        {
            return true;
        }

        /// <summary>
        /// True only for Delete, which stops that key from reaching further filters; Backspace and
        /// all other keys pass on.
        /// </summary>
        protected override bool OnKeyDown(KeyEventArgs eventArgs)
        {
            return (eventArgs.KeyCode == Keys.Delete);
        }

        /// <summary>
        /// Does nothing when there are no subscribers or no ISelectionService; an empty selection
        /// still raises the event with an empty list.
        /// </summary>
        void UpdateSelection()
        {
            if (ActivitySelected == null)
                return;

            ISelectionService selectionService = serviceProvider.GetService(typeof(ISelectionService)) as ISelectionService;
            if (selectionService == null)
                return;

            ICollection selectedObjects = selectionService.GetSelectedComponents();
            List<Activity> selectedActivities = new List<Activity>();
            // The foreach casts every selected component to Activity, so the selection must hold
            // only activities.
            foreach (Activity activity in selectedObjects)
                selectedActivities.Add(activity);

            ActivitySelected(selectedActivities);
        }
    }
}
