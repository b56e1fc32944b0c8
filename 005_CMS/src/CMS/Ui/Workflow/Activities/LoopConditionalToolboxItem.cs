using System;
using System.ComponentModel.Design;
using System.Workflow.ComponentModel.Design;
using System.ComponentModel;

namespace CMS.Ui.Workflow.Activities
{
    // Serializable because we put instances of this class on the clipboard
    [Serializable]
    internal sealed class LoopConditionalToolboxItem : ActivityToolboxItem
    {
        #region Constructors

        // Method exists for serialization purposes
        public LoopConditionalToolboxItem(Type type)
            : base(type)
        {
        }


        /// <summary>
        /// Deserialization constructor used when the toolbox item is read back from the clipboard.
        /// </summary>
        private LoopConditionalToolboxItem(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        : base(info, context)
        {
        }

        #endregion

        #region Protected Methods

        // Called when toolboxitem is dragged onto a WorkflowDesigner
        protected override IComponent[] CreateComponentsCore(IDesignerHost designerHost)
        {
            // The new loop gets an empty SequenceActivity as its single child, which RunLoop
            // clones on each pass.
            LoopConditionalActivity activity = new LoopConditionalActivity();
            activity.Activities.Add(new SequenceActivity());
            return new IComponent[] { activity };
        }

        #endregion
    }
}
