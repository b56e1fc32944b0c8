using System;
using System.ComponentModel.Design;
using System.Workflow.ComponentModel.Design;
using System.ComponentModel;

namespace CMS.Ui.Workflow.Activities
{
    // Serializable because we put instances of this class on the clipboard
    [Serializable]
    internal sealed class LoopToolboxItem : ActivityToolboxItem
    {
        #region Constructors

        // Method exists for serialization purposes
        public LoopToolboxItem(Type type)
            : base(type)
        {
        }


        /// <summary>
        /// Deserialization constructor used when the toolbox item is read back from the clipboard.
        /// </summary>
        private LoopToolboxItem(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        : base(info, context)
        {
        }

        #endregion

        #region Protected Methods

        // Called when toolboxitem is dragged onto a WorkflowDesigner
        protected override IComponent[] CreateComponentsCore(IDesignerHost designerHost)
        {
            // A new loop is created with an empty SequenceActivity already inside it, which meets
            // the one-child rule of the designer.
            LoopActivity activity = new LoopActivity();
            activity.Activities.Add(new SequenceActivity());
            return new IComponent[] { activity };
        }

        #endregion
    }
}
