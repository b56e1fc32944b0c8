/*
 * Defines one conditional branch of a sequence-based branching activity and the design-time check
 * for it. Each branch carries a Comparison object and a Value string, both stored as workflow
 * dependency properties. InitializeComponent gives every new instance a title and an "Equal To"
 * comparison. BranchChoiceValidator is attached through the ActivityValidator attribute and runs
 * after the base composite checks. It reports a missing comparison, and a missing value unless the
 * comparison is "Otherwise".
 */
using System;
using System.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel;
using System.Workflow.Runtime;
using System.Workflow.ComponentModel.Serialization;
using CMS.Ui.Workflow.Editors;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Workflow;
using CMS.Business.Util;

namespace CMS.Ui.Workflow.Activities
{
    [ToolboxItem(false)]
    [Designer(typeof(ASequenceActivityDesigner))]
    [ActivityValidatorAttribute(typeof(CMS.Ui.Workflow.Activities.BranchChoiceValidator))]
    internal class BranchChoiceActivity : ASequenceActivity
    {
        #region Fields

        /// <summary>
        /// Registered without the Metadata option, so the comparison is an instance property that
        /// can vary per workflow instance rather than being fixed in the definition.
        /// </summary>
        public static DependencyProperty ComparisonProperty = DependencyProperty.Register("Comparison", typeof(BranchComparison), typeof(BranchChoiceActivity));
        /// <summary>
        /// The Metadata option makes Value part of the workflow definition: it is set in the
        /// designer and cannot be changed once the workflow is running.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(string), typeof(BranchChoiceActivity), new PropertyMetadata(DependencyPropertyOptions.Metadata));
        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public BranchChoiceActivity()
        {
            this.InitializeComponent();
        }
        /// <summary>
        /// Constructor
        /// </summary>
        public BranchChoiceActivity(string name)
            : base(name)
        {
            this.InitializeComponent();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Called by both constructors, so named and unnamed instances start alike. The default
        /// "Equal To" comparison means a freshly created branch already passes the comparison check
        /// and only needs a Value. Title and toolboxName receive the same string.
        /// </summary>
        public void InitializeComponent()
        {
            this.Title = this.toolboxName = "Branch (Conditional)";
            this.Comparison = new BranchComparison("Equal To");
        }

        #endregion

        #region Properties

        /// <summary>
        /// Content visibility makes the designer serializer write the BranchComparison's own
        /// properties instead of a reference to the object.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof(BranchComparisonTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("Information")]
        [Browsable(true)]
        [Description("This is the comparison that will be applied to the branch attribute to determine whether or not to execute this branch. Use the 'Otherwise' comparison operator if you would like to provide default branching for situations where no branch evaluation is executed.")]
        public BranchComparison Comparison
        {
            get
            {
                return (BranchComparison)GetValue(ComparisonProperty);
            }
            set
            {
                SetValue(ComparisonProperty, value);
            }
        }
		
        [RefreshProperties(RefreshProperties.Repaint)]
        [Description("This is the value that will be applied to the branch attribute over the associated comparison operator to determine whether or not to execute this branch.")]	
		[DefaultValue("")]
        [Editor(typeof(TextTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("Information")]
        public string Value
        {
            get
            {
                return (string)GetValue(ValueProperty);
            }
            set
            {
                SetValue(ValueProperty, value);
            }
        }

        #endregion
    }
	
	#region BranchChoiceValidator
    /// <summary>
    /// Provides system validation for the BranchChoiceActivity.
    /// </summary>
    internal sealed class BranchChoiceValidator : CompositeActivityValidator
    {
        #region Methods
        /// <summary>
        /// Validates that the entry in the BranchChoiceActivity activity is legitimate.
        /// </summary>
        /// <returns>A collection of validation errors.</returns>
        /// <param name="manager">Validation manager.</param>
        /// <param name="obj">The object to validate.</param>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            ValidationErrorCollection validationErrors = base.Validate(manager, obj);
            // Any object other than a BranchChoiceActivity gets only the base composite errors.
            BranchChoiceActivity activity = obj as BranchChoiceActivity;
            if (activity == null)
            {
                return validationErrors;
            }

            // Branch rules apply only once the activity sits inside a parent; a parentless
            // instance is reported with base errors alone.
            if (activity.Parent != null)
            {
                // Stays empty when the comparison is missing, so the Value check below then also
                // fails: a null Comparison with an empty Value yields two errors.
                string comparison = string.Empty;

                if (activity.Comparison == null ||
                    string.IsNullOrEmpty(activity.Comparison.Comparison))
                {
                    validationErrors.Add(new ValidationError(string.Format("{0} - A Branch Choice must define a Comparison over which to be evaluated.", activity.Title), 0));
                }
                else
                {
                    comparison = activity.Comparison.Comparison;
                }

                // 'Otherwise' is the one comparison allowed an empty Value. For example,
                // Comparison "Equal To" with Value "" adds an error, while "Otherwise" with Value
                // "" adds none. The test is an exact, case-sensitive string match.
                if (string.IsNullOrEmpty(activity.Value) &&
                    comparison != "Otherwise")
                {
                    validationErrors.Add(new ValidationError(string.Format("{0} - A Branch Choice must contain a Value in order to be evaluated or be designated as the 'Otherwise' branch.", activity.Title), 0));
                }
            }

            return validationErrors;
        }
        #endregion
    }
    #endregion

}
