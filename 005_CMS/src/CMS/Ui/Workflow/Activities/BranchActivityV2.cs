/*
 * Implements a conditional branch workflow activity whose children are BranchChoiceActivityV2
 * choices. At run time it chooses which choices to schedule, then waits for them to close before
 * closing itself. BranchOn selects one of two modes: each choice's Value is evaluated against the
 * instance's tag values, or it is compared with one attribute of the instance's source object,
 * optionally one aggregation level down. StartAt handling can resume at listed children or skip
 * evaluation entirely. ExecuteBranch schedules a choice and registers this activity for its Closed
 * event; OnEvent then closes this activity once AllChildrenStopped holds. If no choice matches,
 * the first "Otherwise" choice runs.
 */
using System;

using System.Collections.Generic;

using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;

using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;

using System.Windows.Forms;

using CMS.Config;
using CMS.Cache;
using CMS.Business.Util;
using CMS.Business.Tag;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Workflow;

using CMS.Ui.Workflow.Editors;

namespace CMS.Ui.Workflow.Activities
{
    /// <summary>
    /// The validator, the toolbox item that builds the initial choices, and the designer that adds
    /// and removes branches are all wired in here. The class also acts as the listener for its
    /// children's status changes.
    /// </summary>
    [ActivityValidatorAttribute(typeof(BranchActivityValidatorV2))]
    [ToolboxItem(typeof(BranchToolboxItemV2))]
    [Designer(typeof(BranchActivityDesignerV2), typeof(IDesigner))]
    [Description("Branch (Conditional)")]
    public class BranchActivityV2 : ASequenceActivityV2, IActivityEventListener<ActivityExecutionStatusChangedEventArgs>
    {
        #region Parameters

        /// <summary>
        /// BranchOn is registered with the Metadata option. It is therefore fixed in the workflow
        /// definition at design time and cannot be changed per running instance.
        /// </summary>
        public static readonly DependencyProperty BranchOnProperty = DependencyProperty.Register("BranchOn", typeof(BranchAttribute), typeof(BranchActivityV2), new PropertyMetadata(DependencyPropertyOptions.Metadata));
        [Editor(typeof(BranchAttributeTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("Information")]
        [Description("The is the attribute that will be used when evaluating this Branch.")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [DefaultValue(null)]
        public BranchAttribute BranchOn 
        {
            // InitializeComponent assigns a new BranchAttribute, so this is non-null after
            // construction unless it is later set to null.
            get { return (BranchAttribute)base.GetValue(BranchOnProperty); }
            set { base.SetValue(BranchOnProperty, value); }
        }

        #endregion

        #region Public Properties

        [Browsable(false)]
        public override string Category
        {
            get { return "Branching"; }
        }

        [Browsable(false)]
        public override List<Type> Ancestry
        {
            get
            {
                List<Type> ancestry = base.Ancestry;
                // Appends BranchActivity to the list returned by the base, so this type reports
                // that type among its ancestors.
                ancestry.Add(typeof(BranchActivity));
                return ancestry;
            }
        }

        #endregion

        #region Constructor

        // Parameterless constructor is used during deserialization.
        public BranchActivityV2()
        {
            // This constructor runs whenever the activity is created, including during
            // deserialization. Title, toolboxName and BranchOn defaults are therefore set before
            // any saved values are applied.
            InitializeComponent();
        }

        public void InitializeComponent()
        {
            this.Title = this.toolboxName = "Branch (Conditional)";

            this.BranchOn = new BranchAttribute();
        }

        #endregion

        #region Support

        public override bool IsSupported(IDDInfoDescriptor sourceObject, ref List<string> messages)
        {
            // Support depends only on whether BranchOn can be resolved against the source object.
            // The messages list is left untouched.
            return this.BranchOn.IsSupported(sourceObject);
        }

        #endregion

        #region Property Overrides

        public override bool IsEnabled
        {
            get
            {
                // The "cms.workflow.branch.activity" configuration key can switch the activity
                // off. True is passed as the default for when no value is configured.
                return CMSConfigurationSettings.GetConfigBoolean("cms.workflow.branch.activity", true);
            }
        }

        #endregion

        #region Execution

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext context)
        {
            try
            {
                // Any exception from evaluation is logged and the activity reports Closed instead
                // of faulting. A failed evaluation therefore lets the workflow carry on past this
                // branch.
                return ExecuteSafe(context);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return ActivityExecutionStatus.Closed;
            }
        }

        private ActivityExecutionStatus ExecuteSafe(ActivityExecutionContext context)
        {
            // With no enabled choices there is nothing to pick, so the activity closes at once.
            if (this.EnabledActivities.Count == 0)
            {
                return ActivityExecutionStatus.Closed;
            }

            // StartAt is read once, so every check below tests the same value.
            StartAtResult startAtResult = this.StartAt;

            // Check For Initial Run Flag
            if (startAtResult == StartAtResult.Yes)
            {
                // In the Yes case, a start-at record for this activity is only tracked. Control
                // then falls through to normal evaluation below.
                if (WorkflowStartAtManager.Instance.StartedAt(this.WorkflowInstanceId, this.Name))
                {
                    this.TrackData(new UserActionTrackData(WorkflowInstanceDataManager.Instance.GetInstanceOwner(this.WorkflowInstanceId), this.Name, this.Title, string.Format("Started At")));
                }
            }

            // In the Children case, comparisons are skipped and the listed children are run
            // directly. An empty list closes the activity.
            if (startAtResult == StartAtResult.Children)
            {
                List<Activity> dynamicActivities = this.StartAtBranches;

                if (dynamicActivities.Count == 0)
                {
                    return ActivityExecutionStatus.Closed;
                }

                foreach (Activity activity in dynamicActivities)
                {
                    if (WorkflowStartAtManager.Instance.StartedAt(this.WorkflowInstanceId, activity.Name))
                    {
                        // The tracked entry carries this activity's Name and Title, not the
                        // child's.
                        this.TrackData(new UserActionTrackData(WorkflowInstanceDataManager.Instance.GetInstanceOwner(this.WorkflowInstanceId), this.Name, this.Title, string.Format("Started At")));
                    }
                }

                // Every listed child is scheduled. ExecuteBranch returns Closed only for a null
                // child, so the normal result is Executing, which keeps this activity open until
                // OnEvent closes it.
                foreach (Activity child in dynamicActivities)
                {
                    // Execute Branch
                    if (this.ExecuteBranch(child, context) == ActivityExecutionStatus.Closed)
                    {
                        return ActivityExecutionStatus.Closed;
                    }
                }

                return ActivityExecutionStatus.Executing;
            }

            // Check For Subsequent Run Flag
            if (startAtResult == StartAtResult.No)
            {
                // No closes without evaluating any choice. Any other StartAt value falls through
                // to evaluation.
                return ActivityExecutionStatus.Closed;
            }

            // Check Branch Values
            WorkflowInstanceData instance = WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);

            // Without instance data there is no source object or tag set to evaluate against.
            if (instance == null)
            {
                return ActivityExecutionStatus.Closed;
            }

            // The substituted title is used only in tracking messages.
            string title = DocumentLibraryUtil.Instance.TextSubstitution(instance.SourceObject, this.Title);

            // status starts as Closed, so the activity closes immediately if nothing runs.
            // evaluateResult records whether any choice matched, which decides whether the default
            // branch is tried.
            ActivityExecutionStatus status = ActivityExecutionStatus.Closed;
            bool evaluateResult = false;
            
            // Determine Dependency
            if (this.BranchOn.Dependency == BranchAttribute.DependencyType.Tag)
            {
                // Tag mode: the tag values are fetched once and shared by every choice's
                // evaluation.
                TextReplacementObject tagValues = SourceObjectBroker.Broker.GetTextReplacementObject(instance.SourceObject, instance.InstanceId);
                // Process Children
                foreach (BranchChoiceActivityV2 branch in this.EnabledActivities)
                {
                    string value = branch.Value;

                    if (value == null)
                        continue;

                    // Compare Values
                    try
                    {
                        // Only a boolean true counts as a match. Every matching choice is
                        // scheduled, not just the first. An exception from one choice is logged
                        // and the loop continues with the next choice.
                        object result = branch.Comparison.Evaluate<bool>(value, tagValues);
                        if (result is bool && (bool)result)
                        {
                            // Track Results
                            evaluateResult = true;
                            this.TrackData(new UserActionTrackData(instance.InstanceOwner, this.Name, title, string.Format("Executing Branch '{0}' due to '{1}' '{2}'.",
                                branch.Title, branch.Comparison.Comparison, value)));

                            // Execute branch
                            status = ExecuteBranch(branch, context);

                            if (status == ActivityExecutionStatus.Closed)
                            {
                                return ActivityExecutionStatus.Closed;
                            }
                        }
                    }
                    catch (System.Exception ex)
                    {
                        // LOG WARNING: DO NOT TERMINATE, THIS IS A RUNTIME RESOLVED OBJECT, THIS SHOULD NOT STOP THE REST OF THE FLOW FROM FUNCTIONING.
                        CMSLogger.Logger.Error(ex);
                    }
                }
            }
            else
            {
                // Check For Source Object
                IDataDrivenInfo sourceObject = SourceObjectBroker.Broker.Obtain(instance.SourceObject);

                // Without a source object there is nothing to compare, so the activity closes
                // without running any choice, including an Otherwise choice.
                if (sourceObject == null)
                {
                    this.TrackData(new UserActionTrackData(instance.InstanceOwner, this.Name, title, string.Format("Could not get Source Object for '{0}'.", this.BranchOn)));
                    return ActivityExecutionStatus.Closed;
                }

                // Dynamically resolve where the attribute should be retrieved from
                // so that we can traverse over nested aggregation structures.

                IDataDrivenAttribute sourceAttribute = null;

                // Look for attribute in source, if not found search 1 more entity down
                // NOTE: This specialized behaviour is to allow us to branch based on properties of the
                // aggregate ownership attribute of the source object, so allow them to specify
                // "AggregationName.PropertyName" instead of just "PropertyName".
                if (BranchOn.Attribute.Split('.').Length > 1 && EntityUtil.GetAttribute(BranchOn.Attribute.Split('.')[0], sourceObject) != null)
                {
                    // A name such as "Owner.Status" whose first segment is an attribute of the
                    // source object is resolved one level down. The first segment's value is taken
                    // as an entity, and its aggregated entity attribute supplies the sub-entity.
                    IDataDrivenAttribute subAttribute = EntityUtil.GetAggregatedEntityAttribute(sourceObject[BranchOn.Attribute.Split('.')[0]].Value as IDataDrivenInfo);
                    // The sub-entity is the attribute's value when that value is itself an entity.
                    // If the value is a OneToManyCollection with at least one item, its first item
                    // is used. In every other case the sub-entity is null.
                    IDataDrivenInfo subEntity = subAttribute != null 
                                                    ? subAttribute.Value as IDataDrivenInfo
                                                        ?? (subAttribute.Value as OneToManyCollection != null && ((OneToManyCollection)subAttribute.Value).Count > 0 
                                                            ? ((OneToManyCollection)subAttribute.Value)[0] 
                                                            : null)
                                                    : null;

                    sourceAttribute = EntityUtil.GetAttribute(BranchAttribute.ResolveAttribute(BranchOn.Attribute, subEntity), subEntity);
                }
                else
                {
                    // Single-segment names, and dotted names whose first segment is not an
                    // attribute of the source object, resolve on the source object itself.
                    sourceAttribute = EntityUtil.GetAttribute(BranchAttribute.ResolveAttribute(BranchOn.Attribute, sourceObject), sourceObject);
                }

                if (sourceAttribute == null)
                {
                    this.TrackData(new UserActionTrackData(instance.InstanceOwner, this.Name, title, string.Format("Could not get {0} on Source Object for '{1}'.", this.BranchOn.Attribute, sourceObject.ID)));
                    return ActivityExecutionStatus.Closed;
                }

                // An unset attribute closes the activity before any choice is compared, so the
                // Otherwise choice does not run in this case either.
                if (sourceAttribute.Value == null)
                {
                    this.TrackData(new UserActionTrackData(instance.InstanceOwner, this.Name, title, string.Format("{0} has not been set for '{1}'.", this.BranchOn.Attribute, sourceObject.ID)));
                    return ActivityExecutionStatus.Closed;
                }

                // Process Children
                this.TrackData(new UserActionTrackData(instance.InstanceOwner, this.Name, title, string.Format("Evaluating Branch on '{0}'.", this.BranchOn)));
                foreach (BranchChoiceActivityV2 branch in this.EnabledActivities)
                {
                    string value = branch.Value;

                    if (value == null)
                        continue;

                    // Compare Values
                    try
                    {
                        bool evaluates;
                        // We have to make sure we handle nullable types in a special way since our comparison operators don't understand the difference
                        // between an int and an int?...
                        ISqlTypeFactoryEx factory = SqlTypeFactoryCache.Instance[sourceAttribute.Model] as ISqlTypeFactoryEx;
                        // When a type factory exists for the attribute's model, the choice's text
                        // is first converted with ToDefaultValue, so the comparison sees a typed
                        // value. Otherwise the raw string is compared.
                        if (factory != null)
                        {
                            evaluates = branch.Comparison.Evaluate(sourceAttribute.Value, factory.ToDefaultValue(value));
                        }
                        else
                        {
                            evaluates = branch.Comparison.Evaluate(sourceAttribute.Value, value);
                        }

                        // As in tag mode, every matching choice is scheduled. The tracking message
                        // records the attribute's actual value alongside the comparison.
                        if (evaluates)
                        {
                            // Track Results
                            evaluateResult = true;
                            this.TrackData(new UserActionTrackData(instance.InstanceOwner, this.Name, title, string.Format("Executing Branch '{0}' due to '{1}' '{2}' '{3}'.",
                                branch.Title, sourceAttribute.Value.ToString(), branch.Comparison.Comparison, value)));

                            // Execute branch
                            status = ExecuteBranch(branch, context);

                            if (status == ActivityExecutionStatus.Closed)
                            {
                                return ActivityExecutionStatus.Closed;
                            }
                        }
                    }
                    catch (System.Exception ex)
                    {
                        // LOG WARNING: DO NOT TERMINATE, THIS IS A RUNTIME RESOLVED OBJECT, THIS SHOULD NOT STOP THE REST OF THE FLOW FROM FUNCTIONING.
                        CMSLogger.Logger.Error(ex);
                    }
                }
            }

            // Check For Default
            if (!evaluateResult)
            {
                // The default runs only when no choice matched, including when every evaluation
                // threw. The first choice whose comparison equals "Otherwise", ignoring case,
                // runs, and the loop stops there; the validator allows at most one such choice.
                foreach (BranchChoiceActivityV2 branch in this.EnabledActivities)
                {
                    if (String.Compare(branch.Comparison.Comparison, "Otherwise", true) == 0)
                    {
                        this.TrackData(new UserActionTrackData(instance.InstanceOwner, this.Name, title, string.Format("Executing Default Branch {0}.", branch.Title)));
                        
                        status = ExecuteBranch(branch, context);

                        if (status == ActivityExecutionStatus.Closed)
                        {
                            return ActivityExecutionStatus.Closed;
                        }

                        // Only one default branch is started, even if more than one choice uses
                        // "Otherwise".
                        break;
                    }
                }
            }

            // return
            return status;
        }

        /// <summary>
        /// Schedules one child and reports Executing. A null branch is only tracked as needing no
        /// action, and the result is Closed.
        /// </summary>
        private ActivityExecutionStatus ExecuteBranch(Activity branch, ActivityExecutionContext context)
        {
            if (branch == null)
            {
                this.TrackData(new UserActionTrackData(WorkflowInstanceDataManager.Instance.GetInstanceOwner(this.WorkflowInstanceId), this.Name, this.Title, "No action required for this response"));
                return ActivityExecutionStatus.Closed;
            }

            // Register for Events
            branch.RegisterForStatusChange(Activity.ClosedEvent, this);
            // Registration for Closed is made before the child is scheduled, so this activity is
            // listening before the child can close. The child's Faulting event is also hooked to
            // OnChildFaulting.
            branch.Faulting += new EventHandler<ActivityExecutionStatusChangedEventArgs>(OnChildFaulting);

            // Execute Match
            context.ExecuteActivity(branch);

            // Executing leaves this activity open; closing it is left to OnEvent.
            return ActivityExecutionStatus.Executing;
        }
        #endregion

        #region IActivityEventListener<ActivityExecutionStatusChangedEventArgs> Members

        /// <summary>
        /// The runtime calls this with the ActivityExecutionContext as sender. On a child's Closed
        /// status, this activity unregisters from that child and closes itself only when
        /// AllChildrenStopped reports true for the context's activity. Errors in this method are
        /// logged, never rethrown.
        /// </summary>
        void IActivityEventListener<ActivityExecutionStatusChangedEventArgs>.OnEvent(object sender, ActivityExecutionStatusChangedEventArgs e)
        {
            try
            {
                // Check For Errors
                if (sender == null)
                {
                    throw new ArgumentNullException("sender");
                }

                if (e == null)
                {
                    throw new ArgumentException("e");
                }

                ActivityExecutionContext context = sender as ActivityExecutionContext;

                if (context == null)
                {
                    throw new ArgumentException("The sender must be an ActivityExecutionContext", "sender");
                }

                // Done With Activity
                if (e.ExecutionStatus == ActivityExecutionStatus.Closed)
                {
                    e.Activity.UnregisterForStatusChange(Activity.ClosedEvent, this);

                    if (AllChildrenStopped(context.Activity as BranchActivityV2))
                    {
                        context.CloseActivity();
                    }
                }
            }
            catch (Exception e2)
            {
                // Swallowing the exception keeps a bad notification from faulting the workflow,
                // but in that case the activity is not closed here.
                CMSLogger.Logger.Error(e2);
            }
        }

        #endregion
    }
}
