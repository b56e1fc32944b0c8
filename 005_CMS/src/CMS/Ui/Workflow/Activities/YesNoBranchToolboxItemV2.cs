/*
 * Supplies the designer toolbox entry for the yes/no branch. When dropped, it creates a
 * YesNoBranchActivityV2 with two YesNoBranchChoiceActivityV2 children: one titled YES_BRANCH with
 * Choice true, and one titled NO_BRANCH with Choice false. HasYesNoConfirmed matches answers
 * against these Choice values, so each answer starts with its own branch.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;

namespace CMS.Ui.Workflow.Activities
{
    [Serializable]
    internal sealed class YesNoBranchToolboxItemV2 : ActivityToolboxItem
    {
        public YesNoBranchToolboxItemV2(Type type)
            : base(type)
        {
        }

        /// <summary>
        /// Restores serialized state through Deserialize instead of the base serialization
        /// constructor.
        /// </summary>
        private YesNoBranchToolboxItemV2(SerializationInfo info, StreamingContext context)
        {
            Deserialize(info, context);
        }

        protected override IComponent[] CreateComponentsCore(IDesignerHost designerHost)
        {
            CompositeActivity branch = new YesNoBranchActivityV2();

            YesNoBranchChoiceActivityV2 yesbranch = new YesNoBranchChoiceActivityV2();
            yesbranch.Title = YesNoBranchChoiceActivityV2.YES_BRANCH;
            yesbranch.Choice = true;
            YesNoBranchChoiceActivityV2 nobranch = new YesNoBranchChoiceActivityV2();
            nobranch.Title = YesNoBranchChoiceActivityV2.NO_BRANCH;
            nobranch.Choice = false;
            branch.Activities.Add(yesbranch);
            branch.Activities.Add(nobranch);

            return new IComponent[] { branch };
        }
    }
}
