/*
 * Creates an accounts payment request for the workflow's source object once the activity's users
 * have been resolved. Designer-editable dependency properties hold the request settings, and each
 * getter supplies a fallback value when nothing is stored. At run time ContinueAfterUserResolve
 * hands off to a guarded worker. The worker gathers attachment documents, runs text substitution
 * over the text fields and parses the amount as currency. It then either issues a request to the
 * first resolved user and waits for confirmation, or builds a PaymentRequestPromptTarget and
 * commits it through the accounts requisition plugins; errors are logged and the activity closes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using System.ComponentModel;
using System.Drawing.Design;
using System.Workflow.Activities;
using System.Workflow.ComponentModel;

using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Doc;
using CMS.Business.Plugin;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Data.Workflow.Activities;
using CMS.Data.Workflow;
using CMS.Ui.Workflow.Editors;

using LANBEREX.Accounting.Interface.Constants;
using CMS.EvlaLin.Interface;
using CMS.Business.Workflow.Requests;
using System.Globalization;
using SelbeRa.SmartClient.Accounting.Interface.Data;
using LANBEREX.Accounting.Interface;

namespace CMS.Ui.Workflow.Activities
{
	/// <summary>
	/// A workflow activity which is used to create a Payment Request
    /// against the workflow's source object.
    /// Depending on the Prompt setting this either issues a request on the
    /// selected user or commits the Payment Request directly.
	/// </summary>
	[System.ComponentModel.ToolboxItem( typeof( System.Workflow.ComponentModel.Design.ActivityToolboxItem ) )]
	[System.Workflow.ComponentModel.Compiler.ActivityValidator( typeof( PaymentRequestValidator ) )]
	[System.ComponentModel.Designer( typeof( PaymentRequestActivityDesigner ) )]
    public class PaymentRequestActivity : AActivityV2
	{
        #region Prompt

        /// <summary>
        /// Gets or sets Prompt for Payment Request
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category( "Information" )]
        [Browsable( true )]
        [Description( "Determines whether to automatically create the Payment Request, or wait for user confirmation" )]
        [DefaultValue("")]
        public bool Prompt
        {
            get
            {
                // A null from the property store reads as true, so when no stored value exists the
                // activity asks the user instead of committing directly.
                object value = base.GetValue(PromptProperty);
                if (value == null) return true;
                return (bool)value;
            }
            set
            {
                base.SetValue(PromptProperty, value);
            }
        }
        /// <summary>
        /// The metadata for the Prompt property
        /// </summary>
        public static DependencyProperty PromptProperty = DependencyProperty.Register("Prompt", typeof(System.Boolean), typeof(PaymentRequestActivity));
        #endregion


        #region TaxInclusive

        /// <summary>
        /// Gets or sets TaxInclusive for Payment Request
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category( "Payment Request" )]
        [Browsable( true )]
        [Description( "Determines whether Tax Inclusive should be true or false" )]
        [DefaultValue("")]
        public bool TaxInclusive
        {
            get
            {
                // A null stored value is treated as tax inclusive; the value is passed unchanged
                // into the prompted request only, not onto the committed target.
                object value = base.GetValue(TaxInclusiveProperty);
                if (value == null) return true;
                return (bool)value;
            }
            set
            {
                base.SetValue(TaxInclusiveProperty, value);
            }
        }
        /// <summary>
        /// The metadata for the TaxInclusive property
        /// </summary>
        public static DependencyProperty TaxInclusiveProperty = DependencyProperty.Register("TaxInclusive", typeof(System.Boolean), typeof(PaymentRequestActivity));
        #endregion


        #region TaxCode

        /// <summary>
        /// Gets or sets TaxCode for Payment Request
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Editor(typeof(TaxCodeEditor), typeof(UITypeEditor))]
        [Category( "Payment Request" )]
        [Browsable( true )]
        [Description( "Determines Tax Code to be used" )]
        [DefaultValue("")]
        public string TaxCode
        {
            get
            {
                object value = base.GetValue(TaxCodeProperty);
                // A null stored value yields the literal fallback code "N-T", which the commit
                // path also uses if the property is explicitly set to null.
                if (value == null) return "N-T";
                return (string)value;
            }
            set
            {
                base.SetValue(TaxCodeProperty, value);
            }
        }
        /// <summary>
        /// The metadata for the TaxCode property
        /// </summary>
        public static DependencyProperty TaxCodeProperty = DependencyProperty.Register("TaxCode", typeof(System.String), typeof(PaymentRequestActivity));
        #endregion


        #region RequisitionType

        /// <summary>
        /// Gets or sets the type of Requisition for a Payment Request
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Editor(typeof(RequisitionTypeEditor), typeof(UITypeEditor))]
        [Category( "Payment Request" )]
        [Browsable( true )]
        [Description( "The type of Requisition for the Payment Request" )]
        public PaymentRequestTypeAggregate RequisitionType
        {
            get
            {
                object value = base.GetValue(RequisitionTypeProperty);
                // With nothing stored, a fresh aggregate is returned on every read, with type ID 0
                // and a fixed display name; changes made to that instance are not kept.
                if (value == null) return new PaymentRequestTypeAggregate(){PaymentRequestTypeID = 0, PaymentRequestTypeName = "New Disbursement Payment"};
                return (PaymentRequestTypeAggregate)value;
            }
            set
            {
                base.SetValue(RequisitionTypeProperty, value);
            }
        }
        /// <summary>
        /// The metadata for the RequisitionType property
        /// </summary>
        public static DependencyProperty RequisitionTypeProperty = DependencyProperty.Register("RequisitionType", typeof(PaymentRequestTypeAggregate), typeof(PaymentRequestActivity));
        #endregion

        #region Address

        /// <summary>
        /// Gets or sets the Address
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Payment Request")]
        [Browsable(true)]
        [Editor(typeof(TextTypeEditor), typeof(UITypeEditor))]
        [Description("The Address")]
        public string Address
        {
            get
            {
                object value = base.GetValue(AddressProperty);
                if (value == null) return string.Empty;
                return (string)value;
            }
            set
            {
                base.SetValue(AddressProperty, value);
            }
        }
        /// <summary>
        /// The metadata for the Address property
        /// </summary>
        public static DependencyProperty AddressProperty = DependencyProperty.Register("Address", typeof(System.String), typeof(PaymentRequestActivity));
        #endregion

        #region Amount

        /// <summary>
        /// Gets or Amount
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Payment Request")]
        [Browsable(true)]
        [Editor(typeof(TextTypeEditor), typeof(UITypeEditor))]
        [Description("The Amount of the Payment Request")]
        public string Amount
        {
            get
            {
                object value = base.GetValue(AmountProperty);
                // Amount is kept as text so it can hold substitution markers; it is expanded by
                // TextSubstitution and only then parsed as currency in the worker method.
                if (value == null) return "0";
                return (string)value;
            }
            set
            {
                base.SetValue(AmountProperty, value);
            }
        }
        /// <summary>
        /// The metadata for the Amount property
        /// </summary>
        public static DependencyProperty AmountProperty = DependencyProperty.Register("Amount", typeof(System.String), typeof(PaymentRequestActivity));
        #endregion

        #region RequiredOn

        /// <summary>
        /// Gets or sets the RequiredOn
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category( "Payment Request" )]
        [Browsable( true )]
        [Description( "The Date for Required On")]
        public DateTime RequiredOn
        {
            get
            {
                var value = base.GetValue(RequiredOnProperty);
                // Both null and DateTime.MinValue mean unset, and DateTime.Today is evaluated on
                // each read, so an unset date follows the day the activity actually runs.
                if (value == null || ((DateTime)value) == DateTime.MinValue ) return DateTime.Today;
                return (DateTime)value;
            }
            set
            {
                base.SetValue(RequiredOnProperty, value);
            }
        }
        /// <summary>
        /// The metadata for the RequiredOn property
        /// </summary>
        public static DependencyProperty RequiredOnProperty = DependencyProperty.Register("RequiredOn", typeof(System.DateTime), typeof(PaymentRequestActivity));
        #endregion

        #region HoldUntilReleased

        /// <summary>
        /// Gets or sets HoldUntilReleased for Payment Request
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Payment Request")]
        [Browsable(true)]
        [Description("Determines whether the Payment Request should Hold Until Released is true or false")]
        [DefaultValue("")]
        public bool HoldUntilReleased
        {
            get
            {
                object value = base.GetValue(HoldUntilReleasedProperty);
                if (value == null) return true;
                return (bool)value;
            }
            set
            {
                base.SetValue(HoldUntilReleasedProperty, value);
            }
        }
        /// <summary>
        /// The metadata for the HoldUntilReleased property
        /// </summary>
        public static DependencyProperty HoldUntilReleasedProperty = DependencyProperty.Register("HoldUntilReleased", typeof(System.Boolean), typeof(PaymentRequestActivity));
        #endregion


        #region BeingFor

        /// <summary>
        /// Gets or sets BeingFor
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Payment Request")]
        [Browsable(true)]
        [Editor(typeof(TextTypeEditor), typeof(UITypeEditor))]
        [Description("Being for")]
        public string BeingFor
        {
            get
            {
                object value = base.GetValue(BeingForProperty);
                if (value == null) return string.Empty;
                return (string)value;
            }
            set
            {
                base.SetValue(BeingForProperty, value);
            }
        }
        /// <summary>
        /// The metadata for the BeingFor property
        /// </summary>
        public static DependencyProperty BeingForProperty = DependencyProperty.Register("BeingFor", typeof(System.String), typeof(PaymentRequestActivity));
        #endregion

        #region PaymentTo

        /// <summary>
        /// Gets or sets Payment To
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Payment Request")]
        [Browsable(true)]
        [Editor(typeof(TextTypeEditor), typeof(UITypeEditor))]
        [Description("Payment to")]
        public string PaymentTo
        {
            get
            {
                object value = base.GetValue(PaymentToProperty);
                // Unlike Address and BeingFor, an unset PaymentTo stays null rather than becoming
                // an empty string, and that null is what goes into text substitution.
                if (value == null) return null;
                return (string)value;
            }
            set
            {
                base.SetValue(PaymentToProperty, value);
            }
        }
        /// <summary>
        /// The metadata for the PaymentTo property
        /// </summary>
        public static DependencyProperty PaymentToProperty = DependencyProperty.Register("PaymentTo", typeof(System.String), typeof(PaymentRequestActivity));
        #endregion

        #region AttachmentCollection

        /// <summary>
        /// Gets or sets the name of the document collection from where to obtain the documents to include.
        /// </summary>
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
        [RefreshProperties( RefreshProperties.Repaint )]
        [Category( "Payment Request" )]
        [Browsable( true )]
        [Editor(typeof(TextTypeEditor), typeof(UITypeEditor))]
        [Description("This is the name of the Collection used to identify the documents (Attachments)")]
        [DefaultValue("")]
        public string AttachmentCollection
        {
            get
            {
                object value = base.GetValue( AttachmentCollectionProperty );
                // An empty collection name makes the worker attach the source object itself,
                // provided that object is a document.
                if ( null == value )
                    return string.Empty;
                // Convert.ToString is used here instead of a direct cast, so the getter returns
                // the stored value's string form.
                return Convert.ToString( value );
            }
            set
            {
                base.SetValue( AttachmentCollectionProperty, value );
            }
        }
        /// <summary>
        /// The metadata for the Attachments property
        /// </summary>
        public static DependencyProperty AttachmentCollectionProperty = DependencyProperty.Register("AttachmentCollection", typeof(System.String), typeof(PaymentRequestActivity));
        #endregion


        #region PaymentMethod

        /// <summary>
        /// Gets or sets Payment Method
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Payment Request")]
        [Browsable(true)]
        [Editor(typeof(PaymentMethodEditor), typeof(UITypeEditor))]
        [Description("Payment Method")]
        [DefaultValue("")]
        public PaymentMethodAggregate PaymentMethod
        {
            get
            {
                object value = base.GetValue(PaymentMethodProperty);
                // With nothing stored, the fallback has ID 0 and the name of the default
                // PaymentMethodType member; like the other aggregate defaults, it is a new
                // instance on every read.
                if (value == null) return new PaymentMethodAggregate(){PaymentMethodID=0, PaymentMethodName=default(PaymentMethodType).ToString()};
                return (PaymentMethodAggregate)value;
            }
            set
            {
                base.SetValue(PaymentMethodProperty, value);
            }
        }
        /// <summary>
        /// The metadata for the PaymentMethod property
        /// </summary>
        public static DependencyProperty PaymentMethodProperty = DependencyProperty.Register("PaymentMethod", typeof(PaymentMethodAggregate), typeof(PaymentRequestActivity));
        #endregion

        #region Approver

        /// <summary>
        /// Gets or sets Approver
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Payment Request")]
        [Browsable(true)]
        [Editor(typeof(ApproverEditor), typeof(UITypeEditor))]
        [Description("Approver")]
        [DefaultValue("")]
        public ApproverAggregate Approver
        {
            get
            {
                object value = base.GetValue(ApproverProperty);
                // An empty aggregate leaves the approver fields null; the commit path replaces
                // those nulls with its own fallback values.
                if (value == null) return new ApproverAggregate();
                return (ApproverAggregate)value;
            }
            set
            {
                base.SetValue(ApproverProperty, value);
            }
        }
        /// <summary>
        /// The metadata for the Approver property
        /// </summary>
        public static DependencyProperty ApproverProperty = DependencyProperty.Register("Approver", typeof(ApproverAggregate), typeof(PaymentRequestActivity));
        #endregion


        /// <summary>
        /// Gets the category of this activity
        /// </summary>
        [Browsable( false )]
		public override string Category
		{
			get
			{
				// Places the activity in the "Accounts" group of the designer toolbox.
				return "Accounts";
			}
		}


		/// <summary>
		/// Used to control default use of the Workflow Designer.
		/// </summary>
        public override bool IsEnabled
		{
			get
			{
				// Always true, so the designer never greys this activity out.
				return true;
			}
		}


		/// <summary>
		/// Constructor
		/// </summary>
		public PaymentRequestActivity()
		{
			// Sets the shared title and toolbox name at construction, before any property values
			// are applied.
			InitializeComponent();
		}


		/// <summary>
		/// Initialisation of this component
		/// </summary>
		private void InitializeComponent()
		{
			// Set the title and toolbar name
			Title = toolboxName = "Payment Request";
		}


		/// <summary>
		/// Continues execution of the activity after a user has been resolved
		/// </summary>
		/// <param name="context">The execution context of the activity</param>
		/// <returns></returns>
		protected override ActivityExecutionStatus ContinueAfterUserResolve( ActivityExecutionContext context )
		{
			// Wraps the worker so that any exception ends the activity as Closed after logging the
			// full exception, and the workflow continues instead of faulting.
			try
			{
				return ContinueAfterUserResolveSafe( context );
			}
			catch ( Exception exc )
			{
				CMSLogger.Logger.Error( exc );
				return ActivityExecutionStatus.Closed;
			}
		}

                
		/// <summary>
		/// Gathers documents and substituted texts. With Prompt set, it issues and awaits a
		/// request; without it, it fills a target and commits it through the plugins. It returns
		/// Closed on every exit except the prompted one.
		/// </summary>
		private ActivityExecutionStatus ContinueAfterUserResolveSafe( ActivityExecutionContext context )
		{
			try
			{
                // Users holds the users resolved before this call; with none resolved, nothing is
                // created and the activity simply closes.
                var userInfos = Users;
                if (userInfos == null || userInfos.Count == 0)
                    return  ActivityExecutionStatus.Closed;


                // The persisted instance supplies the source object, owner and id used by every
                // later step; if it is missing, the activity ends.
                WorkflowInstanceData instance = WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);
                if (instance == null) return ActivityExecutionStatus.Closed;

                // The assigning user may be null. It gates collection-based attachments here and
                // supplies RequesterUserID on the commit path.
                IUserInfo assigningUser
                    = WorkflowInstanceDataManager.Instance.GetUser(this);

                // The list stays empty when the condition below is false, which then yields empty
                // storage-ID and name lists.
                List<IDocumentInfo> documentInfoCollection = new List<IDocumentInfo>();

                // Documents are gathered either when a named collection exists and an assigning
                // user is known, or when the source object is itself a document.
                if ((assigningUser != null && !string.IsNullOrEmpty(AttachmentCollection)) || instance.SourceObject is IDocumentInfoDescriptor)
				{
					List<int> selectedDocumentIds;
					// The empty-name branch is reached only through the document-descriptor half
					// of the condition, so the single id used is a document id.
					if ( string.IsNullOrEmpty(AttachmentCollection) )
					{
						selectedDocumentIds = new List<int>();
						selectedDocumentIds.Add( instance.SourceObject.ID );
					}
					else
					{
						// Returns the document ids stored under this workflow instance for the
						// named collection.
						selectedDocumentIds = NewDocumentCollectionPersistence.Instance.Find( instance.InstanceId, AttachmentCollection );
					}

					foreach ( var id in selectedDocumentIds )
					{
                        // Each id is looked up in the master document session; ids with no
                        // document are logged to tracking and skipped, so the lists may be shorter
                        // than the id list.
                        IDocumentInfo doc = DocumentMgmtSessionSingleton.MasterSession.GetDocument(id);
						if ( null == doc )
						{
                            base.TrackData(
                                new UserActionTrackData(instance.InstanceOwner, Title,
                                    String.Format("    The document '{0}' no longer exists.", instance.SourceObject.Name)));
						}
						else
						{
                            base.TrackData(
                                new UserActionTrackData(instance.InstanceOwner, Title,
                                    String.Format(" Adding document to collection '{0}' by '{1}'.", instance.SourceObject.Name, assigningUser?.FriendlyName)));
                            documentInfoCollection.Add(doc);
                        }
					}
				}

                // Each storage id combines document id and version, for example document 42 at
                // version 3 gives "42#3".
                List<string> documentStorageIDs = documentInfoCollection.Select(d => $"{d.ID}#{d.Version}").ToList();

                // The names list is built in the same order as the storage ids, so position i in
                // both lists refers to the same document.
                List<string> documentNames = documentInfoCollection.Select(d => d.Name).ToList();

                List<string> texts = new List<string>();

                // The order in which texts are added fixes their indices after substitution;
                // adding or reordering entries means updating the index reads below as well.
                texts.Add(Title);
                texts.Add(Description);
                texts.Add(Address);
                texts.Add(BeingFor);
                texts.Add(PaymentTo);
                texts.Add(Amount);


                // Substitution runs once over all six texts against the source object, so
                // placeholders in any field resolve from the same object.
                texts = DocumentLibraryUtil.Instance.TextSubstitution(instance.SourceObject, texts, null, null);

                // The indices match the insertion order above: 0 title, 1 description, 2 address,
                // 3 being-for, 4 payment-to, 5 amount.
                string title = texts[0];
                string description = texts[1];
                string address = texts[2];
                string beingFor = texts[3];
                string paymentTo = texts[4];
                string amountString = texts[5];





                // The assignment goes through the Prompt setter, so EFT payments store Prompt as
                // true on the activity itself, not just for this run.
                if (PaymentMethod.PaymentMethodID == (long)PaymentMethodType.EFTPayment)
                    Prompt = true;

                // Office expense and office expense purchase requisitions are likewise always
                // confirmed by a user; other types keep the configured setting.
                if (RequisitionType.PaymentRequestTypeID == (short)ChequeRequisitionType.OfficeExpense ||
                    RequisitionType.PaymentRequestTypeID == (short)ChequeRequisitionType.OfficeExpensePurchase)
                { this.Prompt = true; }

                decimal amount;

                // Text that fails to parse as currency leaves the amount at 0 for the prompt to
                // correct; without a prompt the step ends without creating a request.
                // Example: "$1,250.50" parses as 1250.50 only if the
                // current culture uses $ and that separator.
                if (!decimal.TryParse(amountString, NumberStyles.Currency, CultureInfo.CurrentCulture, out amount) && !Prompt)
                {
                    CMSLogger.Logger.Error("PaymentRequestActivity - The amount '" + amountString + "' could not be parsed");
                    return ActivityExecutionStatus.Closed;
                }

                if (Prompt)
                {
                    // Only the first resolved user receives the request. The attachment collection
                    // name is passed as configured, while the text fields are passed in
                    // substituted form.
                    IActivityRequestInfo request = new PaymentRequestActivityRequestInfo(UidGenerater.Instance.Next, title,
                       WorkflowInstanceId, instance.SourceObject, Broadcast, broadcastId, userInfos[0], TaxInclusive, TaxCode,
                      RequisitionType, address, amount, RequiredOn, HoldUntilReleased, beingFor, paymentTo,
                       AttachmentCollection, PaymentMethod, documentStorageIDs, documentNames,
                       Approver);

                    // Issue the request as specified
                    if (WorkflowInstanceDataManager.Instance.IssueRequest(this, request, description) == false)
                        return ActivityExecutionStatus.Closed;

                    // And wait for it to be completed
                    ActivityExecutionStatus standardReply = ConfirmRequest(context, request);

                    // The trailing space lets the name sit directly before the rest of the
                    // message, giving "Waiting for user X to create…".
                    String name = userInfos == null || userInfos.Count == 0 ? string.Empty : userInfos[0].FriendlyName + " ";

                    // Case source objects add their reference to the tracking text; other source
                    // objects get the shorter message.
                    if (instance.SourceObject is ICaseInfoDescriptor)
                    {
                        base.TrackData(new UserActionTrackData(instance.InstanceOwner, Name, title, "Waiting for user " + name + "to create a timesheet entry for matter " + (instance.SourceObject as ICaseInfoDescriptor).Reference));
                    }
                    else
                    {
                        base.TrackData(new UserActionTrackData(instance.InstanceOwner, Name, title, "Waiting for user " + name + "to create a timesheet entry"));
                    }
                    // The status from ConfirmRequest is returned instead of Closed, so closing is
                    // left to the request's completion.
                    return standardReply;
                }


                // The direct-commit path logs a tracking entry and closes here when no user is
                // available to record the entry against.
                if (userInfos == null || userInfos.Count == 0)
                {
                    CMSLogger.Logger.Error("PaymentRequestActivity - There are no users attached to record the new entry against");
                    base.TrackData(new UserActionTrackData(instance.InstanceOwner, Name, title, "Failed to record timesheet entry due to missing fee earner"));
                    return ActivityExecutionStatus.Closed;
                }


                // The commit path expects a case source object; any other source makes the ID read
                // throw, and the catch below logs the message and closes.
                PaymentRequestPromptTarget PRTarget = new PaymentRequestPromptTarget()
                {
                    MatterID = (instance.SourceObject as ICaseInfoDescriptor).ID,
                    Amount = Convert.ToDecimal(amount),
                    Address = address,
                    PaymentTo = paymentTo
                    
                };

                // A null payment method id becomes member 0 of PaymentMethodType.
                PRTarget.PaymentMethod = (PaymentMethodType)(PaymentMethod.PaymentMethodID ?? 0);

                // A null cheque method id falls back to ChequeType value 1.
                PRTarget.PaymentChequeType = (ChequeType)(PaymentMethod.PaymentChequeMethodID ?? 1);

                PRTarget.TaxCode = TaxCode ?? "N-T";

                PRTarget.BeingFor = beingFor;

                PRTarget.RequiredOn = RequiredOn;

                PRTarget.RequisitionType = new ChequeRequisitionTypeInfo();

                // Both document lists are passed together and keep their shared ordering, so the
                // plugin can pair each storage id with its filename.
                PRTarget.CollectionStorageIds = documentStorageIDs;
                PRTarget.CollectionFilenames = documentNames;

                // assigningUser is dereferenced without a check; when it is null, the exception
                // ends the step through the catch below.
                PRTarget.RequesterUserID = assigningUser.ID;

                // Null approver fields become type value 3, user id -1 and an empty name, so the
                // target never carries nulls for these fields.
                PRTarget.ApproverType = (ChequeRequisitionApprover)(Approver.ApproverTypeID ?? 3);
                PRTarget.ApproverUserID = Approver.ApproverUserID ?? -1;
                PRTarget.ApproverUserName = Approver.ApproverUserName ?? "";



                // The display name and internal value are copied from the configured requisition
                // type; the getter's default gives 0 and its fixed name.
                PRTarget.RequisitionType.DisplayName = RequisitionType.PaymentRequestTypeName;
                // Only a null type id becomes 1; a stored 0, as produced by the property default,
                // is passed through as 0.
                PRTarget.RequisitionType.InternalValue = RequisitionType.PaymentRequestTypeID != null ? RequisitionType.PaymentRequestTypeID : 1;



                // Commit is called on each plugin returned for IAccountsPaymentRequisitionControl,
                // all receiving the same target. If none is returned, nothing is committed, but
                // the tracking entry below is still written.
                PluginManager pm = new PluginManager();
                pm.InterfacePlugin = true;
                pm.PluginType = typeof(IAccountsPaymentRequisitionControl);
                foreach (IAccountsPaymentRequisitionControl p in pm.GetPlugins())
                    p.Commit(PRTarget);




                // The tracking text names the first resolved user and, for case source objects,
                // the matter reference.
                if (instance.SourceObject as ICaseInfoDescriptor != null)
                base.TrackData(new UserActionTrackData(instance.InstanceOwner, this.Name, title, "Created  Payment Request for " + userInfos[0].FriendlyName + " on matter " + (instance.SourceObject as ICaseInfoDescriptor).Reference));
                else
                    base.TrackData(new UserActionTrackData(instance.InstanceOwner, this.Name, title, "Created  Payment Request for user " + userInfos[0].FriendlyName));




                // The direct path completes at once because the plugins have already committed the
                // request.
                return ActivityExecutionStatus.Closed;
			}
			catch ( Exception exc )
			{
				// Only the exception message is logged here, so the stack trace is not recorded;
				// the activity still closes normally.
				CMSLogger.Logger.Error( exc.Message);
				return ActivityExecutionStatus.Closed;
			}
		}
    }
}
