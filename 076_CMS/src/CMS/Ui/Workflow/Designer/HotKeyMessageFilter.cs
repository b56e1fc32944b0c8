/*
 * Handles keyboard shortcuts for an editable workflow designer and passes every mouse, drag and
 * context-menu message on unchanged. Delete or Backspace removes each selected activity from its
 * parent's activity list and from the loader's designer, then redraws the parent view. Ctrl+S asks
 * the loader to flush. Every override returns false, so the designer's later filters still receive
 * each message, including the keys handled here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel.Design;
using System.Workflow.ComponentModel.Design;

using System.Workflow.Activities;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Serialization;
using System.Design;
using System.ComponentModel.Design.Serialization;

namespace CMS.Ui.Workflow.Designer
{
    public class HotKeyMessageFilter : WorkflowDesignerMessageFilter
    {
        /// <summary>
        /// Used on each delete keystroke to look up the ISelectionService that supplies the
        /// selected components.
        /// </summary>
        IServiceProvider serviceProvider;
        WorkflowView workflowView;
        /// <summary>
        /// Receives the activity removals and the Ctrl+S flush; when it is a WorkflowLoader, Flush
        /// writes the workflow back to the file held in its Xoml property.
        /// </summary>
        WorkflowDesignerLoader loader;

        public HotKeyMessageFilter(IServiceProvider provider, WorkflowView workflowView, WorkflowDesignerLoader loader)
        {
            serviceProvider = provider;
            this.workflowView = workflowView;
            this.loader = loader;
        }

        protected override bool OnMouseDown(MouseEventArgs eventArgs)
        {
            return false;
        }

        protected override bool OnMouseMove(MouseEventArgs eventArgs)
        {
            return false;
        }

        protected override bool OnMouseUp(MouseEventArgs eventArgs)
        {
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
            return false;
        }

        protected override bool OnDragOver(DragEventArgs eventArgs)
        {
            return false;
        }

        protected override bool OnDragLeave()
        {
            return false;
        }

        protected override bool OnDragDrop(DragEventArgs eventArgs)
        {
            return false;
        }

        protected override bool OnGiveFeedback(GiveFeedbackEventArgs gfbevent)
        {
            return false;
        }

        protected override bool OnQueryContinueDrag(QueryContinueDragEventArgs qcdevent)
        {
            return false;
        }

        /// <summary>
        /// Returning false after acting lets the remaining filters process the same key as well.
        /// </summary>
        protected override bool OnKeyDown(KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.Delete) || (e.KeyCode == Keys.Back))
            {
                ISelectionService selectionService = serviceProvider.GetService(typeof(ISelectionService)) as ISelectionService;
                if (selectionService == null)
                    return false;

                ICollection selectedObjects = selectionService.GetSelectedComponents();

                // The foreach casts every selected component to Activity, so the selection is
                // expected to hold only activities.
                foreach (Activity activity in selectedObjects)
                {
                    CompositeActivity parentActivity = activity.Parent;
                    // An activity without a parent is the root, so it is skipped and the workflow
                    // itself is never deleted this way.
                    if (parentActivity == null)
                        continue;
                    // The activity is detached from the workflow tree first, and then the loader
                    // removes it from the designer.
                    parentActivity.Activities.Remove(activity);
                    loader.RemoveActivityFromDesigner(activity);
                }
                // Redraws once, after the whole selection has been processed, rather than once per
                // activity.
                ParentView.Update();
            }
            else if ((e.KeyCode == Keys.S) && (e.Control == true))
            {
                loader.Flush();
            }
            return false;
        }

        protected override bool OnShowContextMenu(Point menuPoint)
        {
            return false;
        }
    }
}
