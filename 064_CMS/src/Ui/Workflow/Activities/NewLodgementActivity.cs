/*
 * Defines a workflow activity that carries lodgement details such as date, narration, payment
 * method, state, type, amount, matter and sender as designer-editable dependency properties,
 * together with its designer, colour theme and validator. Most property getters turn an unset
 * value into a default, so the validator sees a blank only where the fallback is empty or no
 * fallback exists. When ContinueAfterUserResolve runs, the activity fetches its workflow instance,
 * substitutes workflow data into its title and description, and records a tracking entry naming
 * the first entry in Users and, for case sources, the case reference. Every run-time path,
 * including exceptions, ends with the activity returning Closed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.Runtime;

using System.Drawing.Drawing2D;
using System.Workflow.ComponentModel.Compiler;

using CMS.Business.Workflow;
using CMS.Business.Workflow.Requests;
using CMS.Ui.Workflow;
using CMS.Business.User;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;

using CMS.Business.Util;

namespace CMS.Ui.Workflow.Activities
{
    /// <summary>
    /// These attributes place the activity in the toolbox, attach NewLodgementActivityValidator for
    /// workflow validation, and attach NewLodgementActivityDesigner, whose theme sets the drawing
    /// colours; property values live in the dependency property store rather than in fields.
    /// </summary>
    [System.ComponentModel.ToolboxItem(typeof(System.Workflow.ComponentModel.Design.ActivityToolboxItem))]
    [System.Workflow.ComponentModel.Compiler.ActivityValidator(typeof(NewLodgementActivityValidator))]
    [Designer(typeof(NewLodgementActivityDesigner))]
    public class NewLodgementActivity : AActivityV2
    {
        /// <summary>
        /// The DependencyProperty for the Date Property
        /// </summary>
        public static DependencyProperty DateProperty = DependencyProperty.Register("Date", typeof(string), typeof(NewLodgementActivity));
        /// <summary>
        /// Gets or sets the Date property.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Lodgement")]
        [Browsable(true)]
        [Editor(typeof(Editors.TextTypeEditor), typeof(UITypeEditor))]
        [Description("Date")]
        public string Date
        {
            get
            {
                // GetValue yields null until something has been stored, so the getter maps null to
                // an empty string and callers never see null for Date.
                var value = GetValue(DateProperty);

                // The validator has no Date check, so an empty Date still passes validation.
                if (value == null)
                {
                    return string.Empty;
                }

                return (string)value;
            }

            set
            {
                // Storing null is allowed; the getter will report it as an empty string.
                SetValue(DateProperty, value);
            }
        }

        /// <summary>
        /// The DependencyProperty for the Narration Property
        /// </summary>
        public static DependencyProperty NarrationProperty = DependencyProperty.Register("Narration", typeof(string), typeof(NewLodgementActivity));


        /// <summary>
        /// Gets or sets the Narration property.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Lodgement")]
        [Browsable(true)]
        [Editor(typeof(Editors.TextTypeEditor), typeof(UITypeEditor))]
        public string Narration
        {
            get
            {
                var value = GetValue(NarrationProperty);

                // Narration falls back to empty, and the validator requires a non-blank value, so
                // it must be set in the designer.
                if (value == null)
                {
                    return string.Empty;
                }

                return (string)value;
            }

            set
            {
                SetValue(NarrationProperty, value);
            }
        }

        /// <summary>
        /// The DependencyProperty for the PaymentMethod Property
        /// </summary>
        public static DependencyProperty PaymentMethodProperty = DependencyProperty.Register("PaymentMethod", typeof(PaymentMethodAggregate), typeof(NewLodgementActivity));

        /// <summary>
        /// Gets or sets the PaymentMethod property.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Lodgement")]
        [Browsable(true)]
        [Editor(typeof(Editors.PaymentMethodEditor), typeof(UITypeEditor))]
        [Description("Payment Method")]
        [DefaultValue("")]
        public PaymentMethodAggregate PaymentMethod
        {
            get
            {
                // The stored value is an aggregate object rather than text, registered with type
                // PaymentMethodAggregate.
                var value = GetValue(PaymentMethodProperty);

                // When nothing is stored, a fresh default aggregate is built on every read and
                // never written back with SetValue, so edits made to that returned object are
                // lost; assign an aggregate through the setter to keep it.
                if(value is null)
                {
                    // The default pairs ID 0 with the name of the Cheque payment method type from
                    // the accounting constants.
                    return new PaymentMethodAggregate()
                    {
                        PaymentMethodID = 0,
                        PaymentMethodName = LANBEREX.Accounting.Interface.Constants.PaymentMethodType.Cheque.ToString()
                    };
                }

                return (PaymentMethodAggregate)value;
            }

            set
            {
                SetValue(PaymentMethodProperty, value);
            }
        }

        /// <summary>
        /// The DependencyProperty for the LodgementState Property
        /// </summary>
        public static DependencyProperty LodgementStateProperty = DependencyProperty.Register("LodgementState", typeof(string), typeof(NewLodgementActivity));


        /// <summary>
        /// Gets or sets the LodgementState property.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Lodgement")]
        [Browsable(true)]
        [Editor(typeof(Editors.TextTypeEditor), typeof(UITypeEditor))]
        [Description("The Lodgement State")]
        public string LodgementState
        {
            get
            {
                var value = GetValue(LodgementStateProperty);

                // An unset state reads as the name of the Available lodgement state rather than as
                // empty text.
                if (value is null)
                {
                    return LANBEREX.Accounting.Interface.Constants.LodgementState.Available.ToString();
                }

                return (string)value;
            }

            set
            {
                SetValue(LodgementStateProperty, value);
            }
        }

        /// <summary>
        /// The DependencyProperty for the LodgementType Property
        /// </summary>
        public static DependencyProperty LodgementTypeProperty = DependencyProperty.Register("LodgementType", typeof(string), typeof(NewLodgementActivity));


        /// <summary>
        /// Gets or sets the LodgementType property.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Lodgement")]
        [Browsable(true)]
        [Editor(typeof(Editors.TextTypeEditor), typeof(UITypeEditor))]
        [Description("The Lodgement Type")]
        public string LodgementType
        {
            get
            {
                var value = GetValue(LodgementTypeProperty);

                if (value is null)
                {
                    // An unset type likewise reads as the name of the Drop lodgement type from the
                    // accounting constants.
                    return LANBEREX.Accounting.Interface.Constants.LodgementType.Drop.ToString();
                }

                return (string)value;
            }

            set
            {
                SetValue(LodgementTypeProperty, value);
            }
        }

        /// <summary>
        /// The DependencyProperty for the ReceivedOn Property
        /// </summary>
        public static DependencyProperty ReceivedOnProperty = DependencyProperty.Register("ReceivedOn", typeof(string), typeof(NewLodgementActivity));


        /// <summary>
        /// Gets or sets the ReceivedOn property.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Lodgement")]
        [Browsable(true)]
        [Editor(typeof(Editors.TextTypeEditor), typeof(UITypeEditor))]
        [Description("The Received On")]
        public string ReceivedOn
        {
            get
            {
                var value = GetValue(ReceivedOnProperty);

                if (value is null)
                {
                    // ReceivedOn, Account, Address, AllocationMemo, Reason and Memo all fall back
                    // to an empty string, which their validator checks reject.
                    return string.Empty;
                }

                return (string)value;
            }

            set
            {
                SetValue(ReceivedOnProperty, value);
            }
        }

        /// <summary>
        /// The DependencyProperty for the Account Property
        /// </summary>
        public static DependencyProperty AccountProperty = DependencyProperty.Register("Account", typeof(string), typeof(NewLodgementActivity));


        /// <summary>
        /// Gets or sets the Account property.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Lodgement")]
        [Browsable(true)]
        [Editor(typeof(Editors.TextTypeEditor), typeof(UITypeEditor))]
        public string Account
        {
            get
            {
                var value = GetValue(AccountProperty);

                if (value is null)
                {
                    return string.Empty;
                }

                return (string)value;
            }

            set
            {
                SetValue(AccountProperty, value);
            }
        }

        /// <summary>
        /// The DependencyProperty for the Address Property
        /// </summary>
        public static DependencyProperty AddressProperty = DependencyProperty.Register("Address", typeof(string), typeof(NewLodgementActivity));


        /// <summary>
        /// Gets or sets the Address property.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Lodgement")]
        [Browsable(true)]
        [Editor(typeof(Editors.TextTypeEditor), typeof(UITypeEditor))]
        [Description("The Address")]
        public string Address
        {
            get
            {
                var value = GetValue(AddressProperty);

                if (value is null)
                {
                    return string.Empty;
                }

                return (string)value;
            }

            set
            {
                SetValue(AddressProperty, value);
            }
        }

        /// <summary>
        /// The DependencyProperty for the AllocationMemo Property
        /// </summary>
        public static DependencyProperty AllocationMemoProperty = DependencyProperty.Register("AllocationMemo", typeof(string), typeof(NewLodgementActivity));
        /// <summary>
        /// Gets or sets the AllocationMemo property.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Lodgement")]
        [Browsable(true)]
        [Editor(typeof(Editors.TextTypeEditor), typeof(UITypeEditor))]
        [Description("The Allocation Memo")]
        public string AllocationMemo
        {
            get
            {
                var value = GetValue(AllocationMemoProperty);

                if (value is null)
                {
                    return string.Empty;
                }

                return (string)value;
            }

            set
            {
                SetValue(AllocationMemoProperty, value);
            }
        }

        /// <summary>
        /// The DependencyProperty for the Reason Property
        /// </summary>
        public static DependencyProperty ReasonProperty = DependencyProperty.Register("Reason", typeof(string), typeof(NewLodgementActivity));


        /// <summary>
        /// Gets or sets the Reason property.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Lodgement")]
        [Browsable(true)]
        [Editor(typeof(Editors.TextTypeEditor), typeof(UITypeEditor))]
        [Description("The Reason")]
        public string Reason
        {
            get
            {
                var value = GetValue(ReasonProperty);

                if (value is null)
                {
                    return string.Empty;
                }

                return (string)value;
            }

            set
            {
                SetValue(ReasonProperty, value);
            }
        }

        /// <summary>
        /// The DependencyProperty for the Memo Property
        /// </summary>
        public static DependencyProperty MemoProperty = DependencyProperty.Register("Memo", typeof(string), typeof(NewLodgementActivity));


        /// <summary>
        /// Gets or sets the Memo property.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Lodgement")]
        [Browsable(true)]
        [Editor(typeof(Editors.TextTypeEditor), typeof(UITypeEditor))]
        [Description("The Memo")]
        public string Memo
        {
            get
            {
                var value = GetValue(MemoProperty);

                if (value is null)
                {
                    return string.Empty;
                }

                return (string)value;
            }

            set
            {
                SetValue(MemoProperty, value);
            }
        }

        /// <summary>
        /// The DependencyProperty for the Amount Property
        /// </summary>
        public static DependencyProperty AmountProperty = DependencyProperty.Register("Amount", typeof(string), typeof(NewLodgementActivity));
        /// <summary>
        /// Gets or sets the Amount property.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Lodgement")]
        [Browsable(true)]
        [Editor(typeof(Editors.TextTypeEditor), typeof(UITypeEditor))]
        [Description("The Amount of the Lodgement")]
        public string Amount
        {
            get
            {
                var value = GetValue(AmountProperty);

                // Amount is kept as text with no numeric parsing here.
                if (value is null)
                {
                    // An unset amount reads as the string "0", so callers always receive some
                    // text.
                    return "0";
                }

                return (string)value;
            }

            set
            {
                SetValue(AmountProperty, value);
            }
        }


        /// <summary>
        /// The DependencyProperty for the Matter Property
        /// </summary>
        public static DependencyProperty MatterProperty = DependencyProperty.Register("Matter", typeof(string), typeof(NewLodgementActivity), new PropertyMetadata(VallaVel.Metadata));


        /// <summary>
        /// This is the attribute used to determine the model to be created.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Lodgement")]
        [Browsable(true)]
        [Editor(typeof(Editors.TextTypeEditor), typeof(UITypeEditor))]
        [Description("This is the attribute used to determine the model to be created.")]
        public string Matter
        {
            get
            {
                // Matter casts the stored value with no fallback, so whatever GetValue returns,
                // including null, goes straight to callers.
                return (string)base.GetValue(MatterProperty);
            }
            set
            {
                base.SetValue(MatterProperty, value);
            }
        }


        /// <summary>
        /// The DependencyProperty for the From Property
        /// </summary>
        public static DependencyProperty FromProperty = DependencyProperty.Register("From", typeof(string), typeof(NewLodgementActivity));


        /// <summary>
        /// This is the name of the person responsible for the lodgement.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Lodgement")]
        [Browsable(true)]
        [Editor(typeof(Editors.TextTypeEditor), typeof(UITypeEditor))]
        [Description("This is the name of the person responsible for the lodgement.")]
        public string From
        {
            get
            {
                // From also has no fallback, so a null value passes through unchanged.
                return (string)base.GetValue(FromProperty);
            }
            set
            {
                base.SetValue(FromProperty, value);
            }
        }

        /// <summary>
        /// Hidden from the property grid and fixed to "Accounts", so the category cannot differ
        /// between instances.
        /// </summary>
        [Browsable(false)]
        public override string Category
        {
            get { return "Accounts"; }
        }

        public override bool IsEnabled
        {
            get
            {
                // The activity reports itself enabled unconditionally.
                return true;
            }
        }

        public NewLodgementActivity()
        {
            // Setting the title at construction means a new instance shows the toolbox name before
            // any designer edit.
            InitializeComponent();
        }

        /// <summary>
        /// The chained assignment gives toolboxName and Title the same text, so changing this
        /// string changes both.
        /// </summary>
        private void InitializeComponent()
        {
            this.Title = toolboxName = "New Lodgement";
        }

        /// <summary>
        /// Wraps the real work so that any exception reaching this level is logged as the full
        /// exception object and the activity still returns Closed instead of propagating the error.
        /// </summary>
        protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {
            try
            {
                return ContinueAfterUserResolveSafe(context);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                // Closed is returned on failure as well as on success, so the status alone does
                // not show whether a tracking entry was written.
                return ActivityExecutionStatus.Closed;
            }
        }

        /// <summary>
        /// Looks up the workflow instance, expands placeholders in Title and Description against
        /// its source object, and records a user-action tracking entry; each exit returns Closed.
        /// </summary>
        private ActivityExecutionStatus ContinueAfterUserResolveSafe(ActivityExecutionContext context)
        {
            try
            {
                // Users is read once into a local, so the emptiness check and the later users[0]
                // read use the same list.
                List<IUserInfo> users = Users;
                // With no users there is no one to name in the message, so the activity closes
                // without recording anything.
                if (users == null || users.Count == 0) return ActivityExecutionStatus.Closed;

                // The instance record supplies the source object and the owner used below; a
                // missing record also closes without tracking.
                WorkflowInstanceData instance = WorkflowInstanceDataManager.Instance.GetInstance(this.WorkflowInstanceId);

                if (instance == null) return ActivityExecutionStatus.Closed;

                // Title goes in at index 0 and Description at index 1, and the reads after
                // substitution rely on TextSubstitution keeping that order.
                List<string> strList = new List<string>() { Title, Description };

                // The null arguments are cast explicitly so they bind as IDDInfoDescriptor values
                // in the call.
                strList = CMS.Business.DataDriven.Archive.DocumentLibraryUtil.Instance.TextSubstitution(instance.SourceObject, strList, (IDDInfoDescriptor)null, (IDDInfoDescriptor)null);
                string title = strList[0];
                string strDescription = strList[1];

                // Case sources add their Reference; for example, a first user named "Clerk" and a
                // case Reference of "M-100" give "Created Lodgement for user Clerk on matter
                // M-100".
                if (instance.SourceObject is ICaseInfoDescriptor)
                {
                    // Only the first user is named even when several are present; the entry is
                    // attributed to the instance owner and uses the substituted title.
                    TrackData(new UserActionTrackData(instance.InstanceOwner, Name, title, "Created Lodgement for user " + users[0].FriendlyName + " on matter " + (instance.SourceObject as ICaseInfoDescriptor).Reference));
                }
                else
                {
                    // Any other source gets the same message without the matter clause.
                    TrackData(new UserActionTrackData(instance.InstanceOwner, Name, title, "Created Lodgement for user " + users[0].FriendlyName));
                }

                return ActivityExecutionStatus.Closed;
            }
            catch (Exception e)
            {
                // Only the exception message is logged here, and the activity still closes.
                CMSLogger.Logger.Error(e.Message);
                return ActivityExecutionStatus.Closed;
            }
        }
    }

    /// <summary>
    /// The designer adds no behaviour of its own; the attribute applies the theme below when the
    /// activity is drawn.
    /// </summary>
    [ActivityDesignerTheme(typeof(NewLodgementActivityTheme))]
    public class NewLodgementActivityDesigner : AActivityDesigner
    {
    }

    public class NewLodgementActivityTheme : ActivityDesignerTheme
    {
        public NewLodgementActivityTheme(WorkflowTheme theme)
            : base(theme)
        {
            // Start and end colours are the same value, so the diagonal gradient renders as one
            // flat fill; both must change to show a visible gradient.
            this.BackgroundStyle = LinearGradientMode.ForwardDiagonal;
            this.BackColorStart = System.Drawing.ColorTranslator.FromHtml("#c6ebc6");
            this.BackColorEnd = System.Drawing.ColorTranslator.FromHtml("#c6ebc6");
            // The border colour is set separately from the fill.
            this.BorderColor = System.Drawing.ColorTranslator.FromHtml("#8C8E8C");
        }
    }

    public class NewLodgementActivityValidator : ActivityValidator
    {
        /// <summary>
        /// Checks the argument types, keeps any errors from the base validator, then appends one
        /// error per blank required field and per disallowed combination of user-targeting options.
        /// </summary>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            if (manager == null)
                throw new ArgumentNullException("manager");
            if (obj == null)
                throw new ArgumentNullException("obj");
            // The as-cast yields null for any other activity type, which becomes an
            // ArgumentException here rather than a null dereference further down.
            NewLodgementActivity rootActivity = obj as NewLodgementActivity;
            if (rootActivity == null)
                throw new ArgumentException("This validator can only be used by the NewLodgementActivity", "obj");
            
            // Base errors come first in the collection, followed by the lodgement-specific ones
            // added below.
            ValidationErrorCollection validationErrors = base.Validate(manager, obj);

            // Each message is prefixed with the activity title, for example "New Lodgement -
            // Narration must be provided.", so several lodgement activities in one workflow can be
            // told apart; every error uses number 0.
            if (string.IsNullOrWhiteSpace(rootActivity.Narration))
                validationErrors.Add(new ValidationError(string.Format("{0} - Narration must be provided.", rootActivity.Title), 0));

            // Because the getter falls back to the Available state name, this check fires only
            // when LodgementState has been explicitly set to empty or whitespace text; the
            // LodgementType check below behaves the same way with its Drop fallback.
            if (string.IsNullOrWhiteSpace(rootActivity.LodgementState))
                validationErrors.Add(new ValidationError(string.Format("{0} - LodgementState must be provided.", rootActivity.Title), 0));

            // Address has an empty fallback, so leaving it unset is enough to trigger this error.
            if (string.IsNullOrWhiteSpace(rootActivity.Address))
                validationErrors.Add(new ValidationError(string.Format("{0} - Address must be provided.", rootActivity.Title), 0));

            if (string.IsNullOrWhiteSpace(rootActivity.LodgementType))
                validationErrors.Add(new ValidationError(string.Format("{0} - LodgementType must be provided.", rootActivity.Title), 0));

            if (string.IsNullOrWhiteSpace(rootActivity.ReceivedOn))
                validationErrors.Add(new ValidationError(string.Format("{0} - ReceivedOn must be provided.", rootActivity.Title), 0));

            if (string.IsNullOrWhiteSpace(rootActivity.AllocationMemo))
                validationErrors.Add(new ValidationError(string.Format("{0} - AllocationMemo must be provided.", rootActivity.Title), 0));

            if (string.IsNullOrWhiteSpace(rootActivity.Reason))
                validationErrors.Add(new ValidationError(string.Format("{0} - Reason must be provided.", rootActivity.Title), 0));

            if (string.IsNullOrWhiteSpace(rootActivity.Memo))
                validationErrors.Add(new ValidationError(string.Format("{0} - Memo must be provided.", rootActivity.Title), 0));

            if (string.IsNullOrWhiteSpace(rootActivity.Account))
                validationErrors.Add(new ValidationError(string.Format("{0} - Account must be provided.", rootActivity.Title), 0));

            // Matter and From read as null when unset, and IsNullOrWhiteSpace treats null as
            // blank, so they fail the same way as empty text.
            if (string.IsNullOrWhiteSpace(rootActivity.Matter))
                validationErrors.Add(new ValidationError(string.Format("{0} - Matter must be provided.", rootActivity.Title), 0));

            if (string.IsNullOrWhiteSpace(rootActivity.From))
                validationErrors.Add(new ValidationError(string.Format("{0} - From must be provided.", rootActivity.Title), 0));

            // Broadcast is rejected on its own, so any broadcast activity fails validation, and
            // the combination checks below can add further messages for the same activity; for
            // example, Broadcast together with Automatic yields two errors.
            if(rootActivity.Broadcast)                
                validationErrors.Add(new ValidationError(string.Format("{0} - Broadcast cannot be used.", rootActivity.Title), 0));

            if (rootActivity.Broadcast && rootActivity.Automatic)
                validationErrors.Add(new ValidationError(string.Format("{0} - Broadcast cannot be used in conjunction with Automatic.", rootActivity.Title), 0));

            // The null check on UserAttribute comes first, so Attribute is read only from a
            // non-null object.
            if (rootActivity.Broadcast && rootActivity.UserAttribute != null && !string.IsNullOrEmpty(rootActivity.UserAttribute.Attribute))
                validationErrors.Add(new ValidationError(string.Format("{0} - Broadcast cannot be used in conjunction with User Attribute.", rootActivity.Title), 0));

            if (rootActivity.Broadcast && !string.IsNullOrEmpty(rootActivity.UserName))
                validationErrors.Add(new ValidationError(string.Format("{0} - Broadcast cannot be used in conjunction with User Name.", rootActivity.Title), 0));

            // This rule holds with or without Broadcast: a directly named user and a user
            // attribute cannot both be given.
            if (!string.IsNullOrEmpty(rootActivity.UserName) && rootActivity.UserAttribute != null && !string.IsNullOrEmpty(rootActivity.UserAttribute.Attribute))
                validationErrors.Add(new ValidationError(string.Format("{0} - User Attribute cannot be used in conjunction with User Name.", rootActivity.Title), 0));

            // An empty collection means the activity passed; the caller decides how any errors are
            // reported.
            return validationErrors;
        }
    }
}
