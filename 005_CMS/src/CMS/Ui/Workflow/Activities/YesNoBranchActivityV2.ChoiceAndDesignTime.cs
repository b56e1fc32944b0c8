/*
 * Sets the design-time rules for a yes/no branch that holds at most two choice children. The
 * validator checks child counts and user-selection options only when the branch has a parent. The
 * designer keeps the branch at one or two choices and refuses moves. When an activity is dragged
 * onto a branch with a single choice, the designer wraps it in a new choice whose Choice is the
 * opposite of the existing one. The choice activity stores a boolean Choice, which maps to the
 * "Yes Branch" or "No Branch" labels.
 */
namespace CMS.Ui.Workflow.Activities
{
    using System;
    using System.Collections.Generic;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    
    using System.Windows.Forms;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel.Design;
    using System.Workflow.ComponentModel.Serialization;
    using System.Workflow.Runtime;
    using System.Workflow.Activities;
    using System.Workflow.Activities.Rules;

    using CMS.Business.Exceptions;
    using CMS.Business;


    using CMS.Server;

    using CMS.Shared;

    using CMS.Ui.Shared;
    using log4net;

    using CMS.Ui.Util;
    using CMS.Business.Util;

    public class YesNoActivityValidatorV2 : CompositeActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, Object obj)
        {
            if (manager == null)
            {
                throw new ArgumentNullException("manager");
            }
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }
            YesNoBranchActivityV2 branch = obj as YesNoBranchActivityV2;
            if (branch == null)
            {
                throw new ArgumentException("This validator can only be used by the YesNoBranchActivity", "obj");
            }
            // The base composite validation runs first, and the branch-specific errors are
            // appended to its collection, which is returned even when empty.
            ValidationErrorCollection errors = base.Validate(manager, obj);
            // A branch without a parent gets only the base errors.
            if (branch.Parent != null)
            {
                // Valid counts are 1 or 2: zero children and three or more children both produce
                // this same message.
                if (branch.Activities.Count == 0 || branch.Activities.Count > 2)
                    errors.Add(new ValidationError(String.Format("{0} - A Yes No Branch may contain at most 2 branch options.", branch.Title), 0));
                // Title acts as a fallback, so the error appears only when both Question and Title
                // are empty.
                if(String.IsNullOrEmpty(branch.Question) && String.IsNullOrEmpty(branch.Title))
                    errors.Add(new ValidationError(String.Format("{0} - A Yes No Branch must contain a question to allow the user to determine the action to be taken.", branch.Title), 0));
                // Broadcast, UserName and a non-empty UserAttribute.Attribute are mutually
                // exclusive ways of picking the user, and Broadcast also excludes Automatic.
                if (branch.Broadcast && branch.Automatic)
                    errors.Add(new ValidationError(String.Format("{0} - Broadcast cannot be used in conjunction with Automatic.", branch.Title), 0));
                if (branch.Broadcast && branch.UserAttribute != null && !String.IsNullOrEmpty(branch.UserAttribute.Attribute))
                    errors.Add(new ValidationError(String.Format("{0} - Broadcast cannot be used in conjunction with User Attribute.", branch.Title), 0));
                if (branch.Broadcast && !String.IsNullOrEmpty(branch.UserName))
                    errors.Add(new ValidationError(String.Format("{0} - Broadcast cannot be used in conjunction with User Name.", branch.Title), 0));
                if (!String.IsNullOrEmpty(branch.UserName) && branch.UserAttribute != null && !String.IsNullOrEmpty(branch.UserAttribute.Attribute))
                    errors.Add(new ValidationError(String.Format("{0} - User Attribute cannot be used in conjunction with User Name.", branch.Title), 0));
            }
        
            return errors;
        }
    }
    
    [ActivityDesignerThemeAttribute(typeof(YesNoBranchTheme))]
    internal sealed class YesNoBranchActivityDesignerV2 : AParallelActivityDesigner
    {
        public override bool CanInsertActivities(HitTestInfo insertLocation, System.Collections.ObjectModel.ReadOnlyCollection<Activity> activitiesToInsert)
        {
            // With one existing branch, inserting one activity gives 2 and is allowed; inserting
            // two gives 3 and is refused.
            return ContainedDesigners.Count + activitiesToInsert.Count <= 2;
        }

        public override bool CanRemoveActivities(ReadOnlyCollection<Activity> activitiesToRemove)
        {
            // At least one branch must remain: with two branches, removing one leaves 1 and is
            // allowed, while removing both is refused.
            return ContainedDesigners.Count - activitiesToRemove.Count >= 1;
        }

        public override bool CanMoveActivities(HitTestInfo moveLocation, ReadOnlyCollection<Activity> activitiesToMove)
        {
            return false;
        }

        protected override CompositeActivity OnCreateNewBranch()
        {
            return new YesNoBranchChoiceActivityV2();
        }

        protected override void OnDragEnter(ActivityDragEventArgs e)
        {
            // A drop is offered only when exactly one branch exists, which matches the guard in
            // AddBranch.
            e.Effect = ((this.Activity as YesNoBranchActivityV2).Activities.Count == 1 ? DragDropEffects.Copy : DragDropEffects.None);
        }

        protected override void OnDragOver(ActivityDragEventArgs e)
        {
            e.Effect = ((this.Activity as YesNoBranchActivityV2).Activities.Count == 1 ? DragDropEffects.Copy : DragDropEffects.None);
        }

        protected override void OnDragDrop(ActivityDragEventArgs e)
        {
            // Each dragged activity goes through AddBranch, which rechecks the branch count for
            // every one.
            foreach (Activity child in e.Activities)
            {
                AddBranch(this.Activity as YesNoBranchActivityV2, child);
            }
        }
        
        private void AddBranch(YesNoBranchActivityV2 parent, Activity child)
        {
            // Nothing happens unless the parent has exactly one branch and there is an activity to
            // wrap.
            if ( parent == null || parent.Activities.Count != 1 || child == null)
                return;

            // The existing child must be a V2 choice, because its Choice decides the new one's;
            // any other type is logged and nothing is added.
            YesNoBranchChoiceActivityV2 currentBranch = parent.Activities[0] as YesNoBranchChoiceActivityV2;
            if ( currentBranch == null)
            {
                CMSLogger.Logger.Error("It was not possible to get the current branch choice");
                return;
            }

            YesNoBranchChoiceActivityV2 newBranch = new YesNoBranchChoiceActivityV2();
            // The new branch takes the opposite side: if the existing Choice is true (Yes), the
            // new one is titled "No Branch" with Choice false.
            newBranch.Title = currentBranch.Choice ? YesNoBranchChoiceActivityV2.NO_BRANCH : YesNoBranchChoiceActivityV2.YES_BRANCH;
            newBranch.Choice = !currentBranch.Choice;

            newBranch.Activities.Add(child);
            Activity[] children = new Activity[] { newBranch };

            try
            {
                // The new branch is inserted at index parent.Activities.Count, which is 1 here,
                // placing it after the existing branch. Exceptions are logged and not rethrown.
                InsertActivities(this, new ConnectorHitTestInfo(this, HitTestLocations.Designer, parent.Activities.Count), new List<Activity>(children).AsReadOnly(), String.Format("Adding branch {0}", child.GetType().Name));
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }
    }

    [System.ComponentModel.ToolboxItem(false)]
    [System.ComponentModel.Designer(typeof(ASequenceActivityDesigner))]
    [System.Workflow.ComponentModel.Compiler.ActivityValidator(typeof(YesNoBranchChoiceValidatorV2))]
    public class YesNoBranchChoiceActivityV2 : ASequenceActivityV2
    {
        public readonly static string YES_BRANCH = "Yes Branch";
        public readonly static string NO_BRANCH = "No Branch";

        /// <summary>
        /// Choice true means the Yes side; Branch and the designer's AddBranch both rely on this
        /// mapping.
        /// </summary>
        public static DependencyProperty ChoiceProperty = DependencyProperty.Register("Choice", typeof(bool), typeof(YesNoBranchChoiceActivityV2));
        
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        [System.ComponentModel.Category("Information")]
        [System.ComponentModel.Browsable(false)]
        public virtual bool Choice
        {
            get
            {
                return (Boolean)base.GetValue(YesNoBranchChoiceActivityV2.ChoiceProperty);
            }
            set
            {
                base.SetValue(YesNoBranchChoiceActivityV2.ChoiceProperty, value);
            }
        }

        [System.ComponentModel.Browsable(false)]
        public override List<Type> Ancestry
        {
            get
            {
                // The non-V2 YesNoBranchChoiceActivity type is appended to the list that base
                // returns.
                List<Type> currentAncestry = base.Ancestry;
                currentAncestry.Add(typeof(YesNoBranchChoiceActivity));
                return currentAncestry;
            }
        }

        [System.ComponentModel.Browsable(true)]
        public String Branch
        {
            get
            {
                // A read-only label derived from Choice, shown in the property grid, while Choice
                // itself is hidden there.
                return this.Choice ? YES_BRANCH : NO_BRANCH;
            }
        }

        public YesNoBranchChoiceActivityV2()
        {
            InitializeComponent();
        }

        public void InitializeComponent()
        {
            this.Title = this.toolboxName = "Yes/No Branch Choice";
        }
        
        public override bool IsEnabled
        {
            get
            {
                // Reports false no matter what the base class would return.
                return false;
            }
        }
    }
    
    /// <summary>
    /// Adds no rules beyond the composite validation it inherits.
    /// </summary>
    internal sealed class YesNoBranchChoiceValidatorV2 : CompositeActivityValidator
    {
    }
}
