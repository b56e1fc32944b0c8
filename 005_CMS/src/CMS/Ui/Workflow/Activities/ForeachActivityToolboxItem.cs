/*
 * Toolbox entry that, when dropped onto a design surface, creates the loop activity already
 * holding one empty SequenceActivity. That child is the one the runtime copies for each matched
 * object, and the designer does not allow adding or removing children afterwards.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.Runtime.Hosting;
using System.Runtime.Serialization;

namespace CMS.Ui.Workflow.Activities
{
    [Serializable]
    internal sealed class ForeachActivityToolboxItem : ActivityToolboxItem
    {
        public ForeachActivityToolboxItem(Type type)
            : base(type)
        {
        }

        /// <summary>
        /// The serialization constructor is needed for the Serializable toolbox item, so it can be
        /// restored from stored data.
        /// </summary>
        private ForeachActivityToolboxItem(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        // Create an instance of ForeachActivity with one empty SequenceActivity
        protected override IComponent[] CreateComponentsCore(IDesignerHost designerHost)
        {
            // The constructor has already set the title and the default "Equal To" comparison.
            ForeachActivity foreachActivity = new ForeachActivity();
            foreachActivity.Activities.Add(new SequenceActivity());
            return new IComponent[] { foreachActivity };
        }

    }
}
