/*
 * Applies values to the attributes of a case or client from inside a workflow, either directly
 * from a configured Value or by asking a user to make the change. Execute first makes sure a user
 * is known; ContinueAfterUserResolve then loads the instance data and picks a path. When both
 * Value and attributes are set, UpdateSourceObject writes and saves the values and the activity
 * closes at once. Otherwise a request is issued and the activity waits through ConfirmRequest. A
 * Value starting with '=' goes through CalculateValue, which replaces quoted attribute names with
 * values from ToCalculationString before the CalculationEngine evaluates the text.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;
using System.Text;
using System.Text.RegularExpressions;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel.Design;

using CMS.Config;
using CMS.Business.Case;
using CMS.Business.User;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using CMS.Business.Workflow.Requests;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.Client;
using CMS.Business.Tag.Language;
using CMS.Business.Util;
using CMS.Ui.Workflow.Editors;

using Document = Aspose.Words.Document;

namespace CMS.Ui.Workflow.Activities
{
    [ToolboxItem(typeof(ActivityToolboxItem))]
    [ActivityValidator(typeof(DataDrivenUpdateActivityValidator))]
    [Designer(typeof(DataDrivenUpdateActivityDesigner))]
    public partial class DataDrivenUpdateActivity : AActivity
    {
        /// <summary>
        /// Backing store for Attributes; the `new` keyword hides an inherited member of the same
        /// name.
        /// </summary>
        public new readonly static DependencyProperty AttributesProperty = DependencyProperty.Register("Attributes", typeof(BranchAttributeCollection), typeof(DataDrivenUpdateActivity), new PropertyMetadata(DependencyPropertyOptions.Metadata));

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof(DataDrivenAttributeSelectionTypeEditor), typeof(UITypeEditor))]
        [Category("Information"), Browsable(true)]
        [Description("Please specify the attributes that you would like to update.")]
        [DefaultValue("")]
        public new BranchAttributeCollection Attributes
        {
            // Yields null when nothing has been stored, which IsSupported,
            // ContinueAfterUserResolve and the validator check for.
            get { return (BranchAttributeCollection)base.GetValue(AttributesProperty); }
            set { base.SetValue(AttributesProperty, value); }
        }
        /// <summary>
        /// Backing store for Value, the literal or '='-prefixed formula applied by
        /// UpdateSourceObject.
        /// </summary>
        public readonly static DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(string), typeof(DataDrivenUpdateActivity), new PropertyMetadata(DependencyPropertyOptions.Metadata));

        /// <summary>
        /// This is dedicated for single attribute updates only.
        /// If a '=' is added as the first character the text will be evaluated as a mathematical expression.
        /// Attributes can be used as variables in the expression.
        /// eg. If the case is CaseId:10001 and the expression is '="caseid" + 1' the resulting value will be 10002.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof(TextTypeEditor), typeof(UITypeEditor))]
        [Category("Information"), Browsable(true)]
        [Description("Please specify the value that will be applied to the attribute. This is only valid if a single attribute has been selected. An empty value will result in the associated user being prompted for a value at runtime")]
        [DefaultValue("")]
        public string Value
        {
            get { return (string)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public readonly static DependencyProperty MandatoryProperty = DependencyProperty.Register("Mandatory", typeof(bool), typeof(DataDrivenUpdateActivity), new PropertyMetadata(DependencyPropertyOptions.Metadata));

        /// <summary>
        /// This determines if it is mandatory for the user to make a change to the object.
        /// It is normally expected that a change be required that is why this defaults to true.
        /// However there are scenarios where the user is asked only to confirm that the object is in the required state.
        /// </summary>
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Information"), Browsable(true)]
        [Description("This determines if it is mandatory for the user to make a change to the object.")]
        [DefaultValue("")]
        public bool Mandatory
        {
            get
            {
                // With no stored value the getter reports false; otherwise the stored object is
                // converted to a bool.
                object value = GetValue(MandatoryProperty);
                if (value == null)
                    return false;
                return Convert.ToBoolean(value);
            }
            set { SetValue(MandatoryProperty, value); }
        }

        /// <summary>
        /// InitializeComponent sets the defaults: toolbox name and title "Attribute Update", an
        /// empty Value and Mandatory true.
        /// </summary>
        public DataDrivenUpdateActivity()
        {
            InitializeComponent();
        }

        #region Overrides of AActivity

        public override bool IsEnabled
        {
            // Read from configuration on each access, with true passed as the fallback.
            get { return CMSConfigurationSettings.GetConfigBoolean("cms.workflow.ddupdate.activity", true); }
        }

        /// <summary>
        /// With no attributes selected, the activity fits any case or client descriptor. Once
        /// attributes are selected, only the dependency of the first one is checked against the
        /// descriptor, and a mismatch adds a message and returns false. Descriptors that are
        /// neither case nor client are accepted when attributes are set.
        /// </summary>
        public override bool IsSupported(IDDInfoDescriptor sourceObject, ref List<string> message)
        {
            if (Attributes == null || Attributes.Collection == null || Attributes.Collection.Length == 0)
            {
                return sourceObject is CaseInfoDescriptor || sourceObject is ClientInfoDescriptor;
            }

            // Later attributes in the collection are not checked here.
            if (sourceObject is CaseInfoDescriptor && Attributes.Collection[0].Dependency != BranchAttribute.DependencyType.Case)
            {
                message.Add(string.Format("{0} - Attribute '{1}' is not compatible with a Case", ToolboxName, Attributes.Collection[0].Attribute));
                return false;
            }
            else if (sourceObject is ClientInfoDescriptor && Attributes.Collection[0].Dependency != BranchAttribute.DependencyType.Client)
            {
                message.Add(string.Format("{0} - Attribute '{1}' is not compatible with a Client", ToolboxName, Attributes.Collection[0].Attribute));
                return false;
            }

            return true;
        }

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext context)
        {
            // When no user is known yet, the user is requested, and the workflow resumes through
            // ContinueAfterUserResolve.
            IUserInfo userInfo = WorkflowInstanceDataManager.Instance.GetUser(this);
            if (userInfo == null) return RequestUserResolve(context);
            return ContinueAfterUserResolve(context);
        }

        protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {
            // The user is looked up again because this method is also reached after a resolve
            // request; if the user is still missing, the activity cancels rather than closing.
            IUserInfo userInfo = WorkflowInstanceDataManager.Instance.GetUser(this);
            
            if (userInfo == null)
            {
                CMSLogger.Logger.Error("The user is still not available.");
                return ActivityExecutionStatus.Canceling;
            }

            // Without instance data there is no source object to work on, so the activity closes
            // and changes nothing.
            WorkflowInstanceData ingredient = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
            if (ingredient == null)
            {
                return ActivityExecutionStatus.Closed;
            }

            // Direct path: a configured Value plus at least one attribute needs no user input, so
            // the update runs at once and the activity closes. The value returned by
            // UpdateSourceObject is ignored here.
            if (!string.IsNullOrEmpty(Value) && Attributes != null && Attributes.Collection.Length > 0)
            {
                UpdateSourceObject(ingredient.SourceObject, userInfo);
                return ActivityExecutionStatus.Closed;
            }

            //generate request
            TrackData(new UserActionTrackData(ingredient.InstanceOwner, Title, string.Format("Requesting attribute update for '{0}' by '{1}'.", ingredient.SourceObject.Name, userInfo.FriendlyName)));
            // The request carries the selected attributes and the Mandatory flag. An empty Value
            // reaches this point and leads to the user being prompted.
            IActivityRequestInfo requestInfo = new DataDrivenUpdateActivityRequestInfo(UidGenerater.Instance.Next, Title, WorkflowInstanceId, ingredient.SourceObject, userInfo, Attributes, Mandatory);
            // If the request cannot be issued, the activity closes instead of waiting for a reply
            // that will never come.
            if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, requestInfo)) return ActivityExecutionStatus.Closed;
            // ConfirmRequest supplies the status that keeps the activity waiting for the reply.
            return ConfirmRequest(context, requestInfo);
        }

        /// <summary>
        /// Returns false only when the case or client cannot be loaded or the descriptor type is
        /// unsupported. It returns true even when no attribute changed or saving failed; the
        /// outcome of the save is recorded only through TrackData.
        /// </summary>
        private bool UpdateSourceObject(IDDInfoDescriptor sourceObject, IUserInfo userInfo)
        {
            if (sourceObject is ICaseInfoDescriptor)
            {
                IDataDrivenCaseInfo ddCaseInfo = SourceObjectBroker.Broker.Obtain<IDataDrivenCaseInfo>(sourceObject);
                if (ddCaseInfo == null)
                    return false;

                bool updateRequired = false;
                foreach (BranchAttribute attr in Attributes.Collection)
                {
                    // Selected attributes that the case does not have are skipped.
                    IDataDrivenAttribute ddAttr = EntityUtil.GetAttribute(attr.Attribute, ddCaseInfo);
                    if (ddAttr == null) continue;
                    // A '=' prefix sends Value through CalculateValue. Any other text is converted
                    // by BranchComparison.ToValue using the attribute's current value. A null
                    // result leaves that attribute untouched.
                    object value = !string.IsNullOrEmpty(Value) && Value.StartsWith("=") ? CalculateValue(ddCaseInfo, Value, ddAttr) : BranchComparison.ToValue(ddAttr.Value, Value);
                    if (value == null) continue;
                    // Values are changed in memory only. A single save follows once all attributes
                    // are processed, and only when at least one of them changed.
                    ddAttr.Value = value;
                    updateRequired = true;
                }

                if (updateRequired)
                {
                    ICaseInfo caseInfo = ddCaseInfo as ICaseInfo;

                    // Update takes the case by ref, so the ICaseInfo-typed local is needed rather
                    // than the data-driven reference.
                    if (DDCaseMgmtSession.Session.Update(ref caseInfo, userInfo))
                    {
                        TrackData(new UserActionTrackData(userInfo, Title, string.Format("Attributes of '{0}' updated by '{1}'.", sourceObject.Name, userInfo.FriendlyName)));
                    }
                    else
                    {
                        TrackData(new UserActionTrackData(userInfo, Title, string.Format("It was not possible to update the Attributes of '{0}'.", sourceObject.Name)));
                    }
                }

                return true;
            }
            else if (sourceObject is IClientInfoDescriptor)
            {
                // Clients are loaded afresh by ID rather than through the broker used for cases.
                ClientInfo clientInfo = ClientMgmtSessionSingleton.Session.GetClientByID(sourceObject.ID) as ClientInfo;
                if (clientInfo == null)
                    return false;

                bool updateRequired = false;
                foreach (BranchAttribute attr in Attributes.Collection)
                {
                    // The AttributePairs key check skips attributes the client does not have, so
                    // the indexer below only reads present keys.
                    if (!clientInfo.AttributePairs.ContainsKey(attr.Attribute)) continue;
                    
                    DataDrivenAttribute ddAttr = clientInfo.AttributePairs[attr.Attribute] as DataDrivenAttribute;

                    object value = !string.IsNullOrEmpty(Value) && Value.StartsWith("=") ? CalculateValue(clientInfo, Value, ddAttr) : BranchComparison.ToValue(ddAttr.Value, Value);
                    if (value == null) continue;
                    ddAttr.Value = value;
                    updateRequired = true;

                    CMSLogger.Logger.Error(string.Format("    Updating Client.{0} to {1}", attr.Attribute, value.ToString()));
                }

                if (updateRequired)
                {
                    IClientInfo client = clientInfo;
                    // UpdateClient takes the client by ref, hence the IClientInfo-typed local.
                    if (ClientMgmtSessionSingleton.Session.UpdateClient(ref client, userInfo))
                    {
                        TrackData(new UserActionTrackData(userInfo, Title, string.Format("Attributes of '{0}' updated by '{1}'.", sourceObject.Name, userInfo.FriendlyName)));
                    }
                    else
                    {
                        TrackData(new UserActionTrackData(userInfo, Title, string.Format("It was not possible to update the Attributes of '{0}'.", sourceObject.Name)));
                    }
                }

                return true;
            }

            // Any other descriptor type is reported in the tracking data, and nothing is updated.
            TrackData(new UserActionTrackData(userInfo, Title, string.Format("The SourceObject '{0}' does not support automatic attribute update.", sourceObject.Name)));
            return false;
        }

        /// <summary>
        /// Calculate the resulting value of the formula.
        /// Calculation uses the CalculationEngine. 
        /// I.e. 
        ///     - A single '=' preceeding a 'Value' will be considered a mathematical expression.
        /// </summary>
        private object CalculateValue(IDataDrivenInfo ddInfo, string formula, IDataDrivenAttribute ddAttribute)
        {
            try
            {
                //Do simple value first (just in case formula doesn't work)
                string original = formula;

                // A lone "=" is not treated as a formula; it falls through to the plain conversion
                // at the end.
                if (formula.StartsWith("=") && formula.Length > 1)
                {
                    formula = formula.Substring(1, formula.Length - 1);

                    //Swap elements with name to elements with values
                    StringBuilder sb = new StringBuilder();
                    // Every character in QUOTATIONS goes into one character class, so any of them
                    // may open or close a name, and the two ends need not match.
                    for (int i = 0; i < SpecialTagConstants.QUOTATIONS.Length; i++) sb.Append(SpecialTagConstants.QUOTATIONS[i]);
                    // Names may hold only letters, digits, spaces, underscores, dots and colons,
                    // matched without regard to case.
                    string pattern = $"[{sb.ToString()}][a-z0-9 _\\.:]+[{sb.ToString()}]";
		            Regex regex = new Regex(pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout);
                    MatchCollection mc = regex.Matches(formula);
                    pattern = $"[{sb.ToString()}]{{0}}[{sb.ToString()}]";
                    foreach (Match match in mc)
                    {
                        // Strips one quote character from each end to get the lookup key, which
                        // may also be a special key understood by the indexer.
                        string key = match.Value.Substring(1, match.Value.Length - 2);

                        //Get the attribute that matches - this can include special keys
                        IDataDrivenAttribute dda = ddInfo[key];
                        // Unknown names stay in the formula unchanged, so the later evaluation may
                        // fail and fall back to the original text.
                        if (dda == null)
                        {
                            CMSLogger.Logger.WarnFormat("Attribute '{0}' not found. ", key);
                            continue;
                        }

                        //Ensure that we have a string representation of the value
                        string replacement = ToCalculationString(dda);
                        // Values that are not numeric or DateTime give an empty string and are
                        // left unreplaced, with the same warning as a missing attribute.
                        if (string.IsNullOrEmpty(replacement))
                        {
                            CMSLogger.Logger.WarnFormat("Attribute '{0}' not found. ", key);
                            continue;
                        }

                        // The matched text itself becomes the pattern, so every occurrence of that
                        // quoted name is replaced at once. Later matches of the same name then
                        // find nothing left to replace.
                        regex = new Regex(match.Value
                            , RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout);
                        formula = regex.Replace(formula, replacement);
                    }

                    //Calculate new value
                    try
                    {
                        // The engine's result is turned to text and converted using the target
                        // attribute's current value. If evaluation or conversion throws, the
                        // original '='-prefixed text is converted instead.
                        return BranchComparison.ToValue(ddAttribute.Value, CalculationEngine.Instance.Calculate(formula).ToString());
                    }
                    catch (Exception)
                    {
                        return BranchComparison.ToValue(ddAttribute.Value, original);
                    }
                }

                return BranchComparison.ToValue(ddAttribute.Value, formula);
            }
            catch (System.Exception err)
            {
                // Any other failure is logged and yields null, which makes UpdateSourceObject skip
                // this attribute.
                CMSLogger.Logger.Error(err);
                return null;
            }
        }

        /// <summary>
        /// Returns an empty string for values IsValidValue rejects. DateTime goes to the overload
        /// below, and numbers are converted with Convert.ToString, passed through
        /// CalculationEngine.Prepare and wrapped in double quotes.
        /// </summary>
        protected string ToCalculationString(IDataDrivenAttribute ddAttribute)
        {
            if (!IsValidValue(ddAttribute)) return string.Empty;

            if (ddAttribute.Value is DateTime)
                return ToCalculationString((DateTime)ddAttribute.Value);

            return $"\"{CalculationEngine.Prepare(Convert.ToString(ddAttribute.Value))}\"";
        }

        /// <summary>
        /// Dates are always written in UTC. Utc values are used as is, Local values are converted
        /// with ToUtcDT, and any other kind is taken as UTC through AsUtcDt. The result is wrapped
        /// in double quotes.
        /// </summary>
        protected string ToCalculationString(DateTime dateTime)
        {
            string value = string.Empty;
            if (DateTimeUtil.IsUtcKind(dateTime))
            {
                value = $"\"{DateTimeUtil.ToString(dateTime, false)}\"";
            }
            else if (DateTimeUtil.IsLocalKind(dateTime))
            {
                value = $"\"{DateTimeUtil.ToString(DateTimeUtil.ToUtcDT(dateTime), false)}\"";
            }
            else
            {
                value = $"\"{DateTimeUtil.ToString(DateTimeUtil.AsUtcDt(dateTime), false)}\"";
            }

            // For a value at midnight (for a Local value, only when its UTC conversion is also
            // midnight), " 00:00:00" is inserted just before the closing quote so the text always
            // carries a time.
            if (dateTime == dateTime.Date && (!DateTimeUtil.IsLocalKind(dateTime) || DateTimeUtil.ToUtcDT(dateTime).TimeOfDay == TimeSpan.Zero))
            {
                value = value.Insert(value.Length - 1, " 00:00:00");
            }

            return value;
        }

        /// <summary>
        /// Accepts only non-null double, decimal, short, int, long, float, ushort, uint, ulong or
        /// DateTime. Strings, bools, bytes and every other type are rejected.
        /// </summary>
        protected bool IsValidValue(IDataDrivenAttribute attribute)
        {
            if (attribute == null || attribute.Value == null)
                return false;

            if (attribute.Value is double ||
                attribute.Value is decimal ||
                attribute.Value is short ||
                attribute.Value is int ||
                attribute.Value is long ||
                attribute.Value is float ||
                attribute.Value is ushort ||
                attribute.Value is uint ||
                attribute.Value is ulong ||
                attribute.Value is DateTime)
                return true;
            else
                return false;
        }

        #endregion

        private void InitializeComponent()
        {
            this.Title = this.toolboxName = "Attribute Update";
            this.Value = string.Empty;
            this.Mandatory = true;
        }
    }

    /// <summary>
    /// Throws on a null manager or object or on any other activity type. It adds one error when a
    /// Value is set but no attribute is selected, mirroring the direct-update path in
    /// ContinueAfterUserResolve.
    /// </summary>
    public class DataDrivenUpdateActivityValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            if (manager == null)
            {
                throw new ArgumentNullException("manager");
            }
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }

            DataDrivenUpdateActivity activity = obj as DataDrivenUpdateActivity;
            if (activity == null)
            {
                throw new ArgumentException("This validator can only be used by the DataDrivenUpdateActivity", "obj");
            }

            ValidationErrorCollection validationErrors = base.Validate(manager, obj);

            if (!string.IsNullOrEmpty(activity.Value))
            {
                if (activity.Attributes == null || activity.Attributes.Collection.Length == 0)
                {
                    validationErrors.Add(new ValidationError(string.Format("{0} - Once a Value has been provided an Attribute must also be defined.", activity.Title), 0));
                }
            }

            return validationErrors;
        }
    }

    /// <summary>
    /// Adds nothing beyond the base designer except the theme below.
    /// </summary>
    [ActivityDesignerTheme(typeof(DataDrivenUpdateActivityTheme))]
    public class DataDrivenUpdateActivityDesigner : AActivityDesigner
    {
    }

    public class DataDrivenUpdateActivityTheme : ActivityDesignerTheme
    {
        /// <summary>
        /// Draws the activity with a diagonal gradient from WhiteSmoke to AntiqueWhite and a grey
        /// border.
        /// </summary>
        public DataDrivenUpdateActivityTheme(WorkflowTheme theme)
            : base(theme)
        {
            this.BackgroundStyle = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
            this.BackColorStart = System.Drawing.Color.WhiteSmoke;
            this.BackColorEnd = System.Drawing.Color.AntiqueWhite;
            this.BorderColor = System.Drawing.ColorTranslator.FromHtml("#8C8E8C");
        }
    }
}
