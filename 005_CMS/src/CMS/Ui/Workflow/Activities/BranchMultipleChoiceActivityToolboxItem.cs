using System;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace CMS.Ui.Workflow.Activities
{
    [Serializable]
    class BranchMultipleChoiceActivityToolboxItem : ActivityToolboxItem
    {

        public BranchMultipleChoiceActivityToolboxItem(Type type) : base(type) { }


        /// <summary>
        /// Needed by the designer to restore the toolbox item from its serialized form.
        /// </summary>
        private BranchMultipleChoiceActivityToolboxItem(SerializationInfo info, StreamingContext context)
        {
            Deserialize(info, context);
        }

        /// <summary>
        /// The step is dropped with two empty branches so the user has choices to fill at once.
        /// </summary>
        protected override IComponent[] CreateComponentsCore(IDesignerHost host)
        {
            // We need to give a default implementation since the CMS framework
            // is not supporting dragging of branch mutiple choices. Only one choice
            // default implementation can be dragged into the designer.
            CompositeActivity activity = new BranchMultipleChoiceActivity();
            activity.Activities.Add(new SequenceActivity());
            activity.Activities.Add(new SequenceActivity());

            return new IComponent[] { activity };
           
        }
    }
}
