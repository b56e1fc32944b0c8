/*
 * Updates attributes on the data-driven object behind a workflow instance, such as a case, a
 * client or another entity, either directly or by sending each resolved user a request. When
 * Broadcast is off and both a Value and at least one attribute are configured,
 * ContinueAfterUserResolveSafe applies the value at once through UpdateSourceObject and closes the
 * activity. Otherwise it issues one request per user and returns Executing;
 * UpdateSourceObjectConfirmed then handles the queued reply, reloads the object into
 * SourceObjectBroker and closes. A Value beginning with "=" is a formula: CalculateValue replaces
 * quoted attribute names in it with values from the object or from the workflow instance
 * attributes, then evaluates it with CalculationEngine according to the target attribute's current
 * value type.
 */
namespace CMS.Ui.Workflow.Activities
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.Runtime;


    using CMS.Business.Case;
    using CMS.Business.Client;
    using CMS.Business.DataDriven;
    using CMS.Business.DataDriven.Archive;
    using CMS.Business.DataDriven.Case;
    using CMS.Business.Notification;
    using CMS.Business.Tag.Language;
    using CMS.Business.User;
    using CMS.Business.Util;
    using CMS.Business.Workflow;
    using CMS.Business.Workflow.Activities;
    using CMS.Business.Workflow.Requests;
    using CMS.Cache;
    using CMS.Config;
    using CMS.Ui.Workflow.Editors;

    [ToolboxItem(typeof(System.Workflow.ComponentModel.Design.ActivityToolboxItem))]
    [Designer(typeof(DataDrivenUpdateActivityDesigner))]
    [ActivityValidator(typeof(DataDrivenUpdateActivityValidatorV2))]
    public class DataDrivenUpdateActivityV2 : AActivityV2
    {
        #region Designer properties.

        /// <summary>
        /// These three properties use the Metadata option, so their values belong to the designed
        /// workflow definition rather than to each running instance.
        /// </summary>
        public static readonly DependencyProperty AttributesProperty = DependencyProperty.Register("Attributes", typeof(BranchAttributeCollection), typeof(DataDrivenUpdateActivityV2), new PropertyMetadata(DependencyPropertyOptions.Metadata));
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(String), typeof(DataDrivenUpdateActivityV2), new PropertyMetadata(DependencyPropertyOptions.Metadata));
        public static readonly DependencyProperty MandatoryProperty = DependencyProperty.Register("Mandatory", typeof(bool), typeof(DataDrivenUpdateActivityV2), new PropertyMetadata(DependencyPropertyOptions.Metadata));

        /// <summary>
        /// Attributes to change. Together with a non-empty Value and Broadcast off, they are
        /// updated automatically; otherwise they are passed into every user request.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof(DataDrivenAttributeSelectionTypeEditor), typeof(UITypeEditor))]
        [Category("Information")]
        [Browsable(true)]
        [Description("Please specify the attributes that you would like to update.")]
        [DefaultValue("")]
        public BranchAttributeCollection Attributes
        {
            get
            {
                return (BranchAttributeCollection)GetValue(AttributesProperty);
            }
            set
            {
                SetValue(AttributesProperty, value);
            }
        }

        /// <summary>
        /// The text can be a literal, the keyword DefaultValue (spaces and case are ignored), or a
        /// formula starting with "=". An empty Value always takes the request path.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof(TextTypeEditor), typeof(UITypeEditor))]
        [Category("Information")]
        [Browsable(true)]
        [Description("Please specify the value that will be applied to the attribute. This is only valid if a single attribute has been selected. An empty value will result in the associated user being prompted for a value at runtime")]
        [DefaultValue("")]
        public String Value
        {
            get
            {
                return (String)GetValue(ValueProperty);
            }
            set
            {
                SetValue(ValueProperty, value);
            }
        }
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Information")]
        [Browsable(true)]
        [Description("This determines if it is mandatory for the user to make a change to the object.")]
        [DefaultValue("")]
        public bool Mandatory
        {
            get
            {
                // A missing metadata value reads as false rather than throwing on conversion.
                object _value = GetValue(MandatoryProperty);

                return _value != null && Convert.ToBoolean(_value);
            }
            set
            {
                SetValue(MandatoryProperty, value);

            }
        }

        #endregion

        [Browsable(false)]
        public override string Category
        {
            get
            {
                return "Forms";
            }
        }

        [Browsable(false)]
        public override List<Type> Ancestry
        {
            // Adds the first activity version to the base list, so code that checks ancestry
            // treats this activity as related to it.
            get
            {
                List<Type> types = base.Ancestry;
                types.Add(typeof(DataDrivenUpdateActivity));
                return types;
            }
        }

        public DataDrivenUpdateActivityV2()
        {
            this.InitializeComponent();
        }
        public override bool IsEnabled
        {
            get { return CMSConfigurationSettings.GetConfigBoolean("cms.workflow.ddupdate.activity", true); }
        }
        public override bool IsSupported(IDDInfoDescriptor sourceObject, ref List<String> message)
        {
            return true;
        }

        protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {
            // Any exception is logged and the activity closes instead of faulting the workflow.
            try
            {
                return ContinueAfterUserResolveSafe(context);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return ActivityExecutionStatus.Closed;
            }
        }
        /// <summary>
        /// Returns Closed when the activity is finished and Executing while it waits for at least
        /// one confirmed request on its queue.
        /// </summary>
        private ActivityExecutionStatus ContinueAfterUserResolveSafe(ActivityExecutionContext context)
        {
            List<IUserInfo> userInfos = this.Users;

            // With no resolved users nothing can be requested, and the automatic path also needs
            // userInfos[0] for tracking, so the activity ends here.
            if (userInfos == null || userInfos.Count == 0)
                return ActivityExecutionStatus.Closed;

            WorkflowInstanceData workflowInstanceData = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);

            if (workflowInstanceData == null)
                return ActivityExecutionStatus.Closed;

            // Automatic path. The validator rejects Broadcast combined with Value and Attributes,
            // so this condition matches the configured automatic update. The boolean result of
            // UpdateSourceObject is ignored, and failures are tracked against the first user and
            // logged, but the activity closes either way.
            if (!this.Broadcast && !String.IsNullOrEmpty(this.Value) && Attributes != null && Attributes.Collection.Length > 0)
            {
                try
                {
                    UpdateSourceObject(workflowInstanceData.SourceObject, workflowInstanceData, userInfos[0]);
                }
                catch (Exception ex)
                {
                    this.TrackData(new UserActionTrackData(userInfos[0], this.Name, this.Title, ex.Message));
                    CMSLogger.Logger.Error(ex);
                }
                return ActivityExecutionStatus.Closed;
            }

            // Title and description are substituted in a single call, and the result is read back
            // by position: index 0 is the title and index 1 is the description.
            List<String> items = new List<String>() { this.Title, this.Description };
            items = DocumentLibraryUtil.Instance.TextSubstitution(workflowInstanceData.SourceObject, items);
            String title = items[0];
            String description = items[1];

            // The tracking message depends on broadcastId rather than the Broadcast flag. -1
            // records a request by the first user, and any other id records a broadcast on behalf
            // of the instance owner.
            if (this.broadcastId == -1)
            {
                this.TrackData(new UserActionTrackData(userInfos[0], this.Name, title, String.Format("Requesting attribute update for '{0}' by {1}.", title, userInfos[0].FriendlyName)));
            }
            else
            {
                this.TrackData(new UserActionTrackData(workflowInstanceData.InstanceOwner, this.Name, title, String.Format("Broadcasting request for attribute update for '{0}' to '{1}' users.", title, User)));
            }

            foreach (IUserInfo userInfo in userInfos)
            {
                // Each user gets a separate request with a fresh id, carrying the source object,
                // the broadcast settings, the attributes and Mandatory.
                IActivityRequestInfo activityRequestInfo = new DataDrivenUpdateActivityRequestInfo(
                    UidGenerater.Instance.Next,
                    title,
                    this.WorkflowInstanceId,
                    workflowInstanceData.SourceObject,
                    this.Broadcast,
                    this.broadcastId,
                    userInfo,
                    this.Attributes
                    ,this.Mandatory
                );

                // A failed issue closes the activity immediately, even if requests were already
                // issued to earlier users in this loop.
                if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, activityRequestInfo, description))
                {
                    return ActivityExecutionStatus.Closed;
                }
                else
                {
                    // ConfirmRequest subscribes UpdateSourceObjectConfirmed to the request's
                    // queue. Any status other than Executing is returned at once, which stops the
                    // loop.
                    ActivityExecutionStatus result = this.ConfirmRequest(context, activityRequestInfo, new EventHandler<QueueEventArgs>(UpdateSourceObjectConfirmed));
                    if (result != ActivityExecutionStatus.Executing)
                    {
                        return result;
                    }

                }
            }

            return ActivityExecutionStatus.Executing;
        }
        /// <summary>
        /// Runs when a request reply arrives. The attribute change is not applied here: the handler
        /// reloads the current object and stores it in SourceObjectBroker. The first reply to
        /// arrive closes the activity, whichever of the issued requests it answers, and every path,
        /// including exceptions, closes the activity when the sender is a context.
        /// </summary>
        private void UpdateSourceObjectConfirmed(object sender, QueueEventArgs e)
        {
            try
            {
                ActivityExecutionContext context = sender as ActivityExecutionContext;

                WorkflowQueue queue = this.GetQueue(context, e.QueueName);
                if (queue == null)
                {
                    CMSLogger.Logger.Error("It was not possible to get the Queue " + e.QueueName);
                    context.CloseActivity();
                    return;
                }

                // The handler unsubscribes and the queue is removed before any further work, so
                // the same queue cannot trigger the handler a second time.
                queue.QueueItemAvailable -= new EventHandler<QueueEventArgs>(UpdateSourceObjectConfirmed);
                IActivityRequestInfo activityRequestInfo = queue.Dequeue() as IActivityRequestInfo;

                this.RemoveQueue(context, e.QueueName);

                if (activityRequestInfo == null)
                {
                    context.CloseActivity();
                    return;
                }

                WorkflowInstanceData workflowInstanceData = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
                if (workflowInstanceData == null)
                {
                    context.CloseActivity();
                    return;
                }

                IDataDrivenInfo obj = null;
                // The reload is chosen by descriptor type: cases through the case session, clients
                // through the client session, and everything else by model id and primary key.
                if (workflowInstanceData.SourceObject is ICaseInfoDescriptor)
                {
                    obj = DDCaseMgmtSession.Session.GetCaseByCaseID(workflowInstanceData.SourceObject.ID, null);
                }
                else if (workflowInstanceData.SourceObject is IClientInfoDescriptor)
                {
                    obj = ClientMgmtSessionSingleton.Session.GetClientByID(workflowInstanceData.SourceObject.ID);
                }
                else
                {
                    obj = EntityUtil.Instance.Session.FindByPrimaryKey(workflowInstanceData.SourceObject.ModelId, workflowInstanceData.SourceObject.ID);
                }

                if (obj != null)
                {
                    SourceObjectBroker.Broker.Set(obj);
                }

                context.CloseActivity();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                ActivityExecutionContext failedContext = sender as ActivityExecutionContext;
                if (failedContext != null)
                {
                    failedContext.CloseActivity();
                }
            }
        }

        /// <summary>
        /// Applies Value to every configured attribute on the brokered object, then persists the
        /// object through the session that matches its runtime type. Returns true when nothing was
        /// changed, false when the object is missing or the save fails, and otherwise the save
        /// result. The "Admin" user, or the given user if no Admin exists, performs the save and
        /// raises the event, while tracking is recorded against the given user.
        /// </summary>
        private bool UpdateSourceObject(IDDInfoDescriptor sourceObject, WorkflowInstanceData wid, IUserInfo userInfo)
        {
            IUserInfo userInfoSession = WorkflowInstanceDataManager.Instance.UserSession.GetUserByName("Admin");
            if (userInfoSession == null)
                userInfoSession = userInfo;

            IDataDrivenInfo dataDrivenInfo = SourceObjectBroker.Broker.Obtain(sourceObject);
            if (dataDrivenInfo == null)
                return false;

            bool hasBeenChanged = false;
            foreach (BranchAttribute ba in Attributes.Collection)
            {
                // An attribute that cannot be resolved on this object is skipped, and the
                // remaining attributes are still applied.
                IDataDrivenAttribute attribute = EntityUtil.GetAttribute(BranchAttribute.ResolveAttribute(ba.Attribute, dataDrivenInfo), dataDrivenInfo);
                if (attribute == null)
                {
                    continue;
                }
                object t = null;
                // Formula path. A null result from CalculateValue leaves the attribute unchanged
                // further down.
                if (!string.IsNullOrWhiteSpace(Value) && Value.StartsWith("="))
                {
                    t = CalculateValue(dataDrivenInfo, this.Value, attribute, wid.Attributes);
                }
                else
                {
                    ISqlTypeFactoryEx f = SqlTypeFactoryCache.Instance[attribute.Model] as ISqlTypeFactoryEx;
                    if (f != null)
                    {
                        // The model's type factory converts the text. The keyword, for example
                        // "Default Value" or "defaultvalue", is passed on as an empty string so
                        // the factory returns its default.
                        t = f.ToDefaultValue(string.Compare(this.Value.Replace(" ", string.Empty), "DefaultValue", true) == 0 ? string.Empty : this.Value);
                    }
                    else
                    {
                        // Without a factory, the attribute's current value serves as the type
                        // template for converting the text.
                        t = BranchComparison.ToValue(attribute.Value, Value);
                    }
                }
                // For user-typed attributes, anything computed above is replaced by the user whose
                // name equals the raw Value, so a formula is never used for them.
                if (attribute.Model.SqlClass.ClassName == "CMS.Business.DataDriven.Persistence.UserSqlTypeFactory,CMSDataDrivenServerLibrary")
                {
                    t = WorkflowInstanceDataManager.Instance.UserSession.GetUserByName(this.Value);
                }
                // A failed conversion or an unknown user yields null and leaves the attribute
                // untouched.
                if (t == null)
                {
                    continue;
                }
                attribute.Value = t;
                hasBeenChanged = true;
                continue;

            }
        
            // When no attribute changed, nothing is saved, tracked or fired, and true is returned.
            if (!hasBeenChanged)
            {// nothing was applied so nothing to update
                return true;
            }
            bool updated = false;
            ICaseInfo caseInfo = dataDrivenInfo as ICaseInfo;
            // On a successful save, each branch fires an UPDATE event with a descriptor of the
            // matching kind and the ID of the session user.
            if (caseInfo != null)
            {
                updated = DDCaseMgmtSession.Session.Update(ref caseInfo, userInfoSession);

                if (updated)
                    WorkflowInstanceDataManager.Instance.EventSession.Fire(new ObjectEventArgs(NotificationClass.CASE, NotificationType.UPDATE, new CaseInfoDescriptor(caseInfo as IDataDrivenCaseInfo), userInfoSession.ID));
            }
            else
            {
                IClientInfo clientInfo = dataDrivenInfo as IClientInfo;
                if (clientInfo != null)
                {
                    updated = ClientMgmtSessionSingleton.Session.UpdateClient(ref clientInfo, userInfoSession);

                    if (updated)
                    {
                        // The client descriptor needs the client's unique id, which is parsed from
                        // the client info.
                        Guid clientObjectGuid = EntityUtil.ParseClientUniqueId(clientInfo);
                        WorkflowInstanceDataManager.Instance.EventSession.Fire(new ObjectEventArgs(NotificationClass.CLIENT, NotificationType.UPDATE, new ClientInfoDescriptor(clientInfo, clientObjectGuid), userInfoSession.ID));
                    }
                }
                else
                {
                    updated = EntityUtil.Instance.Session.Update(ref dataDrivenInfo);

                    if (updated)
                        WorkflowInstanceDataManager.Instance.EventSession.Fire(new ObjectEventArgs(dataDrivenInfo.ModelId, NotificationType.UPDATE, new DataDrivenEntityInfoDescriptor(dataDrivenInfo), userInfoSession.ID));
                }
            }

            // Only the saved outcome is tracked. The early returns above record nothing.
            if (updated)
                this.TrackData(new UserActionTrackData(userInfo, this.Name, this.Title, String.Format("Attributes of '{0}' updated by '{1}'.", sourceObject.Name, userInfo.FriendlyName)));
            else
                this.TrackData(new UserActionTrackData(userInfo, this.Title, String.Format("It was not possible to update the Attributes of '{0}'.", sourceObject.Name)));

            return updated;
        }

        /// <summary>
        /// Example: the formula "=qAmountq + 1", where q is one of the QUOTATIONS characters,
        /// becomes "\"10\" + 1" when the object's Amount is 10 (numbers are quoted too). It is then
        /// evaluated by the engine method that matches the target attribute's current value type.
        /// Returns null only on an unexpected error, which the caller treats as "skip".
        /// </summary>
        private object CalculateValue(IDataDrivenInfo ddInfo, string formula, IDataDrivenAttribute ddAttribute, ConcurrentDictionary<string, string> attributes)
        {
            // check for possible attributes in the formula
            // for each replace the message
            // calculate the result and return it
            try
            {
                string origFormula = formula;
                // Text without a leading "=", or the single character "=", is converted as a plain
                // value.
                if (!formula.StartsWith("=") || !(formula.Length > 1))
                {
                    return BranchComparison.ToValue(ddAttribute.Value, formula);
                }
                formula = formula.Substring(1, formula.Length - 1);
                StringBuilder sb = new StringBuilder();
                foreach (char c in SpecialTagConstants.QUOTATIONS)
                {
                    sb.Append(c);
                }
                // A token is one or more letters, digits, spaces, underscores, dots or colons
                // between two quotation characters, matched case-insensitively.
                string reg = string.Format("[{0}][a-z0-9 _\\.:]+[{0}]", sb.ToString());
                Regex r = new Regex(reg, RegexOptions.Singleline | RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout);
                MatchCollection matches = r.Matches(formula);

                reg = string.Format("[{0}]{{0}}[{0}]", sb.ToString());
                foreach (Match m in matches)
                {
                    // The name is the token without its two delimiters.
                    string name = m.Value.Substring(1, m.Value.Length - 2);
                    // An attribute on the object takes precedence. The workflow instance
                    // attributes are consulted only when the object has no attribute of that name.
                    IDataDrivenAttribute tmpAttribute = ddInfo[name];
                    string value = null;
                    if (tmpAttribute == null)
                    {
                        if (!attributes.ContainsKey(name))
                        {
                            CMSLogger.Logger.WarnFormat("Attribute '{0}' not found. ", name);
                            continue;
                        }
                        value = ToCalculationString(attributes[name]);
                    }
                    else
                    {
                        value = ToCalculationString(tmpAttribute);
                    }

                    // An empty result, for example from an object attribute holding a string, bool
                    // or null, leaves the token in the formula and logs a warning.
                    if (string.IsNullOrEmpty(value))
                    {
                        CMSLogger.Logger.WarnFormat("Attribute '{0}' not found. ", name);
                        continue;
                    }

                    // Replaces every occurrence of the token, case-insensitively, so a repeated
                    // name is substituted in one pass.
                    formula = new Regex(m.Value, RegexOptions.Singleline | RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout).Replace(formula, value);
                }

                try
                {


                    // decimal.ToInt32 truncates toward zero, so a result of 7.9 stored in an int
                    // attribute becomes 7.
                    if (ddAttribute != null && ddAttribute.Value is int)
                    {
                        return decimal.ToInt32(CalculationEngine.Instance.Calculate(formula));
                    }
                    else if (ddAttribute != null && ddAttribute.Value is decimal)
                    {
                        return CalculationEngine.Instance.Calculate(formula);
                    }
                    else if (ddAttribute != null && ddAttribute.Value is DateTime)
                    {
                        return CalculationEngine.Instance.CalculateDate(formula);
                    }
                    else if (ddAttribute != null && ddAttribute.Value is bool)
                    {
                        return CalculationEngine.Instance.CalculateBoolean(formula);
                    }
                    else if (ddAttribute != null && ddAttribute.Value is string)
                    {
                        return CalculationEngine.Instance.CalculateText(formula);
                    }
                    else
                    {
                        // For any other value type, the numeric result is converted through its
                        // text using the current value as the type template.
                        return BranchComparison.ToValue(ddAttribute.Value, CalculationEngine.Instance.Calculate(formula).ToString());
                    }
                }
                catch (Exception)
                {
                    // If evaluation fails, the original formula, including "=", is converted as
                    // plain text instead.
                    return BranchComparison.ToValue(ddAttribute.Value, origFormula);
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return null;
            }
        }
        /// <summary>
        /// Workflow variable text is parsed into a typed value first, so dates get the same UTC
        /// formatting as date attributes. Everything else is prepared by the engine and wrapped in
        /// double quotes.
        /// </summary>
        protected String ToCalculationString(string variable)
        {
            object value = VariableFactory.FromText(variable);
            if (value is DateTime)
            {
                return ToCalculationString((DateTime)value);
            }
            else
            {
                return String.Format("\"{0}\"", CalculationEngine.Prepare(Convert.ToString(value)));
            }
        }

        /// <summary>
        /// Returns an empty string for values that IsValidValue rejects, which CalculateValue
        /// treats as "not found".
        /// </summary>
        protected String ToCalculationString(IDataDrivenAttribute ddAttribute)
        {

            if (!IsValidValue(ddAttribute))
            {
                return String.Empty;
            }

            if (ddAttribute.Value is DateTime)
            {
                return ToCalculationString((DateTime)ddAttribute.Value);
            }
            else
            {
                return String.Format("\"{0}\"", CalculationEngine.Prepare(Convert.ToString(ddAttribute.Value)));
            }
        }

        /// <summary>
        /// Normalises to UTC before formatting: UTC values are used as they are, local values are
        /// converted, and values of unspecified kind are treated as already UTC. At midnight an
        /// explicit time is inserted before the closing quote, so a formatted "\"X\"" becomes "\"X
        /// 00:00:00\"". For local values this happens only when the converted UTC time is also
        /// midnight.
        /// </summary>
        protected String ToCalculationString(DateTime dateTime)
        {
            String value = String.Empty;
            if (DateTimeUtil.IsUtcKind(dateTime))
            {
                value = String.Format("\"{0}\"", DateTimeUtil.ToString(dateTime, false));
            }
            else if (DateTimeUtil.IsLocalKind(dateTime))
            {
                value = String.Format("\"{0}\"", DateTimeUtil.ToString(DateTimeUtil.ToUtcDT(dateTime), false));
            }
            else
            {
                value = String.Format("\"{0}\"", DateTimeUtil.ToString(DateTimeUtil.AsUtcDt(dateTime), false));
            }

            if (dateTime == dateTime.Date && (!DateTimeUtil.IsLocalKind(dateTime) || DateTimeUtil.ToUtcDT(dateTime).TimeOfDay == TimeSpan.Zero))
            {
                value = value.Insert(value.Length - 1, " 00:00:00");
            }
            return value;
        }

        /// <summary>
        /// Only numeric primitive types and DateTime qualify. Strings, bools and null are rejected.
        /// </summary>
        protected bool IsValidValue(IDataDrivenAttribute attribute)
        {
            if (attribute == null || attribute.Value == null)
            {
                return false;
            }

            return
              attribute.Value is Double ||
              attribute.Value is Decimal ||
              attribute.Value is Int16 ||
              attribute.Value is Int32 ||
              attribute.Value is Int64 ||
              attribute.Value is float ||
              attribute.Value is UInt16 ||
              attribute.Value is UInt32 ||
              attribute.Value is UInt64 ||
              attribute.Value is DateTime;
        }

        /// <summary>
        /// Defaults for a newly placed activity: Title and toolboxName set to "Attribute Update",
        /// an empty Value (so the request path applies), and Mandatory set to true.
        /// </summary>
        private void InitializeComponent()
        {

            this.Title = this.toolboxName = "Attribute Update";
            this.Value = String.Empty;
            this.Mandatory = true;
        }
    }
}
