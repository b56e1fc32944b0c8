/*
 * Wraps a domain Matter so that UI code can bind to it and be told before and after each field
 * changes. Every property reads straight from, and writes straight to, the wrapped Inner object,
 * so the decorator keeps no copy of its own. A write raises the changing notification, stores the
 * value, then raises the changed notification. The write is skipped entirely when the new value
 * equals the current one. Scalar fields compare by value, while collection and related-object
 * properties compare by reference. The Client, Division and ACL setters also copy the related
 * object's key into the matching ID field, so object and key stay in step.
 */
using System;
using System.ComponentModel;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    /// <summary>
    /// With DataContract on the class, the data-contract serializer writes only members marked
    /// DataMember. Here that means the scalar fields; the related objects and collections further
    /// down carry no DataMember and are left out. Every property also carries XmlIgnore, so an
    /// XmlSerializer sees none of the mapped properties.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public class MatterDecorator
    : Decorator<LANBEREX.Infrastructure.Domain.Matter>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
    {
        /// <summary>
        /// Takes the Matter to decorate and passes it to the base class; the properties below read
        /// and write through Inner. The getters hold no cached value, so a change made directly on
        /// the wrapped object is seen at the next read but raises no notification.
        /// </summary>
        public MatterDecorator(global::LANBEREX.Infrastructure.Domain.Matter inner)
            : base(inner)
        {
        }
        /// <summary>
        /// Pattern shared by every scalar property: the getter returns the wrapped value unchanged.
        /// The setter raises PropertyChanging, writes, then raises PropertyChanged, both with the
        /// literal property name. That literal must match the property name exactly, or listeners
        /// keyed on the name will miss the change.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual long MatterID
        {
            get { return Inner.MatterID; }
            set
            {
                // An equal value is a no-op: setting MatterID to 42 when it is already 42 raises
                // neither event. A binding that writes back the value it just read therefore does
                // not re-trigger its listeners.
                if (Inner.MatterID != value)
                {
                    // Changing fires while the old value is still stored, so a handler can still
                    // read it. Changed fires after the write, when the getter already returns the
                    // new value.
                    NotifyPropertyChanging("MatterID");
                    Inner.MatterID = value;
                    NotifyPropertyChanged("MatterID");
                }
            }
        }
        /// <summary>
        /// Also written by the Client setter further down. Setting ClientID here updates only the
        /// number and leaves the Client reference as it was. The two may then point at different
        /// clients until Client is assigned again.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual long ClientID
        {
            get { return Inner.ClientID; }
            set
            {
                if (Inner.ClientID != value)
                {
                    NotifyPropertyChanging("ClientID");
                    Inner.ClientID = value;
                    NotifyPropertyChanged("ClientID");
                }
            }
        }
        /// <summary>
        /// For strings, the != operator compares contents, not references, so assigning an equal
        /// string held in a different instance raises no events. Null and the empty string are
        /// different values here, so switching between them does notify.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual string MatterNumber
        {
            get { return Inner.MatterNumber; }
            set
            {
                if (Inner.MatterNumber != value)
                {
                    NotifyPropertyChanging("MatterNumber");
                    Inner.MatterNumber = value;
                    NotifyPropertyChanged("MatterNumber");
                }
            }
        }
        /// <summary>
        /// A short compared by value. No range check is made, so any short value is stored and
        /// notified.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual short Status
        {
            get { return Inner.Status; }
            set
            {
                if (Inner.Status != value)
                {
                    NotifyPropertyChanging("Status");
                    Inner.Status = value;
                    NotifyPropertyChanged("Status");
                }
            }
        }
        /// <summary>
        /// Same string rule as MatterNumber. No trimming or length check happens here, so whatever
        /// text the caller supplies is passed to the Matter as is.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual string Details
        {
            get { return Inner.Details; }
            set
            {
                if (Inner.Details != value)
                {
                    NotifyPropertyChanging("Details");
                    Inner.Details = value;
                    NotifyPropertyChanged("Details");
                }
            }
        }
        /// <summary>
        /// Kept in step by the Division setter below, but not the other way round: writing the ID
        /// alone leaves the Division reference unchanged.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual long DivisionID
        {
            get { return Inner.DivisionID; }
            set
            {
                if (Inner.DivisionID != value)
                {
                    NotifyPropertyChanging("DivisionID");
                    Inner.DivisionID = value;
                    NotifyPropertyChanged("DivisionID");
                }
            }
        }
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual string Comments
        {
            get { return Inner.Comments; }
            set
            {
                if (Inner.Comments != value)
                {
                    NotifyPropertyChanging("Comments");
                    Inner.Comments = value;
                    NotifyPropertyChanged("Comments");
                }
            }
        }
        /// <summary>
        /// Only a flag on the wrapped object. Nothing here removes or hides the Matter, and
        /// flipping the flag raises the usual pair of events like any other field.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual bool IsDeleted
        {
            get { return Inner.IsDeleted; }
            set
            {
                if (Inner.IsDeleted != value)
                {
                    NotifyPropertyChanging("IsDeleted");
                    Inner.IsDeleted = value;
                    NotifyPropertyChanged("IsDeleted");
                }
            }
        }
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual byte[] Timestamp
        {
            get { return Inner.Timestamp; }
            set
            {
                // For a byte array, != compares references, not contents. Assigning a new array
                // holding the same bytes therefore counts as a change and raises both events.
                // Changing bytes inside the current array goes through no setter and raises
                // nothing.
                if ((Inner.Timestamp != value))
                {
                    NotifyPropertyChanging("Timestamp");
                    Inner.Timestamp = value;
                    NotifyPropertyChanged("Timestamp");
                }
            }
        }
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual global::System.DateTime CreatedOn
        {
            get { return Inner.CreatedOn; }
            set
            {
                // DateTime inequality compares ticks only and ignores Kind. A value with the same
                // ticks but a different Kind, such as Local instead of Utc, is treated as no
                // change, and the new Kind is not stored.
                if (Inner.CreatedOn != value)
                {
                    NotifyPropertyChanging("CreatedOn");
                    Inner.CreatedOn = value;
                    NotifyPropertyChanged("CreatedOn");
                }
            }
        }
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual string CreatedBy
        {
            get { return Inner.CreatedBy; }
            set
            {
                if (Inner.CreatedBy != value)
                {
                    NotifyPropertyChanging("CreatedBy");
                    Inner.CreatedBy = value;
                    NotifyPropertyChanged("CreatedBy");
                }
            }
        }
        /// <summary>
        /// Nothing in this class sets LastUpdatedOn or LastUpdatedBy when other fields change; they
        /// move only when a caller assigns them.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual global::System.DateTime LastUpdatedOn
        {
            get { return Inner.LastUpdatedOn; }
            set
            {
                if (Inner.LastUpdatedOn != value)
                {
                    NotifyPropertyChanging("LastUpdatedOn");
                    Inner.LastUpdatedOn = value;
                    NotifyPropertyChanged("LastUpdatedOn");
                }
            }
        }
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual string LastUpdatedBy
        {
            get { return Inner.LastUpdatedBy; }
            set
            {
                if (Inner.LastUpdatedBy != value)
                {
                    NotifyPropertyChanging("LastUpdatedBy");
                    Inner.LastUpdatedBy = value;
                    NotifyPropertyChanged("LastUpdatedBy");
                }
            }
        }
        /// <summary>
        /// global::System.String is the same type as string, so the content comparison described
        /// for MatterNumber applies here too.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual global::System.String ClientRef
        {
            get { return Inner.ClientRef; }
            set
            {
                if (Inner.ClientRef != value)
                {
                    NotifyPropertyChanging("ClientRef");
                    Inner.ClientRef = value;
                    NotifyPropertyChanged("ClientRef");
                }
            }
        }
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual global::System.String ExternalID
        {
            get { return Inner.ExternalID; }
            set
            {
                if (Inner.ExternalID != value)
                {
                    NotifyPropertyChanging("ExternalID");
                    Inner.ExternalID = value;
                    NotifyPropertyChanged("ExternalID");
                }
            }
        }
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual global::System.Nullable<global::System.Guid> ACLGuid
        {
            get { return Inner.ACLGuid; }
            set
            {
                // For a Nullable<Guid>, the lifted != treats two nulls as equal and a null against
                // any Guid as different, so going from null to a value, or back, notifies. The ACL
                // setter further down writes this field on the Matter directly, bypassing this
                // setter, so no ACLGuid events fire on that path.
                if (Inner.ACLGuid != value)
                {
                    NotifyPropertyChanging("ACLGuid");
                    Inner.ACLGuid = value;
                    NotifyPropertyChanged("ACLGuid");
                }
            }
        }
        /// <summary>
        /// Guid is a struct compared by its full value, so an equal Guid obtained from a different
        /// source counts as no change.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual global::System.Guid UniqueID
        {
            get { return Inner.UniqueID; }
            set
            {
                if (Inner.UniqueID != value)
                {
                    NotifyPropertyChanging("UniqueID");
                    Inner.UniqueID = value;
                    NotifyPropertyChanged("UniqueID");
                }
            }
        }
        /// <summary>
        /// Held as one string that this class neither parses nor checks, so any format the caller
        /// writes is stored. Nothing here links it to the MatterLabels set below.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual global::System.String LabelIDs
        {
            get { return Inner.LabelIDs; }
            set
            {
                if (Inner.LabelIDs != value)
                {
                    NotifyPropertyChanging("LabelIDs");
                    Inner.LabelIDs = value;
                    NotifyPropertyChanged("LabelIDs");
                }
            }
        }
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual global::System.Nullable<bool> MPV_NonBillable
        {
            get { return Inner.MPV_NonBillable; }
            set
            {
                // A nullable bool has three states, and the lifted comparison treats null, true
                // and false as distinct. Moving from null to false therefore notifies even though
                // neither value is true.
                if (Inner.MPV_NonBillable != value)
                {
                    NotifyPropertyChanging("MPV_NonBillable");
                    Inner.MPV_NonBillable = value;
                    NotifyPropertyChanged("MPV_NonBillable");
                }
            }
        }
        /// <summary>
        /// Null against a date counts as different; two dates follow the tick-only rule given for
        /// CreatedOn.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual global::System.Nullable<global::System.DateTime> MPV_InstructionDate
        {
            get { return Inner.MPV_InstructionDate; }
            set
            {
                if (Inner.MPV_InstructionDate != value)
                {
                    NotifyPropertyChanging("MPV_InstructionDate");
                    Inner.MPV_InstructionDate = value;
                    NotifyPropertyChanged("MPV_InstructionDate");
                }
            }
        }
        /// <summary>
        /// No order is enforced between this date and MPV_InstructionDate; each setter checks only
        /// its own old value.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual global::System.Nullable<global::System.DateTime> MPV_CompletionDate
        {
            get { return Inner.MPV_CompletionDate; }
            set
            {
                if (Inner.MPV_CompletionDate != value)
                {
                    NotifyPropertyChanging("MPV_CompletionDate");
                    Inner.MPV_CompletionDate = value;
                    NotifyPropertyChanged("MPV_CompletionDate");
                }
            }
        }
        /// <summary>
        /// Stored as a single string without parsing or validation; an equal string in a new
        /// instance raises nothing.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual global::System.String MPV_MatterCategories
        {
            get { return Inner.MPV_MatterCategories; }
            set
            {
                if (Inner.MPV_MatterCategories != value)
                {
                    NotifyPropertyChanging("MPV_MatterCategories");
                    Inner.MPV_MatterCategories = value;
                    NotifyPropertyChanged("MPV_MatterCategories");
                }
            }
        }
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual global::System.Nullable<long> EM_ResponsiblePersonID
        {
            get { return Inner.EM_ResponsiblePersonID; }
            set
            {
                // Writes only the ID. The sort name, department, initials and employee number that
                // follow are separate fields on the Matter and are not refreshed from it. A caller
                // that changes the person must set those too, or they keep describing the previous
                // one.
                if (Inner.EM_ResponsiblePersonID != value)
                {
                    NotifyPropertyChanging("EM_ResponsiblePersonID");
                    Inner.EM_ResponsiblePersonID = value;
                    NotifyPropertyChanged("EM_ResponsiblePersonID");
                }
            }
        }
        /// <summary>
        /// Each descriptive field notifies under its own name, so a view bound to the sort name
        /// hears nothing when only the ID changes.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual global::System.String EM_ResponsiblePersonSortName
        {
            get { return Inner.EM_ResponsiblePersonSortName; }
            set
            {
                if (Inner.EM_ResponsiblePersonSortName != value)
                {
                    NotifyPropertyChanging("EM_ResponsiblePersonSortName");
                    Inner.EM_ResponsiblePersonSortName = value;
                    NotifyPropertyChanged("EM_ResponsiblePersonSortName");
                }
            }
        }
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual global::System.String EM_ResponsiblePersonDepartment
        {
            get { return Inner.EM_ResponsiblePersonDepartment; }
            set
            {
                if (Inner.EM_ResponsiblePersonDepartment != value)
                {
                    NotifyPropertyChanging("EM_ResponsiblePersonDepartment");
                    Inner.EM_ResponsiblePersonDepartment = value;
                    NotifyPropertyChanged("EM_ResponsiblePersonDepartment");
                }
            }
        }
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual global::System.String EM_ResponsiblePersonInitials
        {
            get { return Inner.EM_ResponsiblePersonInitials; }
            set
            {
                if (Inner.EM_ResponsiblePersonInitials != value)
                {
                    NotifyPropertyChanging("EM_ResponsiblePersonInitials");
                    Inner.EM_ResponsiblePersonInitials = value;
                    NotifyPropertyChanged("EM_ResponsiblePersonInitials");
                }
            }
        }
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual global::System.String EM_ResponsiblePersonEmployeeNumber
        {
            get { return Inner.EM_ResponsiblePersonEmployeeNumber; }
            set
            {
                if (Inner.EM_ResponsiblePersonEmployeeNumber != value)
                {
                    NotifyPropertyChanging("EM_ResponsiblePersonEmployeeNumber");
                    Inner.EM_ResponsiblePersonEmployeeNumber = value;
                    NotifyPropertyChanged("EM_ResponsiblePersonEmployeeNumber");
                }
            }
        }
        /// <summary>
        /// Same layout as the responsible-person group: a nullable ID and four text fields, each
        /// set and notified on its own.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual global::System.Nullable<long> EM_ActingPersonID
        {
            get { return Inner.EM_ActingPersonID; }
            set
            {
                // A null ID against a number counts as a change. Setting null twice in a row
                // raises events only the first time.
                if (Inner.EM_ActingPersonID != value)
                {
                    NotifyPropertyChanging("EM_ActingPersonID");
                    Inner.EM_ActingPersonID = value;
                    NotifyPropertyChanged("EM_ActingPersonID");
                }
            }
        }
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual global::System.String EM_ActingPersonSortName
        {
            get { return Inner.EM_ActingPersonSortName; }
            set
            {
                if (Inner.EM_ActingPersonSortName != value)
                {
                    NotifyPropertyChanging("EM_ActingPersonSortName");
                    Inner.EM_ActingPersonSortName = value;
                    NotifyPropertyChanged("EM_ActingPersonSortName");
                }
            }
        }
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual global::System.String EM_ActingPersonDepartment
        {
            get { return Inner.EM_ActingPersonDepartment; }
            set
            {
                if (Inner.EM_ActingPersonDepartment != value)
                {
                    NotifyPropertyChanging("EM_ActingPersonDepartment");
                    Inner.EM_ActingPersonDepartment = value;
                    NotifyPropertyChanged("EM_ActingPersonDepartment");
                }
            }
        }
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual global::System.String EM_ActingPersonInitials
        {
            get { return Inner.EM_ActingPersonInitials; }
            set
            {
                if (Inner.EM_ActingPersonInitials != value)
                {
                    NotifyPropertyChanging("EM_ActingPersonInitials");
                    Inner.EM_ActingPersonInitials = value;
                    NotifyPropertyChanged("EM_ActingPersonInitials");
                }
            }
        }
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual global::System.String EM_ActingPersonEmployeeNumber
        {
            get { return Inner.EM_ActingPersonEmployeeNumber; }
            set
            {
                if (Inner.EM_ActingPersonEmployeeNumber != value)
                {
                    NotifyPropertyChanging("EM_ActingPersonEmployeeNumber");
                    Inner.EM_ActingPersonEmployeeNumber = value;
                    NotifyPropertyChanged("EM_ActingPersonEmployeeNumber");
                }
            }
        }
        /// <summary>
        /// Third person group, again with no link between the ID and the text fields after it.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual global::System.Nullable<long> EM_AssistingPersonID
        {
            get { return Inner.EM_AssistingPersonID; }
            set
            {
                if (Inner.EM_AssistingPersonID != value)
                {
                    NotifyPropertyChanging("EM_AssistingPersonID");
                    Inner.EM_AssistingPersonID = value;
                    NotifyPropertyChanged("EM_AssistingPersonID");
                }
            }
        }
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual global::System.String EM_AssistingPersonSortName
        {
            get { return Inner.EM_AssistingPersonSortName; }
            set
            {
                if (Inner.EM_AssistingPersonSortName != value)
                {
                    NotifyPropertyChanging("EM_AssistingPersonSortName");
                    Inner.EM_AssistingPersonSortName = value;
                    NotifyPropertyChanged("EM_AssistingPersonSortName");
                }
            }
        }
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual global::System.String EM_AssistingPersonDepartment
        {
            get { return Inner.EM_AssistingPersonDepartment; }
            set
            {
                if (Inner.EM_AssistingPersonDepartment != value)
                {
                    NotifyPropertyChanging("EM_AssistingPersonDepartment");
                    Inner.EM_AssistingPersonDepartment = value;
                    NotifyPropertyChanged("EM_AssistingPersonDepartment");
                }
            }
        }
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual global::System.String EM_AssistingPersonInitials
        {
            get { return Inner.EM_AssistingPersonInitials; }
            set
            {
                if (Inner.EM_AssistingPersonInitials != value)
                {
                    NotifyPropertyChanging("EM_AssistingPersonInitials");
                    Inner.EM_AssistingPersonInitials = value;
                    NotifyPropertyChanged("EM_AssistingPersonInitials");
                }
            }
        }
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public virtual global::System.String EM_AssistingPersonEmployeeNumber
        {
            get { return Inner.EM_AssistingPersonEmployeeNumber; }
            set
            {
                if (Inner.EM_AssistingPersonEmployeeNumber != value)
                {
                    NotifyPropertyChanging("EM_AssistingPersonEmployeeNumber");
                    Inner.EM_AssistingPersonEmployeeNumber = value;
                    NotifyPropertyChanged("EM_AssistingPersonEmployeeNumber");
                }
            }
        }
        /// <summary>
        /// Collections carry no DataMember, so they stay out of data-contract serialization; of the
        /// matter's links only the scalar IDs travel.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.AccountingMatter> AccountingMatters
        {
            get { return Inner.AccountingMatters; }
            set
            {
                // ReferenceEquals means only replacing the whole set triggers a notification, and
                // a different set with identical items still notifies. Adding or removing items in
                // the current set does not pass through this setter at all.
                if (!ReferenceEquals(Inner.AccountingMatters, value))
                {
                    NotifyPropertyChanging("AccountingMatters");
                    Inner.AccountingMatters = value;
                    NotifyPropertyChanged("AccountingMatters");
                }
            }
        }
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public virtual LANBEREX.Infrastructure.Domain.ResourceACL ACL
        {
            get { return Inner.ACL; }
            set
            {
                if (!ReferenceEquals(Inner.ACL, value))
                {
                    NotifyPropertyChanging("ACL");
                    Inner.ACL = value;
                    // Between the two events, the key is copied from the new ACL into ACLGuid, so
                    // a handler for the ACL change already sees the matching key. Assigning null
                    // clears ACLGuid to null. The copy goes to the Matter directly, so only the
                    // ACL pair of events is raised, never the ACLGuid pair.
                    Inner.ACLGuid = value == null ? default(System.Nullable<System.Guid>) : value.ACLGuid;
                    NotifyPropertyChanged("ACL");
                }
            }
        }
        /// <summary>
        /// Assigning the set already held is ignored, since the reference test sees no change.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.MatterBillingStage> BillingStages
        {
            get { return Inner.BillingStages; }
            set
            {
                if (!ReferenceEquals(Inner.BillingStages, value))
                {
                    NotifyPropertyChanging("BillingStages");
                    Inner.BillingStages = value;
                    NotifyPropertyChanged("BillingStages");
                }
            }
        }
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public virtual LANBEREX.Infrastructure.Domain.Client Client
        {
            get { return Inner.Client; }
            set
            {
                if (!ReferenceEquals(Inner.Client, value))
                {
                    NotifyPropertyChanging("Client");
                    Inner.Client = value;
                    // Keeps ClientID consistent with the object: the new client's ClientID is
                    // copied, and null gives 0, the default for long. For example, assigning a
                    // client whose ClientID is 7 sets ClientID to 7 before the Client changed
                    // event fires. Listeners on ClientID get no event from this path, because the
                    // Matter field is written directly.
                    Inner.ClientID = value == null ? default(long) : value.ClientID;
                    NotifyPropertyChanged("Client");
                }
            }
        }
        /// <summary>
        /// Null is a valid assignment: ReferenceEquals against a non-null set is false, so clearing
        /// the set notifies, and a second null is then ignored.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.Disbursement> Disbursements
        {
            get { return Inner.Disbursements; }
            set
            {
                if (!ReferenceEquals(Inner.Disbursements, value))
                {
                    NotifyPropertyChanging("Disbursements");
                    Inner.Disbursements = value;
                    NotifyPropertyChanged("Disbursements");
                }
            }
        }
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public virtual LANBEREX.Infrastructure.Domain.Division Division
        {
            get { return Inner.Division; }
            set
            {
                if (!ReferenceEquals(Inner.Division, value))
                {
                    NotifyPropertyChanging("Division");
                    Inner.Division = value;
                    // As with Client, the key is copied before the changed event, null gives a
                    // DivisionID of 0, and no DivisionID event is raised.
                    Inner.DivisionID = value == null ? default(long) : value.DivisionID;
                    NotifyPropertyChanged("Division");
                }
            }
        }
        /// <summary>
        /// Collection setters swap the whole reference. The old set is not cleared or detached
        /// here, so anything still holding it keeps its contents.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.DocumentPacket> DocumentPackets
        {
            get { return Inner.DocumentPackets; }
            set
            {
                if (!ReferenceEquals(Inner.DocumentPackets, value))
                {
                    NotifyPropertyChanging("DocumentPackets");
                    Inner.DocumentPackets = value;
                    NotifyPropertyChanged("DocumentPackets");
                }
            }
        }
        /// <summary>
        /// The getter returns the Matter's property value as is, with no decorator applied to the
        /// items it contains.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.Document> Documents
        {
            get { return Inner.Documents; }
            set
            {
                if (!ReferenceEquals(Inner.Documents, value))
                {
                    NotifyPropertyChanging("Documents");
                    Inner.Documents = value;
                    NotifyPropertyChanged("Documents");
                }
            }
        }
        /// <summary>
        /// Separate from the three EM_ person groups above; nothing in this class keeps this set
        /// and those fields in agreement.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.EmployeeMatter> EmployeeMatters
        {
            get { return Inner.EmployeeMatters; }
            set
            {
                if (!ReferenceEquals(Inner.EmployeeMatters, value))
                {
                    NotifyPropertyChanging("EmployeeMatters");
                    Inner.EmployeeMatters = value;
                    NotifyPropertyChanged("EmployeeMatters");
                }
            }
        }
        /// <summary>
        /// Event order matches the scalar setters, so one handler can serve both kinds of property.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.Invoice> Invoices
        {
            get { return Inner.Invoices; }
            set
            {
                if (!ReferenceEquals(Inner.Invoices, value))
                {
                    NotifyPropertyChanging("Invoices");
                    Inner.Invoices = value;
                    NotifyPropertyChanged("Invoices");
                }
            }
        }
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.Lodgement> Lodgements
        {
            get { return Inner.Lodgements; }
            set
            {
                if (!ReferenceEquals(Inner.Lodgements, value))
                {
                    NotifyPropertyChanging("Lodgements");
                    Inner.Lodgements = value;
                    NotifyPropertyChanged("Lodgements");
                }
            }
        }
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.MatterAssociate> MatterAssociates
        {
            get { return Inner.MatterAssociates; }
            set
            {
                if (!ReferenceEquals(Inner.MatterAssociates, value))
                {
                    NotifyPropertyChanging("MatterAssociates");
                    Inner.MatterAssociates = value;
                    NotifyPropertyChanged("MatterAssociates");
                }
            }
        }
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.MatterBudget> MatterBudgets
        {
            get { return Inner.MatterBudgets; }
            set
            {
                if (!ReferenceEquals(Inner.MatterBudgets, value))
                {
                    NotifyPropertyChanging("MatterBudgets");
                    Inner.MatterBudgets = value;
                    NotifyPropertyChanged("MatterBudgets");
                }
            }
        }
        /// <summary>
        /// Replacing this set does not update LabelIDs, and writing LabelIDs does not touch this
        /// set.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.MatterLabel> MatterLabels
        {
            get { return Inner.MatterLabels; }
            set
            {
                if (!ReferenceEquals(Inner.MatterLabels, value))
                {
                    NotifyPropertyChanging("MatterLabels");
                    Inner.MatterLabels = value;
                    NotifyPropertyChanged("MatterLabels");
                }
            }
        }
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.MatterNotification> MatterNotifications
        {
            get { return Inner.MatterNotifications; }
            set
            {
                if (!ReferenceEquals(Inner.MatterNotifications, value))
                {
                    NotifyPropertyChanging("MatterNotifications");
                    Inner.MatterNotifications = value;
                    NotifyPropertyChanged("MatterNotifications");
                }
            }
        }
        /// <summary>
        /// Replacing this set leaves the MPV_ fields above as they were; this class does not
        /// recompute them from the new values.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.MatterPropertyValue> MatterPropertyValues
        {
            get { return Inner.MatterPropertyValues; }
            set
            {
                if (!ReferenceEquals(Inner.MatterPropertyValues, value))
                {
                    NotifyPropertyChanging("MatterPropertyValues");
                    Inner.MatterPropertyValues = value;
                    NotifyPropertyChanged("MatterPropertyValues");
                }
            }
        }
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.MatterWorkflow> MatterWorkflows
        {
            get { return Inner.MatterWorkflows; }
            set
            {
                if (!ReferenceEquals(Inner.MatterWorkflows, value))
                {
                    NotifyPropertyChanging("MatterWorkflows");
                    Inner.MatterWorkflows = value;
                    NotifyPropertyChanged("MatterWorkflows");
                }
            }
        }
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.RateDefinition> RateDefinitions
        {
            get { return Inner.RateDefinitions; }
            set
            {
                if (!ReferenceEquals(Inner.RateDefinitions, value))
                {
                    NotifyPropertyChanging("RateDefinitions");
                    Inner.RateDefinitions = value;
                    NotifyPropertyChanged("RateDefinitions");
                }
            }
        }
        /// <summary>
        /// Task here is the domain type, fully qualified from the Domain namespace, not the
        /// framework's threading Task.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.Task> Tasks
        {
            get { return Inner.Tasks; }
            set
            {
                if (!ReferenceEquals(Inner.Tasks, value))
                {
                    NotifyPropertyChanging("Tasks");
                    Inner.Tasks = value;
                    NotifyPropertyChanged("Tasks");
                }
            }
        }
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.TransitEntry> TransitEntries
        {
            get { return Inner.TransitEntries; }
            set
            {
                if (!ReferenceEquals(Inner.TransitEntries, value))
                {
                    NotifyPropertyChanging("TransitEntries");
                    Inner.TransitEntries = value;
                    NotifyPropertyChanged("TransitEntries");
                }
            }
        }
        /// <summary>
        /// Like the other collections, this setter raises Changing before and Changed after the
        /// swap, and the getter still returns the old set while Changing is handled.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public virtual LANBEREX.Infrastructure.Domain.ObservableSet<LANBEREX.Infrastructure.Domain.WorkItemEntry> WorkItemEntries
        {
            get { return Inner.WorkItemEntries; }
            set
            {
                if (!ReferenceEquals(Inner.WorkItemEntries, value))
                {
                    NotifyPropertyChanging("WorkItemEntries");
                    Inner.WorkItemEntries = value;
                    NotifyPropertyChanged("WorkItemEntries");
                }
            }
        }
    }
}
