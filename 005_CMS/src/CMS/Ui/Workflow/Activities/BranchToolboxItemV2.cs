/*
 * A toolbox item that creates a BranchActivityV2 already holding two empty choices, and supports
 * being restored by serialization.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.Serialization;

using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel.Compiler;

namespace CMS.Ui.Workflow.Activities
{
    [Serializable]
    internal sealed class BranchToolboxItemV2 : ActivityToolboxItem
    {
        public BranchToolboxItemV2(Type type)
            : base(type)
        {
        }

        /// <summary>
        /// The private serialization constructor restores the item's state through Deserialize.
        /// </summary>
        private BranchToolboxItemV2(SerializationInfo info, StreamingContext context)
        {
            Deserialize(info, context);
        }

        protected override IComponent[] CreateComponentsCore(IDesignerHost designerHost)
        {
            // Two choices are added up front; the designer refuses to remove or move out a
            // branch's last remaining choice.
            CompositeActivity activity = new BranchActivityV2();

            activity.Activities.Add(new BranchChoiceActivityV2());
            activity.Activities.Add(new BranchChoiceActivityV2());

            // The single component returned is the whole branch; its choices travel with it as
            // children.
            return new IComponent[] { activity };
        }
    }
}
