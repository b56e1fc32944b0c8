/*
 * Supplies the designer toolbox entry for ParallelActivity. Dropping it on a workflow creates a
 * parallel activity that already holds two empty SequenceActivity branches.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.Serialization;
using System.Workflow.Activities;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;

namespace CMS.Ui.Workflow.Activities
{
    /// <summary>
    /// Toolbox item that creates a <see cref="ParallelActivity"/> with two empty branches
    /// </summary>
    [Serializable]
    internal class ParallelToolboxItem : ActivityToolboxItem
    {
        #region Constructors

        public ParallelToolboxItem(Type type) : base(type)
        {
        }

        /// <summary>
        /// The private deserialization constructor restores the item's state through the base
        /// Deserialize call.
        /// </summary>
        private ParallelToolboxItem(SerializationInfo info, StreamingContext context)
        {
            this.Deserialize(info, context);
        }

        #endregion

        #region CreateComponentsCore

        protected override IComponent[] CreateComponentsCore(IDesignerHost host)
        {
            CompositeActivity parallel = new ParallelActivity();
            // Two branches are added because ParallelValidator reports an error for fewer than two
            // branches once the activity has a parent.
            parallel.Activities.Add(new SequenceActivity());
            parallel.Activities.Add(new SequenceActivity());
            return new IComponent[] { parallel };
        }

        #endregion
    }
}
