/*
 * Defines one choice inside a BranchActivityV2. Its Comparison and Value are read by the parent at
 * run time, which tests them against the branch attribute or the tag values. A choice whose
 * Comparison is "Otherwise" acts as the default. New choices start with an "Equal To" comparison.
 */
using System;

using System.Collections.Generic;

using System.Drawing.Design;

using System.ComponentModel;
using System.ComponentModel.Design;

using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;

using CMS.Ui.Workflow.Editors;

namespace CMS.Ui.Workflow.Activities
{
    /// <summary>
    /// Hidden from the toolbox, so choices are created only as children of a branch, by the toolbox
    /// item or the designer.
    /// </summary>
    [Designer(typeof(ASequenceActivityDesigner))]
    [ToolboxItem(false)]
    [ActivityValidatorAttribute(typeof(BranchChoiceValidatorV2))]
    public class BranchChoiceActivityV2 : ASequenceActivityV2
    {
        /// <summary>
        /// Comparison is registered without the Metadata option, unlike Value.
        /// </summary>
        public static DependencyProperty ComparisonProperty = DependencyProperty.Register("Comparison", typeof(BranchComparison), typeof(BranchChoiceActivityV2));

        /// <summary>
        /// Value is a metadata property, fixed in the workflow definition at design time.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(string), typeof(BranchChoiceActivityV2), new PropertyMetadata(DependencyPropertyOptions.Metadata));

        #region Public Methods

        [Browsable(false)]
        public override List<Type> Ancestry
        {
            get
            {
                List<Type> ancestry = base.Ancestry;
                ancestry.Add(typeof(BranchChoiceActivity));
                return ancestry;
            }
        }

        #endregion

        #region Constructor

        public BranchChoiceActivityV2()
        {
            this.InitializeComponent();
        }

        public BranchChoiceActivityV2(string name)
            : base(name)
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Both constructors call this, so every choice starts with the same Title and an "Equal
        /// To" comparison.
        /// </summary>
        public void InitializeComponent()
        {
            this.Title = this.toolboxName = "Branch (Conditional)";
            this.Comparison = new BranchComparison("Equal To");
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Content serialization writes the BranchComparison object's own properties into the
        /// workflow definition, not a reference to it.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof(BranchComparisonTypeEditor), typeof(UITypeEditor))]
        [Category("Information")]
        [Browsable(true)]
        [Description("This is the comparison that will be applied to the branch attribute to determine whether or not to execute this branch. Use the 'Otherwise' comparison operator if you would like to provide default branching for situations where no branch evaluation is executed.")]
        public BranchComparison Comparison
        {
            get
            {
                // Nullable for a choice whose Comparison was cleared. The validator reports that
                // case.
                return (BranchComparison)base.GetValue(ComparisonProperty);
            }
            set
            {
                base.SetValue(ComparisonProperty, value);
            }
        }

        [RefreshProperties(RefreshProperties.Repaint)]
        [Description("This is the value that will be applied to the branch attribute over the associated comparison operator to determine whether or not to execute this branch.")]
        [DefaultValue("")]
        [Editor(typeof(TextTypeEditor), typeof(UITypeEditor))]
        [Category("Information")]
        public string Value
        {
            get
            {
                // A stored null is read as an empty string, matching the declared default of "",
                // so callers of the getter always get a string.
                string val = (string)base.GetValue(ValueProperty);
                if (val == null)
                    val = string.Empty;
                return val;
            }

            set
            {
                base.SetValue(ValueProperty, value);
            }
        }
        #endregion
    }
}
