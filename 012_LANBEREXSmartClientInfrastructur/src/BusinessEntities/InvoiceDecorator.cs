namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    using System;
    using System.Runtime.Serialization;
    using LANBEREX.Infrastructure.Domain;
    using System.Xml.Serialization;


    /// <summary>
	/// Provides a decorator object for the <see cref="Invoice"/> class
	/// </summary>
	[DataContract]
	public class InvoiceDecorator : Decorator<Invoice>
	{
		#region Constructors
        /// <summary>
		/// Default contructor
		/// </summary>
		/// <param name="inner">The <see cref="Invoice"/> that is being decorated</param>
		public InvoiceDecorator(Invoice inner) : base(inner)
		{
		}
		#endregion
		#region Public Decorated Properties
		#region InvoiceID
		
		/// <summary>
		/// Gets or sets the value of the InvoiceID for the underlying <see cref="Invoice"/>.
		/// </summary>
		[DataMember]
        [XmlIgnore]
        public virtual System.Int64 InvoiceID
		{		
			// Scalar members carry [DataMember], so the data-contract serializer reads and writes
			// them through these accessors. [XmlIgnore] keeps them out of XmlSerializer output. No
			// value is held in this class; every read goes to the Invoice.
			get 
			{
                return this.Inner.InvoiceID;					
			}
			set 
			{
                // The equality guard keeps the assignment of an equal value silent. Without it,
                // every write of an unchanged value would raise both notifications and store it
                // again.
                if (this.Inner.InvoiceID != value)
				{
                    // Changing is raised before the Invoice is written, so its handlers still read
                    // the old value through the getter. Changed is raised after the write, so its
                    // handlers read the new one. Moving either call across the assignment breaks
                    // that contract for every listener.
                    NotifyPropertyChanging("InvoiceID");                    
                    this.Inner.InvoiceID = value;
					// If the assignment above throws, Changing has already gone out and Changed
					// never does. Listeners must cope with a Changing that has no matching
					// Changed.
					NotifyPropertyChanged("InvoiceID");
				}
			}
		}		// InvoiceID
		#endregion

		#region InvoiceDate
		
		/// <summary>
		/// Gets or sets the value of the InvoiceDate for the underlying <see cref="Invoice"/>.
		/// </summary>
		[DataMember]
        [XmlIgnore]
        public virtual System.DateTime InvoiceDate
		{		
			get 
			{
                return this.Inner.InvoiceDate;					
			}
			set 
			{
                // DateTime equality compares ticks and ignores Kind. A value with the same ticks
                // but a different Kind counts as unchanged, so the new Kind is not stored and no
                // notification is raised.
                if (this.Inner.InvoiceDate != value)
				{
                    NotifyPropertyChanging("InvoiceDate");                    
                    this.Inner.InvoiceDate = value;
					NotifyPropertyChanged("InvoiceDate");
				}
			}
		}		// InvoiceDate
		#endregion

		#region DueDate
		
		/// <summary>
		/// Gets or sets the value of the DueDate for the underlying <see cref="Invoice"/>.
		/// </summary>
		[DataMember]
        [XmlIgnore]
        public virtual System.DateTime? DueDate
		{		
			get 
			{
                return this.Inner.DueDate;					
			}
			set 
			{
                if (this.Inner.DueDate != value)
				{
                    NotifyPropertyChanging("DueDate");                    
                    this.Inner.DueDate = value;
					NotifyPropertyChanged("DueDate");
				}
			}
		}		// DueDate
		#endregion

		#region InvoiceNumber
		
		/// <summary>
		/// Gets or sets the value of the InvoiceNumber for the underlying <see cref="Invoice"/>.
		/// </summary>
		[DataMember]
        [XmlIgnore]
        public virtual System.String InvoiceNumber
		{		
			get 
			{
                return this.Inner.InvoiceNumber;					
			}
			set 
			{
                // String != compares contents ordinally. "abc" and "ABC" differ, and so do null
                // and an empty string, so switching between any of these raises both
                // notifications.
                if (this.Inner.InvoiceNumber != value)
				{
                    NotifyPropertyChanging("InvoiceNumber");                    
                    this.Inner.InvoiceNumber = value;
					NotifyPropertyChanged("InvoiceNumber");
				}
			}
		}		// InvoiceNumber
		#endregion

		#region BillingEntityContact
		
		/// <summary>
		/// Gets or sets the value of the BillingEntityContact for the underlying <see cref="Invoice"/>.
		/// </summary>
		[DataMember]
        [XmlIgnore]
        public virtual System.String BillingEntityContact
		{		
			get 
			{
                return this.Inner.BillingEntityContact;					
			}
			set 
			{
                if (this.Inner.BillingEntityContact != value)
				{
                    NotifyPropertyChanging("BillingEntityContact");                    
                    this.Inner.BillingEntityContact = value;
					NotifyPropertyChanged("BillingEntityContact");
				}
			}
		}		// BillingEntityContact
		#endregion

		#region BillingEntityName
		
		/// <summary>
		/// Gets or sets the value of the BillingEntityName for the underlying <see cref="Invoice"/>.
		/// </summary>
		[DataMember]
        [XmlIgnore]
        public virtual System.String BillingEntityName
		{		
			get 
			{
                return this.Inner.BillingEntityName;					
			}
			set 
			{
                if (this.Inner.BillingEntityName != value)
				{
                    NotifyPropertyChanging("BillingEntityName");                    
                    this.Inner.BillingEntityName = value;
					NotifyPropertyChanged("BillingEntityName");
				}
			}
		}		// BillingEntityName
		#endregion

		#region BillingEntityAddress
		
		/// <summary>
		/// Gets or sets the value of the BillingEntityAddress for the underlying <see cref="Invoice"/>.
		/// </summary>
		[DataMember]
        [XmlIgnore]
        public virtual System.String BillingEntityAddress
		{		
			get 
			{
                return this.Inner.BillingEntityAddress;					
			}
			set 
			{
                if (this.Inner.BillingEntityAddress != value)
				{
                    NotifyPropertyChanging("BillingEntityAddress");                    
                    this.Inner.BillingEntityAddress = value;
					NotifyPropertyChanged("BillingEntityAddress");
				}
			}
		}		// BillingEntityAddress
		#endregion

		#region MatterID
		
		/// <summary>
		/// Gets or sets the value of the MatterID for the underlying <see cref="Invoice"/>.
		/// </summary>
		[DataMember]
        [XmlIgnore]
        public virtual System.Int64 MatterID
		{		
			get 
			{
                return this.Inner.MatterID;					
			}
			set 
			{
                if (this.Inner.MatterID != value)
				{
                    NotifyPropertyChanging("MatterID");                    
                    // Setting the key directly leaves the Matter reference unchanged. Only the
                    // Matter setter writes both.
                    this.Inner.MatterID = value;
					NotifyPropertyChanged("MatterID");
				}
			}
		}		// MatterID
		#endregion

		#region Status
		
		/// <summary>
		/// Gets or sets the value of the Status for the underlying <see cref="Invoice"/>.
		/// </summary>
		[DataMember]
        [XmlIgnore]
        public virtual System.Int16 Status
		{		
			get 
			{
                return this.Inner.Status;					
			}
			set 
			{
                if (this.Inner.Status != value)
				{
                    NotifyPropertyChanging("Status");                    
                    this.Inner.Status = value;
					NotifyPropertyChanged("Status");
				}
			}
		}		// Status
		#endregion

		#region TemplateID
		
		/// <summary>
		/// Gets or sets the value of the TemplateID for the underlying <see cref="Invoice"/>.
		/// </summary>
		[DataMember]
        [XmlIgnore]
        public virtual System.Guid? TemplateID
		{		
			get 
			{
                return this.Inner.TemplateID;					
			}
			set 
			{
                if (this.Inner.TemplateID != value)
				{
                    NotifyPropertyChanging("TemplateID");                    
                    this.Inner.TemplateID = value;
					NotifyPropertyChanged("TemplateID");
				}
			}
		}		// TemplateID
		#endregion

		#region Timestamp
		
		/// <summary>
		/// Gets or sets the value of the Timestamp for the underlying <see cref="Invoice"/>.
		/// </summary>
		[DataMember]
        [XmlIgnore]
        public virtual System.Byte[] Timestamp
		{		
			get 
			{
                // This returns the Invoice's own array. Changing bytes inside it alters the
                // Invoice without any notification from this class.
                return this.Inner.Timestamp;					
			}
			set 
			{
                // For a Byte[], != compares array references, not contents. Assigning a new array
                // with the same bytes therefore still raises both notifications.
                if (this.Inner.Timestamp != value)
				{
                    NotifyPropertyChanging("Timestamp");                    
                    this.Inner.Timestamp = value;
					NotifyPropertyChanged("Timestamp");
				}
			}
		}		// Timestamp
		#endregion

		#region CreatedOn
		
		/// <summary>
		/// Gets or sets the value of the CreatedOn for the underlying <see cref="Invoice"/>.
		/// </summary>
		[DataMember]
        [XmlIgnore]
        public virtual System.DateTime CreatedOn
		{		
			get 
			{
                return this.Inner.CreatedOn;					
			}
			set 
			{
                if (this.Inner.CreatedOn != value)
				{
                    NotifyPropertyChanging("CreatedOn");                    
                    this.Inner.CreatedOn = value;
					NotifyPropertyChanged("CreatedOn");
				}
			}
		}		// CreatedOn
		#endregion

		#region CreatedBy
		
		/// <summary>
		/// Gets or sets the value of the CreatedBy for the underlying <see cref="Invoice"/>.
		/// </summary>
		[DataMember]
        [XmlIgnore]
        public virtual System.String CreatedBy
		{		
			get 
			{
                return this.Inner.CreatedBy;					
			}
			set 
			{
                if (this.Inner.CreatedBy != value)
				{
                    NotifyPropertyChanging("CreatedBy");                    
                    this.Inner.CreatedBy = value;
					NotifyPropertyChanged("CreatedBy");
				}
			}
		}		// CreatedBy
		#endregion

		#region LastUpdatedOn
		
		/// <summary>
		/// Gets or sets the value of the LastUpdatedOn for the underlying <see cref="Invoice"/>.
		/// </summary>
		[DataMember]
        [XmlIgnore]
        public virtual System.DateTime LastUpdatedOn
		{		
			get 
			{
                return this.Inner.LastUpdatedOn;					
			}
			set 
			{
                if (this.Inner.LastUpdatedOn != value)
				{
                    NotifyPropertyChanging("LastUpdatedOn");                    
                    this.Inner.LastUpdatedOn = value;
					NotifyPropertyChanged("LastUpdatedOn");
				}
			}
		}		// LastUpdatedOn
		#endregion

		#region LastUpdatedBy
		
		/// <summary>
		/// Gets or sets the value of the LastUpdatedBy for the underlying <see cref="Invoice"/>.
		/// </summary>
		[DataMember]
        [XmlIgnore]
        public virtual System.String LastUpdatedBy
		{		
			get 
			{
                return this.Inner.LastUpdatedBy;					
			}
			set 
			{
                if (this.Inner.LastUpdatedBy != value)
				{
                    NotifyPropertyChanging("LastUpdatedBy");                    
                    this.Inner.LastUpdatedBy = value;
					NotifyPropertyChanged("LastUpdatedBy");
				}
			}
		}		// LastUpdatedBy
		#endregion

		#region BillingPeriodStart
		
		/// <summary>
		/// Gets or sets the value of the BillingPeriodStart for the underlying <see cref="Invoice"/>.
		/// </summary>
		[DataMember]
        [XmlIgnore]
        public virtual System.DateTime? BillingPeriodStart
		{		
			get 
			{
                return this.Inner.BillingPeriodStart;					
			}
			set 
			{
                if (this.Inner.BillingPeriodStart != value)
				{
                    NotifyPropertyChanging("BillingPeriodStart");                    
                    this.Inner.BillingPeriodStart = value;
					NotifyPropertyChanged("BillingPeriodStart");
				}
			}
		}		// BillingPeriodStart
		#endregion

		#region BillingPeriodEnd
		
		/// <summary>
		/// Gets or sets the value of the BillingPeriodEnd for the underlying <see cref="Invoice"/>.
		/// </summary>
		[DataMember]
        [XmlIgnore]
        public virtual System.DateTime? BillingPeriodEnd
		{		
			get 
			{
                return this.Inner.BillingPeriodEnd;					
			}
			set 
			{
                if (this.Inner.BillingPeriodEnd != value)
				{
                    NotifyPropertyChanging("BillingPeriodEnd");                    
                    this.Inner.BillingPeriodEnd = value;
					NotifyPropertyChanged("BillingPeriodEnd");
				}
			}
		}		// BillingPeriodEnd
		#endregion

		#region Comments
		
		/// <summary>
		/// Gets or sets the value of the Comments for the underlying <see cref="Invoice"/>.
		/// </summary>
		[DataMember]
        [XmlIgnore]
        public virtual System.String Comments
		{		
			get 
			{
                return this.Inner.Comments;					
			}
			set 
			{
                if (this.Inner.Comments != value)
				{
                    NotifyPropertyChanging("Comments");                    
                    this.Inner.Comments = value;
					NotifyPropertyChanged("Comments");
				}
			}
		}		// Comments
		#endregion

		#region InternalComments
		
		/// <summary>
		/// Gets or sets the value of the InternalComments for the underlying <see cref="Invoice"/>.
		/// </summary>
		[DataMember]
        [XmlIgnore]
        public virtual System.String InternalComments
		{		
			get 
			{
                return this.Inner.InternalComments;					
			}
			set 
			{
                if (this.Inner.InternalComments != value)
				{
                    NotifyPropertyChanging("InternalComments");                    
                    this.Inner.InternalComments = value;
					NotifyPropertyChanged("InternalComments");
				}
			}
		}		// InternalComments
		#endregion

		#region TransactionID
		
		/// <summary>
		/// Gets or sets the value of the TransactionID for the underlying <see cref="Invoice"/>.
		/// </summary>
		[DataMember]
        [XmlIgnore]
        public virtual System.Int64? TransactionID
		{		
			get 
			{
                return this.Inner.TransactionID;					
			}
			set 
			{
                if (this.Inner.TransactionID != value)
				{
                    NotifyPropertyChanging("TransactionID");                    
                    // Setting the key directly leaves the Transaction reference unchanged. Only
                    // the Transaction setter writes both.
                    this.Inner.TransactionID = value;
					NotifyPropertyChanged("TransactionID");
				}
			}
		}		// TransactionID
		#endregion

		#region EventGuid
		
		/// <summary>
		/// Gets or sets the value of the EventGuid for the underlying <see cref="Invoice"/>.
		/// </summary>
		[DataMember]
        [XmlIgnore]
        public virtual System.Guid? EventGuid
		{		
			get 
			{
                return this.Inner.EventGuid;					
			}
			set 
			{
                if (this.Inner.EventGuid != value)
				{
                    NotifyPropertyChanging("EventGuid");                    
                    this.Inner.EventGuid = value;
					NotifyPropertyChanged("EventGuid");
				}
			}
		}		// EventGuid
		#endregion

		#region DisplayDate
		
		/// <summary>
		/// Gets or sets the value of the DisplayDate for the underlying <see cref="Invoice"/>.
		/// </summary>
		[DataMember]
        [XmlIgnore]
        public virtual System.DateTime? DisplayDate
		{		
			get 
			{
                return this.Inner.DisplayDate;					
			}
			set 
			{
                if (this.Inner.DisplayDate != value)
				{
                    NotifyPropertyChanging("DisplayDate");                    
                    this.Inner.DisplayDate = value;
					NotifyPropertyChanged("DisplayDate");
				}
			}
		}		// DisplayDate
		#endregion

		#region SentDate
		
		/// <summary>
		/// Gets or sets the value of the SentDate for the underlying <see cref="Invoice"/>.
		/// </summary>
		[DataMember]
        [XmlIgnore]
        public virtual System.DateTime? SentDate
		{		
			get 
			{
                return this.Inner.SentDate;					
			}
			set 
			{
                if (this.Inner.SentDate != value)
				{
                    NotifyPropertyChanging("SentDate");                    
                    this.Inner.SentDate = value;
					NotifyPropertyChanged("SentDate");
				}
			}
		}		// SentDate
		#endregion

		#region DraftApprovedDate
		
		/// <summary>
		/// Gets or sets the value of the DraftApprovedDate for the underlying <see cref="Invoice"/>.
		/// </summary>
		[DataMember]
        [XmlIgnore]
        public virtual System.DateTime? DraftApprovedDate
		{		
			get 
			{
                return this.Inner.DraftApprovedDate;					
			}
			set 
			{
                if (this.Inner.DraftApprovedDate != value)
				{
                    NotifyPropertyChanging("DraftApprovedDate");                    
                    this.Inner.DraftApprovedDate = value;
					NotifyPropertyChanged("DraftApprovedDate");
				}
			}
		}		// DraftApprovedDate
		#endregion

		#region DraftApproverID
		
		/// <summary>
		/// Gets or sets the value of the DraftApproverID for the underlying <see cref="Invoice"/>.
		/// </summary>
		[DataMember]
        [XmlIgnore]
        public virtual System.Int64? DraftApproverID
		{		
			get 
			{
                return this.Inner.DraftApproverID;					
			}
			set 
			{
                if (this.Inner.DraftApproverID != value)
				{
                    NotifyPropertyChanging("DraftApproverID");                    
                    // Setting the key directly leaves the DraftApprover reference unchanged. Only
                    // the DraftApprover setter writes both.
                    this.Inner.DraftApproverID = value;
					NotifyPropertyChanged("DraftApproverID");
				}
			}
		}		// DraftApproverID
		#endregion

		#region FinalApprovedDate
		
		/// <summary>
		/// Gets or sets the value of the FinalApprovedDate for the underlying <see cref="Invoice"/>.
		/// </summary>
		[DataMember]
        [XmlIgnore]
        public virtual System.DateTime? FinalApprovedDate
		{		
			get 
			{
                return this.Inner.FinalApprovedDate;					
			}
			set 
			{
                if (this.Inner.FinalApprovedDate != value)
				{
                    NotifyPropertyChanging("FinalApprovedDate");                    
                    this.Inner.FinalApprovedDate = value;
					NotifyPropertyChanged("FinalApprovedDate");
				}
			}
		}		// FinalApprovedDate
		#endregion

		#region FinalApproverID
		
		/// <summary>
		/// Gets or sets the value of the FinalApproverID for the underlying <see cref="Invoice"/>.
		/// </summary>
		[DataMember]
        [XmlIgnore]
        public virtual System.Int64? FinalApproverID
		{		
			get 
			{
                return this.Inner.FinalApproverID;					
			}
			set 
			{
                if (this.Inner.FinalApproverID != value)
				{
                    NotifyPropertyChanging("FinalApproverID");                    
                    // Setting the key directly leaves the FinalApprover reference unchanged. Only
                    // the FinalApprover setter writes both.
                    this.Inner.FinalApproverID = value;
					NotifyPropertyChanged("FinalApproverID");
				}
			}
		}		// FinalApproverID
		#endregion

		#region RetainedAmount
		
		/// <summary>
		/// Gets or sets the value of the RetainedAmount for the underlying <see cref="Invoice"/>.
		/// </summary>
		[DataMember]
        [XmlIgnore]
        public virtual System.Decimal? RetainedAmount
		{		
			get 
			{
                return this.Inner.RetainedAmount;					
			}
			set 
			{
                if (this.Inner.RetainedAmount != value)
				{
                    NotifyPropertyChanging("RetainedAmount");                    
                    this.Inner.RetainedAmount = value;
					NotifyPropertyChanged("RetainedAmount");
				}
			}
		}		// RetainedAmount
		#endregion

		#region Note
		
		/// <summary>
		/// Gets or sets the value of the Note for the underlying <see cref="Invoice"/>.
		/// </summary>
		[DataMember]
        [XmlIgnore]
        public virtual System.String Note
		{		
			get 
			{
                return this.Inner.Note;					
			}
			set 
			{
                if (this.Inner.Note != value)
				{
                    NotifyPropertyChanging("Note");                    
                    this.Inner.Note = value;
					NotifyPropertyChanged("Note");
				}
			}
		}		// Note
		#endregion

		#region DebtorPlanID
		
		/// <summary>
		/// Gets or sets the value of the DebtorPlanID for the underlying <see cref="Invoice"/>.
		/// </summary>
		[DataMember]
        [XmlIgnore]
        public virtual System.Int64? DebtorPlanID
		{		
			get 
			{
                return this.Inner.DebtorPlanID;					
			}
			set 
			{
                if (this.Inner.DebtorPlanID != value)
				{
                    NotifyPropertyChanging("DebtorPlanID");                    
                    // Setting the key directly leaves the DebtorPlan reference unchanged. Only the
                    // DebtorPlan setter writes both.
                    this.Inner.DebtorPlanID = value;
					NotifyPropertyChanged("DebtorPlanID");
				}
			}
		}		// DebtorPlanID
		#endregion

		#region DebtorStageDays
		
		/// <summary>
		/// Gets or sets the value of the DebtorStageDays for the underlying <see cref="Invoice"/>.
		/// </summary>
		[DataMember]
        [XmlIgnore]
        public virtual System.Int32? DebtorStageDays
		{		
			get 
			{
                return this.Inner.DebtorStageDays;					
			}
			set 
			{
                if (this.Inner.DebtorStageDays != value)
				{
                    NotifyPropertyChanging("DebtorStageDays");                    
                    this.Inner.DebtorStageDays = value;
					NotifyPropertyChanged("DebtorStageDays");
				}
			}
		}		// DebtorStageDays
		#endregion

		#region DebtorNoticeSentOn
		
		/// <summary>
		/// Gets or sets the value of the DebtorNoticeSentOn for the underlying <see cref="Invoice"/>.
		/// </summary>
		[DataMember]
        [XmlIgnore]
        public virtual System.DateTime? DebtorNoticeSentOn
		{		
			get 
			{
                return this.Inner.DebtorNoticeSentOn;					
			}
			set 
			{
                if (this.Inner.DebtorNoticeSentOn != value)
				{
                    NotifyPropertyChanging("DebtorNoticeSentOn");                    
                    this.Inner.DebtorNoticeSentOn = value;
					NotifyPropertyChanged("DebtorNoticeSentOn");
				}
			}
		}		// DebtorNoticeSentOn
		#endregion

		#region ParentInvoiceID
		
		/// <summary>
		/// Gets or sets the value of the ParentInvoiceID for the underlying <see cref="Invoice"/>.
		/// </summary>
		[DataMember]
        [XmlIgnore]
        public virtual System.Int64? ParentInvoiceID
		{		
			get 
			{
                return this.Inner.ParentInvoiceID;					
			}
			set 
			{
                if (this.Inner.ParentInvoiceID != value)
				{
                    NotifyPropertyChanging("ParentInvoiceID");                    
                    // Setting the key directly leaves the Parent reference unchanged. Only the
                    // Parent setter writes both.
                    this.Inner.ParentInvoiceID = value;
					NotifyPropertyChanged("ParentInvoiceID");
				}
			}
		}		// ParentInvoiceID
		#endregion

		#region UniqueID
		
		/// <summary>
		/// Gets or sets the value of the UniqueID for the underlying <see cref="Invoice"/>.
		/// </summary>
		[DataMember]
        [XmlIgnore]
        public virtual System.Guid UniqueID
		{		
			get 
			{
                return this.Inner.UniqueID;					
			}
			set 
			{
                if (this.Inner.UniqueID != value)
				{
                    NotifyPropertyChanging("UniqueID");                    
                    this.Inner.UniqueID = value;
					NotifyPropertyChanged("UniqueID");
				}
			}
		}		// UniqueID
		#endregion

		#region CancelDate
		
		/// <summary>
		/// Gets or sets the value of the CancelDate for the underlying <see cref="Invoice"/>.
		/// </summary>
		[DataMember]
        [XmlIgnore]
        public virtual System.DateTime? CancelDate
		{		
			get 
			{
                return this.Inner.CancelDate;					
			}
			set 
			{
                if (this.Inner.CancelDate != value)
				{
                    NotifyPropertyChanging("CancelDate");                    
                    this.Inner.CancelDate = value;
					NotifyPropertyChanged("CancelDate");
				}
			}
		}		// CancelDate
		#endregion

		#region SplitInvoiceSetID
		
		/// <summary>
		/// Gets or sets the value of the SplitInvoiceSetID for the underlying <see cref="Invoice"/>.
		/// </summary>
		[DataMember]
        [XmlIgnore]
        public virtual System.Guid? SplitInvoiceSetID
		{		
			get 
			{
                return this.Inner.SplitInvoiceSetID;					
			}
			set 
			{
                if (this.Inner.SplitInvoiceSetID != value)
				{
                    NotifyPropertyChanging("SplitInvoiceSetID");                    
                    this.Inner.SplitInvoiceSetID = value;
					NotifyPropertyChanged("SplitInvoiceSetID");
				}
			}
		}		// SplitInvoiceSetID
		#endregion

		#region BillingEntityID
		
		/// <summary>
		/// Gets or sets the value of the BillingEntityID for the underlying <see cref="Invoice"/>.
		/// </summary>
		[DataMember]
        [XmlIgnore]
        public virtual System.Int64? BillingEntityID
		{		
			get 
			{
                return this.Inner.BillingEntityID;					
			}
			set 
			{
                if (this.Inner.BillingEntityID != value)
				{
                    NotifyPropertyChanging("BillingEntityID");                    
                    // Setting the key directly leaves the BillingEntity reference unchanged. Only
                    // the BillingEntity setter updates both, so after this assignment the two can
                    // name different entities.
                    this.Inner.BillingEntityID = value;
					NotifyPropertyChanged("BillingEntityID");
				}
			}
		}		// BillingEntityID
		#endregion

		#region InvoiceTitle
		
		/// <summary>
		/// Gets or sets the value of the InvoiceTitle for the underlying <see cref="Invoice"/>.
		/// </summary>
		[DataMember]
        [XmlIgnore]
        public virtual System.String InvoiceTitle
		{		
			get 
			{
                return this.Inner.InvoiceTitle;					
			}
			set 
			{
                if (this.Inner.InvoiceTitle != value)
				{
                    NotifyPropertyChanging("InvoiceTitle");                    
                    this.Inner.InvoiceTitle = value;
					NotifyPropertyChanged("InvoiceTitle");
				}
			}
		}		// InvoiceTitle
		#endregion

		#region AutoBillingScheduleID
		
		/// <summary>
		/// Gets or sets the value of the AutoBillingScheduleID for the underlying <see cref="Invoice"/>.
		/// </summary>
		[DataMember]
        [XmlIgnore]
        public virtual System.Int64? AutoBillingScheduleID
		{		
			get 
			{
                return this.Inner.AutoBillingScheduleID;					
			}
			set 
			{
                if (this.Inner.AutoBillingScheduleID != value)
				{
                    NotifyPropertyChanging("AutoBillingScheduleID");                    
                    this.Inner.AutoBillingScheduleID = value;
					NotifyPropertyChanged("AutoBillingScheduleID");
				}
			}
		}		// AutoBillingScheduleID
		#endregion

		#region IncludesTax
		
		/// <summary>
		/// Gets or sets the value of the IncludesTax for the underlying <see cref="Invoice"/>.
		/// </summary>
		[DataMember]
        [XmlIgnore]
        public virtual System.Boolean IncludesTax
		{		
			get 
			{
                return this.Inner.IncludesTax;					
			}
			set 
			{
                if (this.Inner.IncludesTax != value)
				{
                    NotifyPropertyChanging("IncludesTax");                    
                    this.Inner.IncludesTax = value;
					NotifyPropertyChanged("IncludesTax");
				}
			}
		}		// IncludesTax
		#endregion

		#region TotalAmount
		
		/// <summary>
		/// Gets or sets the value of the TotalAmount for the underlying <see cref="Invoice"/>.
		/// </summary>
		[DataMember]
        [XmlIgnore]
        public virtual System.Decimal TotalAmount
		{		
			get 
			{
                return this.Inner.TotalAmount;					
			}
			set 
			{
                // Decimal equality ignores scale, so 10.5m and 10.50m compare equal. Assigning
                // 10.50m over a stored 10.5m keeps 10.5m and raises nothing. A caller that relies
                // on the scale for display will not see it change.
                if (this.Inner.TotalAmount != value)
				{
                    NotifyPropertyChanging("TotalAmount");                    
                    // TotalAmount is stored as given. Nothing here recomputes it from FeesTotal,
                    // DisbursementsTotal or CostRecoveriesTotal, and setting those does not touch
                    // TotalAmount.
                    this.Inner.TotalAmount = value;
					NotifyPropertyChanged("TotalAmount");
				}
			}
		}		// TotalAmount
		#endregion

		#region FeesTotal
		
		/// <summary>
		/// Gets or sets the value of the FeesTotal for the underlying <see cref="Invoice"/>.
		/// </summary>
		[DataMember]
        [XmlIgnore]
        public virtual System.Decimal? FeesTotal
		{		
			get 
			{
                return this.Inner.FeesTotal;					
			}
			set 
			{
                // This is a lifted nullable comparison. Going from null to 0 counts as a change
                // and raises both notifications, and so does going from 0 back to null. Assigning
                // null over null is silent. An absent total and a zero total are different values
                // here.
                if (this.Inner.FeesTotal != value)
				{
                    NotifyPropertyChanging("FeesTotal");                    
                    this.Inner.FeesTotal = value;
					NotifyPropertyChanged("FeesTotal");
				}
			}
		}		// FeesTotal
		#endregion

		#region DisbursementsTotal
		
		/// <summary>
		/// Gets or sets the value of the DisbursementsTotal for the underlying <see cref="Invoice"/>.
		/// </summary>
		[DataMember]
        [XmlIgnore]
        public virtual System.Decimal? DisbursementsTotal
		{		
			get 
			{
                return this.Inner.DisbursementsTotal;					
			}
			set 
			{
                if (this.Inner.DisbursementsTotal != value)
				{
                    NotifyPropertyChanging("DisbursementsTotal");                    
                    this.Inner.DisbursementsTotal = value;
					NotifyPropertyChanged("DisbursementsTotal");
				}
			}
		}		// DisbursementsTotal
		#endregion

		#region CostRecoveriesTotal
		
		/// <summary>
		/// Gets or sets the value of the CostRecoveriesTotal for the underlying <see cref="Invoice"/>.
		/// </summary>
		[DataMember]
        [XmlIgnore]
        public virtual System.Decimal? CostRecoveriesTotal
		{		
			get 
			{
                return this.Inner.CostRecoveriesTotal;					
			}
			set 
			{
                if (this.Inner.CostRecoveriesTotal != value)
				{
                    NotifyPropertyChanging("CostRecoveriesTotal");                    
                    this.Inner.CostRecoveriesTotal = value;
					NotifyPropertyChanged("CostRecoveriesTotal");
				}
			}
		}		// CostRecoveriesTotal
		#endregion

		#region FeesChangedAmount
		
		/// <summary>
		/// Gets or sets the value of the FeesChangedAmount for the underlying <see cref="Invoice"/>.
		/// </summary>
		[DataMember]
        [XmlIgnore]
        public virtual System.Decimal? FeesChangedAmount
		{		
			get 
			{
                return this.Inner.FeesChangedAmount;					
			}
			set 
			{
                if (this.Inner.FeesChangedAmount != value)
				{
                    NotifyPropertyChanging("FeesChangedAmount");                    
                    this.Inner.FeesChangedAmount = value;
					NotifyPropertyChanged("FeesChangedAmount");
				}
			}
		}		// FeesChangedAmount
		#endregion

		#region FeesChangedPercentage
		
		/// <summary>
		/// Gets or sets the value of the FeesChangedPercentage for the underlying <see cref="Invoice"/>.
		/// </summary>
		[DataMember]
        [XmlIgnore]
        public virtual System.Decimal? FeesChangedPercentage
		{		
			get 
			{
                return this.Inner.FeesChangedPercentage;					
			}
			set 
			{
                if (this.Inner.FeesChangedPercentage != value)
				{
                    NotifyPropertyChanging("FeesChangedPercentage");                    
                    // The value is stored exactly as passed. Nothing in this class links it to
                    // FeesChangedAmount, so setting one leaves the other as it was.
                    this.Inner.FeesChangedPercentage = value;
					NotifyPropertyChanged("FeesChangedPercentage");
				}
			}
		}		// FeesChangedPercentage
		#endregion

		#region DisbursementsPaid
		
		/// <summary>
		/// Gets or sets the value of the DisbursementsPaid for the underlying <see cref="Invoice"/>.
		/// </summary>
		[DataMember]
        [XmlIgnore]
        public virtual System.Decimal DisbursementsPaid
		{		
			get 
			{
                return this.Inner.DisbursementsPaid;					
			}
			set 
			{
                if (this.Inner.DisbursementsPaid != value)
				{
                    NotifyPropertyChanging("DisbursementsPaid");                    
                    this.Inner.DisbursementsPaid = value;
					NotifyPropertyChanged("DisbursementsPaid");
				}
			}
		}		// DisbursementsPaid
		#endregion
		#endregion
		#region Public Decorated Collections
		#region Allocations
		
		/// <summary>
		/// Exposes the Allocations inner object for decoration
		/// </summary>
		[XmlIgnore]
		public virtual ObservableSet<InvoiceAllocation> Allocations
		{		
			get 
			{
				// This collection has no [DataMember], so data-contract serialization leaves the
				// set out and only the scalar members are written. Items added to or removed from
				// the returned set go straight to the Invoice. "Allocations" is raised only when
				// the whole set is replaced through this setter.
				return this.Inner.Allocations;
			}
			set 
			{
				if (this.Inner.Allocations != value)
				{
					NotifyPropertyChanging("Allocations");
                    this.Inner.Allocations = value;
					NotifyPropertyChanged("Allocations");
				}
			}
		}		// Allocations
		#endregion

		#region ChildInvoices
		
		/// <summary>
		/// Exposes the ChildInvoices inner object for decoration
		/// </summary>
		[XmlIgnore]
		public virtual ObservableSet<Invoice> ChildInvoices
		{		
			get 
			{
				// Adding an invoice to this set does not set that invoice's Parent or
				// ParentInvoiceID. Those are written only through the Parent setter of a decorator
				// around the child.
				return this.Inner.ChildInvoices;
			}
			set 
			{
				if (this.Inner.ChildInvoices != value)
				{
					NotifyPropertyChanging("ChildInvoices");
                    this.Inner.ChildInvoices = value;
					NotifyPropertyChanged("ChildInvoices");
				}
			}
		}		// ChildInvoices
		#endregion

		#region CreditNotes
		
		/// <summary>
		/// Exposes the CreditNotes inner object for decoration
		/// </summary>
		[XmlIgnore]
		public virtual ObservableSet<CreditNote> CreditNotes
		{		
			get 
			{
				return this.Inner.CreditNotes;
			}
			set 
			{
				if (this.Inner.CreditNotes != value)
				{
					NotifyPropertyChanging("CreditNotes");
                    this.Inner.CreditNotes = value;
					NotifyPropertyChanged("CreditNotes");
				}
			}
		}		// CreditNotes
		#endregion

		#region InvoiceInstalmentPlans
		
		/// <summary>
		/// Exposes the InvoiceInstalmentPlans inner object for decoration
		/// </summary>
		[XmlIgnore]
		public virtual ObservableSet<InvoiceInstalmentPlan> InvoiceInstalmentPlans
		{		
			get 
			{
				return this.Inner.InvoiceInstalmentPlans;
			}
			set 
			{
				if (this.Inner.InvoiceInstalmentPlans != value)
				{
					NotifyPropertyChanging("InvoiceInstalmentPlans");
                    this.Inner.InvoiceInstalmentPlans = value;
					NotifyPropertyChanged("InvoiceInstalmentPlans");
				}
			}
		}		// InvoiceInstalmentPlans
		#endregion

		#region InvoiceItems
		
		/// <summary>
		/// Exposes the InvoiceItems inner object for decoration
		/// </summary>
		[XmlIgnore]
		public virtual ObservableSet<InvoiceItem> InvoiceItems
		{		
			get 
			{
				// Changes made inside the returned set, such as adding or removing items, do not
				// pass through this property. "InvoiceItems" is raised only when the whole set is
				// replaced.
				return this.Inner.InvoiceItems;
			}
			set 
			{
				if (this.Inner.InvoiceItems != value)
				{
					NotifyPropertyChanging("InvoiceItems");
                    this.Inner.InvoiceItems = value;
					NotifyPropertyChanged("InvoiceItems");
				}
			}
		}		// InvoiceItems
		#endregion

		#region InvoiceLabels
		
		/// <summary>
		/// Exposes the InvoiceLabels inner object for decoration
		/// </summary>
		[XmlIgnore]
		public virtual ObservableSet<InvoiceLabel> InvoiceLabels
		{		
			get 
			{
				return this.Inner.InvoiceLabels;
			}
			set 
			{
				if (this.Inner.InvoiceLabels != value)
				{
					NotifyPropertyChanging("InvoiceLabels");
                    this.Inner.InvoiceLabels = value;
					NotifyPropertyChanged("InvoiceLabels");
				}
			}
		}		// InvoiceLabels
		#endregion

		#region InvoiceNotes
		
		/// <summary>
		/// Exposes the InvoiceNotes inner object for decoration
		/// </summary>
		[XmlIgnore]
		public virtual ObservableSet<InvoiceNote> InvoiceNotes
		{		
			get 
			{
				return this.Inner.InvoiceNotes;
			}
			set 
			{
				if (this.Inner.InvoiceNotes != value)
				{
					NotifyPropertyChanging("InvoiceNotes");
                    this.Inner.InvoiceNotes = value;
					NotifyPropertyChanged("InvoiceNotes");
				}
			}
		}		// InvoiceNotes
		#endregion

		#region LedgerEntries
		
		/// <summary>
		/// Exposes the LedgerEntries inner object for decoration
		/// </summary>
		[XmlIgnore]
		public virtual ObservableSet<LedgerEntry> LedgerEntries
		{		
			get 
			{
				// Changes made inside the returned set do not pass through this property.
				// "LedgerEntries" is raised only when the set instance is replaced.
				return this.Inner.LedgerEntries;
			}
			set 
			{
				if (this.Inner.LedgerEntries != value)
				{
					NotifyPropertyChanging("LedgerEntries");
                    this.Inner.LedgerEntries = value;
					NotifyPropertyChanged("LedgerEntries");
				}
			}
		}		// LedgerEntries
		#endregion

		#region MatterBillingStages
		
		/// <summary>
		/// Exposes the MatterBillingStages inner object for decoration
		/// </summary>
		[XmlIgnore]
		public virtual ObservableSet<MatterBillingStage> MatterBillingStages
		{		
			get 
			{
				return this.Inner.MatterBillingStages;
			}
			set 
			{
				if (this.Inner.MatterBillingStages != value)
				{
					NotifyPropertyChanging("MatterBillingStages");
                    this.Inner.MatterBillingStages = value;
					NotifyPropertyChanged("MatterBillingStages");
				}
			}
		}		// MatterBillingStages
		#endregion
		#endregion

        #region Public Decorated References
		#region BillingEntity
		
		/// <summary>
		/// Exposes the BillingEntity inner object for decoration
		/// </summary>
		[XmlIgnore]
		public virtual Entity BillingEntity
		{		
			// This reference has no [DataMember], so data-contract serialization carries the link
			// only as BillingEntityID. The entity object itself is not written.
			get 
			{
				return this.Inner.BillingEntity;
			}
			set 
			{
				// Assigning the entity that is already held does nothing at all. So if
				// BillingEntityID was set directly to another value, assigning the same reference
				// again does not bring the key back in line. Reference and key move together only
				// when this setter actually changes the reference.
				if (this.Inner.BillingEntity != value)
				{
					NotifyPropertyChanging("BillingEntity");
                    this.Inner.BillingEntity = value;		
                    // The key is copied from the entity once, at the moment of assignment. If that
                    // Entity's EntityID changes later, BillingEntityID keeps the old number until
                    // the reference is assigned again. The key is written before the Changed call
                    // so that handlers see the reference and the key in step. Only the name
                    // "BillingEntity" is raised, so anything bound to BillingEntityID must also
                    // listen for that name.
                    this.Inner.BillingEntityID = (value == null) ? null : value.EntityID;
					NotifyPropertyChanged("BillingEntity");
				}
			}
		}		// BillingEntity
		#endregion

		#region DebtorPlan
		
		/// <summary>
		/// Exposes the DebtorPlan inner object for decoration
		/// </summary>
		[XmlIgnore]
		public virtual DebtorPlan DebtorPlan
		{		
			get 
			{
				return this.Inner.DebtorPlan;
			}
			set 
			{
				if (this.Inner.DebtorPlan != value)
				{
					NotifyPropertyChanging("DebtorPlan");
                    this.Inner.DebtorPlan = value;		
                    // A null plan clears DebtorPlanID to null. Any other plan copies its
                    // DebtorPlanID as it is right now. Only "DebtorPlan" is raised, so listeners
                    // bound to DebtorPlanID must also watch this name.
                    this.Inner.DebtorPlanID = (value == null) ? null : value.DebtorPlanID;
					NotifyPropertyChanged("DebtorPlan");
				}
			}
		}		// DebtorPlan
		#endregion

		#region DraftApprover
		
		/// <summary>
		/// Exposes the DraftApprover inner object for decoration
		/// </summary>
		[XmlIgnore]
		public virtual Employee DraftApprover
		{		
			get 
			{
				return this.Inner.DraftApprover;
			}
			set 
			{
				if (this.Inner.DraftApprover != value)
				{
					NotifyPropertyChanging("DraftApprover");
                    this.Inner.DraftApprover = value;		
                    // The key is taken from EmployeeID at assignment. The same employee may also
                    // hold FinalApprover, and each key is updated only by its own setter. Only
                    // "DraftApprover" is raised, not "DraftApproverID".
                    this.Inner.DraftApproverID = (value == null) ? null : value.EmployeeID;
					NotifyPropertyChanged("DraftApprover");
				}
			}
		}		// DraftApprover
		#endregion

		#region FinalApprover
		
		/// <summary>
		/// Exposes the FinalApprover inner object for decoration
		/// </summary>
		[XmlIgnore]
		public virtual Employee FinalApprover
		{		
			get 
			{
				return this.Inner.FinalApprover;
			}
			set 
			{
				if (this.Inner.FinalApprover != value)
				{
					NotifyPropertyChanging("FinalApprover");
                    this.Inner.FinalApprover = value;		
                    // The key is taken from EmployeeID at assignment and is null when the approver
                    // is cleared. Only "FinalApprover" is raised, not "FinalApproverID".
                    this.Inner.FinalApproverID = (value == null) ? null : value.EmployeeID;
					NotifyPropertyChanged("FinalApprover");
				}
			}
		}		// FinalApprover
		#endregion

		#region Matter
		
		/// <summary>
		/// Exposes the Matter inner object for decoration
		/// </summary>
		[XmlIgnore]
		public virtual Matter Matter
		{		
			get 
			{
				return this.Inner.Matter;
			}
			set 
			{
				if (this.Inner.Matter != value)
				{
					NotifyPropertyChanging("Matter");
					this.Inner.Matter = value;
					// MatterID is a non-nullable Int64, so clearing Matter stores default(Int64),
					// which is 0, not null. Code that checks for "no matter" has to treat MatterID
					// == 0 the same as a null Matter.
					this.Inner.MatterID = (value == null) ? default(Int64) : value.MatterID;
					NotifyPropertyChanged("Matter");
				}
			}
		}		// Matter
		#endregion

		#region Parent
		
		/// <summary>
		/// Exposes the Parent inner object for decoration
		/// </summary>
		[XmlIgnore]
		public virtual Invoice Parent
		{		
			get 
			{
				return this.Inner.Parent;
			}
			set 
			{
				if (this.Inner.Parent != value)
				{
					NotifyPropertyChanging("Parent");
                    this.Inner.Parent = value;		
                    // Only this side of the link is written here. The ChildInvoices sets of the
                    // old and new parent are left as they are. ParentInvoiceID takes
                    // value.InvoiceID as it stands now, so a parent whose InvoiceID is assigned
                    // later leaves a stale key behind.
                    this.Inner.ParentInvoiceID = (value == null) ? null : value.InvoiceID;
					NotifyPropertyChanged("Parent");
				}
			}
		}		// Parent
		#endregion

		#region Transaction
		
		/// <summary>
		/// Exposes the Transaction inner object for decoration
		/// </summary>
		[XmlIgnore]
		public virtual Transaction Transaction
		{		
			get 
			{
				return this.Inner.Transaction;
			}
			set 
			{
				if (this.Inner.Transaction != value)
				{
					NotifyPropertyChanging("Transaction");
                    this.Inner.Transaction = value;		
                    // A null transaction clears TransactionID to null. Otherwise the key is copied
                    // once from value.TransactionID. Only "Transaction" is raised, so bindings on
                    // TransactionID must also listen for it.
                    this.Inner.TransactionID = (value == null) ? null : value.TransactionID;
					NotifyPropertyChanged("Transaction");
				}
			}
		}		// Transaction
		#endregion
		#endregion
	}
}
