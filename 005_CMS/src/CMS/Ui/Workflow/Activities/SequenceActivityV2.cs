/*
 * Defines the "Branch" sequence activity, which both constructors title and label in the toolbox
 * the same way. It reports SequenceActivity as one of its ancestor types, on top of the list the
 * base supplies.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel;

namespace CMS.Ui.Workflow.Activities
{
    [Designer(typeof(ASequenceActivityDesigner))]
    public class SequenceActivityV2 : ASequenceActivityV2
    {
        /// <summary>
        /// Gets the ancestry (parent classes) of this activity.
        /// </summary>
        /// <value>
        /// The ancestry.
        /// </value>
        [Browsable(false)]
        public override List<Type> Ancestry
        {
            get
            {
                // Appends to whatever list the base returns, so SequenceActivity comes after the
                // types the base already lists.
                List<Type> results = base.Ancestry;
                results.Add(typeof(SequenceActivity));
                return results;
            }
        }

        public SequenceActivityV2()
        {
            this.InitializeComponent();
        }

        // =====================================================================================

        public SequenceActivityV2(string name)
            : base(name)
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.Title = this.toolboxName = "Branch";
        }
    }
}
