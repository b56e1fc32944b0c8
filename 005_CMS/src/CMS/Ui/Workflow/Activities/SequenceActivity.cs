/*
 * Workflow branch activity built on ASequenceActivity and shown through ASequenceActivityDesigner.
 * Both constructors set its title and toolbox name to "Branch", including the one that takes a
 * name.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using CMS.Business.Workflow.Activities;
using CMS.Ui.Workflow.Editors;

namespace CMS.Ui.Workflow.Activities
{
    [Designer(typeof(ASequenceActivityDesigner))]
    public class SequenceActivity : ASequenceActivity
    {
        #region C'Tors

        public SequenceActivity()
        {
            InitializeComponent();
        }
        public SequenceActivity(string name)
            : base(name)
        {
            InitializeComponent();
        }

        #endregion C'Tors

        #region Initialization

        private void InitializeComponent()
        {
            this.Title = base.toolboxName = "Branch";
        }
        #endregion Initialization
    }

}
