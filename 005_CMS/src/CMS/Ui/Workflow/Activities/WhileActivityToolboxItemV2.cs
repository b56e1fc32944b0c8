/*
 * Supplies the designer toolbox entry for the While loop. When dropped onto a workflow, it creates
 * a WhileActivityV2 that already holds one SequenceActivityV2 child. WhileActivityV2 clones that
 * first child on each pass of the loop. The private constructor restores the item from serialized
 * state.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;

namespace CMS.Ui.Workflow.Activities
{
    [Serializable]
    internal sealed class WhileActivityToolboxItemV2 : ActivityToolboxItem
    {
        public WhileActivityToolboxItemV2(Type type) : base(type)
        { }

        private WhileActivityToolboxItemV2(SerializationInfo info, StreamingContext context) : base(info, context)
        { }

        protected override IComponent[] CreateComponentsCore(IDesignerHost designerHost)
        {
            WhileActivityV2 whileActivity = new WhileActivityV2();
            whileActivity.Activities.Add(new SequenceActivityV2());

            return new IComponent[] { whileActivity };
        }
    }
}
