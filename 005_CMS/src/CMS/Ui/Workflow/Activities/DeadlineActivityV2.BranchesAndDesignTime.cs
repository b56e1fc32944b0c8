/*
 * Builds the two fixed branches of a deadline activity and its design-time support. The toolbox
 * item creates a DeadlineActivityV2 already holding a Deadline sequence first and an Escalation
 * sequence second. The designer keeps that pair fixed by refusing inserts and removals while still
 * allowing moves. The validator then checks the pair's shape, the interval, and the allowed
 * combinations of Broadcast and user settings. It depends on the Escalation branch staying at
 * index 1.
 */
using System;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.ComponentModel.Design;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using CMS.Config;
using CMS.Business.Workflow.Activities;
using CMS.Business.Util;
using CMS.Ui.Workflow.Editors;
using CMS.Business.Workflow;
using CMS.Ui.Util;
using System.Workflow.Activities.Rules;
using System.Runtime.Serialization;
using System.Workflow.ComponentModel.Serialization;
using CMS.Business.User;
using CMS.Business.Workflow.Requests;
using CMS.Business.DataDriven;


namespace CMS.Ui.Workflow.Activities
{
    /// <summary>
    /// Escalation branch, hidden from the toolbox so it only appears as the second child built by
    /// DeadlineToolboxItemV2.
    /// </summary>
    [ToolboxItem(false)]
    [Designer(typeof(ASequenceActivityDesigner))]
    public class DeadlineEscalationActivityV2
    : ASequenceActivityV2
    {

        [Browsable(false)]
        public override List<Type> Ancestry
        {
            get
            {
                // Appends DeadlineEscalationActivity to whatever list the base returns, so
                // ancestry checks also match that type.
                List<Type> classes = base.Ancestry;
                classes.Add(typeof(DeadlineEscalationActivity));
                return classes;
            }
        }

        public DeadlineEscalationActivityV2()
        {
            // Sets the default Title and toolbox name, both to "Escalation".
            InitializeComponent();
        }
        private void InitializeComponent()
        {
            this.Title = this.toolboxName = "Escalation";
        }
    }

    /// <summary>
    /// Deadline branch, hidden from the toolbox and created only as the first child of a new
    /// deadline activity.
    /// </summary>
    [ToolboxItem(false)]
    [Designer(typeof(ASequenceActivityDesigner))]
    public class DeadlineSequenceActivityV2
    : ASequenceActivityV2
    {

        [Browsable(false)]
        public override List<Type> Ancestry
        {
            get
            {
                List<Type> classes = base.Ancestry;
                // Appends DeadlineSequenceActivity to the base list, so ancestry checks also match
                // that type.
                classes.Add(typeof(DeadlineSequenceActivity));
                return classes;
            }
        }

        public DeadlineSequenceActivityV2()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.Title = this.toolboxName = "Deadline";
        }
    }

    /// <summary>
    /// Marked serializable, with a private (info, context) constructor that restores its state
    /// through Deserialize.
    /// </summary>
    [Serializable]
    internal class DeadlineToolboxItemV2 : System.Workflow.ComponentModel.Design.ActivityToolboxItem
    {

        public DeadlineToolboxItemV2(Type type) : base(type) { }
        private DeadlineToolboxItemV2(SerializationInfo info, StreamingContext context)
        {
            Deserialize(info, context);
        }
        protected override IComponent[] CreateComponentsCore(IDesignerHost host)
        {
            // The order of adds matters: the Deadline branch lands at index 0 and Escalation at
            // index 1, which the validator inspects for action activities.
            CompositeActivity root = new DeadlineActivityV2();
            root.Activities.Add(new DeadlineSequenceActivityV2());
            root.Activities.Add(new DeadlineEscalationActivityV2());
            return new IComponent[] { root };
        }
    }

	/// <summary>
	/// CanInsertActivities and CanRemoveActivities always return false, so users cannot add or drop
	/// branches beside the fixed pair, though CanMoveActivities still allows moves.
	/// </summary>
	[System.Workflow.ComponentModel.Design.ActivityDesignerTheme(typeof(DeadlineTheme))] 
	public class DeadlineDesignerV2 : ParallelDesigner
    {
        public override bool CanInsertActivities(HitTestInfo insertLocation, ReadOnlyCollection<Activity> activitiesToInsert)
        {
            return false;
        }

        public override bool CanRemoveActivities(ReadOnlyCollection<Activity> activitiesToRemove)
        {
            return false;
        }

        public override bool CanMoveActivities(HitTestInfo moveLocation, ReadOnlyCollection<Activity> activitiesToMove)
        {
            return true;
        }

        protected override CompositeActivity OnCreateNewBranch()
        {
            // Any branch this designer creates is a SequenceActivityV2.
            return new SequenceActivityV2();
        }
    }


    public class DeadlineValidatorV2 : System.Workflow.ComponentModel.Compiler.CompositeActivityValidator
    {
        public override System.Workflow.ComponentModel.Compiler.ValidationErrorCollection Validate(System.Workflow.ComponentModel.Compiler.ValidationManager manager, object obj)
        {
            #region initial-checks
            if (manager == null)
                throw new ArgumentNullException("manager");

            if (obj == null)
                throw new ArgumentNullException("obj");

            // Any object other than a DeadlineActivityV2 is rejected with an exception rather than
            // a validation error.
            DeadlineActivityV2 deadlineActivity = obj as DeadlineActivityV2;
            if (deadlineActivity == null)
                throw new ArgumentException("This validator can only be used by the DeadlineActivity", "obj");
            #endregion

            #region base-checks
            System.Workflow.ComponentModel.Compiler.ValidationErrorCollection ec = base.Validate(manager, obj);
            #endregion

            // All custom checks run only when the activity sits inside a parent, so a parentless
            // deadline gets just the base results.
            if (deadlineActivity.Parent != null)
            {
                // With two or more children, the second (Escalation) must be composite and
                // non-empty. For example, an empty Escalation sequence yields "must have action
                // activities".
                if (deadlineActivity.Activities.Count < 2)
                    ec.Add(new System.Workflow.ComponentModel.Compiler.ValidationError(string.Format("{0} - A Deadline branch must have a Deadline and Escalation branch.", deadlineActivity.Title), 0));
                else if (!(deadlineActivity.Activities[1] is CompositeActivity) || (deadlineActivity.Activities[1] as CompositeActivity).Activities.Count == 0)
                    ec.Add(new System.Workflow.ComponentModel.Compiler.ValidationError(string.Format("{0} - A Deadline must have action activities.", deadlineActivity.Title), 0));

                if (deadlineActivity.When == null)
                    ec.Add(new System.Workflow.ComponentModel.Compiler.ValidationError(string.Format("{0} - A Deadline Activity must have a valid Interval.", deadlineActivity.Title), 0));

                // A null When reports both the Interval error and this Unit error.
                if (deadlineActivity.When == null || string.IsNullOrEmpty(deadlineActivity.When.Unit))
                    ec.Add(new System.Workflow.ComponentModel.Compiler.ValidationError(string.Format("{0} - A Deadline Activity must have a valid Unit.", deadlineActivity.Title), 0));

                // The user requirement applies only when the "cms.workflow.strict.user" setting is
                // true, which defaults to false.
                if (CMSConfigurationSettings.GetConfigBoolean("cms.workflow.strict.user", false))
                    if (string.IsNullOrEmpty(deadlineActivity.User))
                        ec.Add(new System.Workflow.ComponentModel.Compiler.ValidationError(String.Format("{0} - A Deadline Activity must be associated with a user to perform the Delay.", deadlineActivity.Title), 0));

                if (deadlineActivity.Broadcast)
                {
                    // Broadcast passes only when When has Interval 0 and Unit "Ask", compared
                    // case-insensitively. Interval 0 with "ask" passes, Interval 2 with "Ask"
                    // fails, and a null When skips this check.
                    if (deadlineActivity.When != null && (deadlineActivity.When.Interval != 0 || String.Compare(deadlineActivity.When.Unit, "Ask", true) != 0))
                    {
                        ec.Add(new System.Workflow.ComponentModel.Compiler.ValidationError(String.Format("{0} - Broadcast is only appropriate when the User is to be prompted for the deadline due date.", deadlineActivity.Title), 0));
                    }
                }
                
                // The remaining checks are pairwise exclusions, and each broken pair adds its own
                // error, so several can be reported together.
                if (deadlineActivity.Broadcast && deadlineActivity.Automatic)
                {
                    ec.Add(new System.Workflow.ComponentModel.Compiler.ValidationError(String.Format("{0} - Broadcast cannot be used in conjunction with Automatic.", deadlineActivity.Title), 0));
                }

                if (deadlineActivity.Broadcast && deadlineActivity.UserAttribute != null && !string.IsNullOrEmpty(deadlineActivity.UserAttribute.Attribute))
                {
                    ec.Add(new System.Workflow.ComponentModel.Compiler.ValidationError(String.Format("{0} - Broadcast cannot be used in conjunction with User Attribute.", deadlineActivity.Title), 0));
                }

                if (deadlineActivity.Broadcast && !string.IsNullOrEmpty(deadlineActivity.UserName))
                {
                    ec.Add(new System.Workflow.ComponentModel.Compiler.ValidationError(String.Format("{0} - Broadcast cannot be used in conjunction with User Name.", deadlineActivity.Title), 0));
                }
                
                if (!string.IsNullOrEmpty(deadlineActivity.UserName) && deadlineActivity.UserAttribute != null && !string.IsNullOrEmpty(deadlineActivity.UserAttribute.Attribute))
                {
                    ec.Add(new System.Workflow.ComponentModel.Compiler.ValidationError(String.Format("{0} - User Attribute cannot be used in conjunction with User Name.", deadlineActivity.Title), 0));
                }
            }
            return ec;
        }

        private bool IsValidUnit(string unit)
        {
			if (string.IsNullOrEmpty(unit))
				return false;

			// Matching is exact and case-sensitive, and "Ask" is not among the seven accepted
			// names.
			switch (unit)
			{
				case "Minute":
				case "Hour":
				case "Day":
				case "Day (Working Week)":
				case "Week":
				case "Month":
				case "Year":
					return true;
			}

			return false;
        }
    }
}
