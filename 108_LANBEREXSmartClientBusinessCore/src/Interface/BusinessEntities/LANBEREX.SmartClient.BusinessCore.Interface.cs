/*
 * Holds the data carriers and string keys of the business-core client UI. Decorator classes wrap
 * domain objects (resources, divisions, document packets, employee-client links) and add formatted
 * views of related objects, keeping the formatted wrapper and the wrapped object's own reference
 * in step when a related object is set. Event-argument classes carry data with named event topics;
 * the item-list extension args let listeners add columns and then store and read values by entity
 * and column name. Constant classes hold the literal strings used as keys for actions, commands,
 * event topics, report categories and reports, views, extension sites and workspaces.
 */
using LANBEREX.BusinessCore.Interface.Configuration;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.UI;
using Microsoft.Practices.CompositeUI;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace LANBEREX.SmartClient.BusinessCore.Interface.BusinessEntities
{
    /// <summary>
    /// Rows is not initialised here, so it stays null until assigned.
    /// </summary>
    public class FormattedMatterBillingPlanSummary
    {
        public IList<FormattedMatterBillingPlanRow> Rows { get; set; }
    }

    /// <summary>
    /// One stage of a billing plan; amounts and date are nullable, so a row can leave any of them
    /// empty.
    /// </summary>
    public class FormattedMatterBillingPlanRow
    {
        public string StageName { get; set; }
        public decimal? EstimatedFees { get; set; }
        public decimal? ActualFees { get; set; }
        public decimal? EstimatedDisbursement { get; set; }
        public decimal? ActualDisbursement { get; set; }
        public string Status { get; set; }
        public DateTime? Date { get; set; }
    }
}
namespace LANBEREX.SmartClient.BusinessCore.Interface.BusinessEntities
{
    /// <summary>
    /// Every IResource property get and set is forwarded straight to the wrapped resource, so a
    /// change lands on Inner at once and reads always reflect Inner.
    /// </summary>
    public class FormattedResource : Decorator<IResource>, IResource
    {
        public FormattedResource(IResource inner)
            : base(inner)
        {
        }

        #region IResource Members

        public long ResourceID
        {
            get { return Inner.ResourceID; }
            set { Inner.ResourceID = value; }
        }

        public string ResourceName
        {
            get { return Inner.ResourceName; }
            set { Inner.ResourceName = value; }
        }

        public int Color
        {
            get { return Inner.Color; }
            set { Inner.Color = value; }
        }

        public Image Image
        {
            get { return Inner.Image; }
            set { Inner.Image = value; }
        }

        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Raised only through OnPropertyChanged, which derived classes can call; the forwarding
        /// setters above do not call it.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
namespace LANBEREX.SmartClient.BusinessCore.Interface.BusinessEntities
{
    /// <summary>
    /// Has no members, so an instance conveys only its type.
    /// </summary>
    public class ManageAppointmentsActionTarget
    {
    }
}

namespace LANBEREX.SmartClient.BusinessCore.Interface.BusinessEntities
{
    public class ManageMattersActionTarget
    {
        public ManageMattersActionTarget()
        {
            // A target built with the default constructor allows creation unless a caller sets
            // this to false.
            AllowCreate = true;        
        }

        public bool AllowCreate { get; set; }
    }
}
namespace LANBEREX.SmartClient.BusinessCore.Interface.BusinessEntities
{
    /// <summary>
    /// Every member is nullable, so a target may name a matter, a client, an employee, any mix of
    /// them or none.
    /// </summary>
    public class MatterActionTarget
    {
        public long? MatterID { get; set; }
        public FormattedClient Client { get; set; }
        public long? EmployeeID { get; set; }
    }
}
namespace LANBEREX.SmartClient.BusinessCore.Interface.BusinessEntities
{
    /// <summary>
    /// Carries the work item and the list name; Columns starts as an empty list whose reference
    /// cannot be replaced, so columns are added to that same list.
    /// </summary>
    public class ItemListExtensionColumnsEventArgs: EventArgs
    {

        public ItemListExtensionColumnsEventArgs(WorkItem workItem, string listViewName)
        {
            WorkItem = workItem;
            ListViewName = listViewName;
            Columns = new List<ExtensionColumnInfo>();
        }

        public WorkItem WorkItem { get; private set; }

        public string ListViewName { get; private set; }



        public IList<ExtensionColumnInfo> Columns { get; private set; }
    }
}

namespace LANBEREX.SmartClient.BusinessCore.Interface.BusinessEntities
{
    /// <summary>
    /// Carries a list name, the entities shown and the extension columns, plus a store for the
    /// value of each entity and column. Values go in with SetValue and come out with GetValue.
    /// </summary>
    public class ItemListExtensionValuesEventArgs: EventArgs
    {
        private readonly IList entities;
        private readonly IList<ExtensionColumnInfo> columns;

        /// <summary>
        /// Two-level map, entity to column name to value; entity keys match through the entities'
        /// own Equals and GetHashCode.
        /// </summary>
        private ConcurrentDictionary<object, ConcurrentDictionary<string, object>> _values;

        public ItemListExtensionValuesEventArgs(string listViewName, IList entities, IList<ExtensionColumnInfo> columns)
        {
            ListViewName = listViewName;
            this.entities = entities;
            this.columns = columns;
            _values = new ConcurrentDictionary<object, ConcurrentDictionary<string, object>>();
        }

        public string ListViewName { get; private set;}

        public IList Entities
        {
            get { return entities; }
        }

        public IList<ExtensionColumnInfo> Columns
        {
            get { return columns; }
        }


        public void SetValue(object entity, string columnName, object value)
        {
            // The inner map is created on the first value set for an entity. ConcurrentDictionary
            // does not accept null keys, so a null entity or column name throws
            // ArgumentNullException.
            var forEntity = _values.GetOrAdd(entity, (x) => new ConcurrentDictionary<string, object>());
            // TryAdd keeps the first value: SetValue(e, "Fees", 1) followed by SetValue(e, "Fees",
            // 2) leaves 1, and the second call is ignored without error.
            forEntity.TryAdd(columnName, value);
        }

        /// <summary>
        /// Returns null when the entity has no values at all, or has values but not this column.
        /// </summary>
        public object GetValue(object entity, string columnName)
        {
            ConcurrentDictionary<string, object> forEntity;
            // A null entity throws ArgumentNullException here as well.
            if (_values.TryGetValue(entity, out forEntity))
            {
                object value;
                // TryGetValue leaves value null when the column is missing, and that null is
                // returned.
                forEntity.TryGetValue(columnName, out value);
                return value;
            }
            return null;
        }
    }
}

namespace LANBEREX.SmartClient.BusinessCore.Interface.BusinessEntities
{
    public class MatterStatusQueriedEventArgs : EventArgs
    {
        /// <summary>
        /// Starts empty; Messages hands out this same list, so items added through the property are
        /// kept on the args object.
        /// </summary>
        List<string> messages = new List<string>();
        public MatterStatusQueriedEventArgs(FormattedMatter matter)
        {
            Matter = matter;

        }
        public FormattedMatter Matter { get; private set; }

		public IList<string> Messages
		{
			get { return messages; }
		}
    }
}
namespace LANBEREX.SmartClient.BusinessCore.Interface.BusinessEntities
{
    using System;
    using Microsoft.Practices.CompositeUI;

    public class MatterTrustRibbonExtensionEventArgs : EventArgs
    {
        /// <summary>
        /// Plain holder of the work item and the matter ID, both fixed at construction.
        /// </summary>
        public MatterTrustRibbonExtensionEventArgs(WorkItem workItem, long matterId)
        {
            this.WorkItem = workItem;
            this.MatterID = matterId;
        }

        public WorkItem WorkItem { get; private set; }
        public long MatterID { get; private set; }
    }
}
namespace LANBEREX.SmartClient.BusinessCore.Interface.BusinessEntities
{
    using System;

    using LANBEREX.BusinessCore.Interface.Configuration;
    using LANBEREX.Infrastructure.Domain;
    using LANBEREX.Infrastructure.Interface;
    using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;

    /// <summary>
    /// Decorates a Division with its business configuration and matter number sequence. Equality
    /// and hashing use the DivisionID once the division has a nonzero ID.
    /// </summary>
    public class UIDivision : DivisionDecorator
    {
        public UIDivision(Division inner) : base(inner)
        {
        }

        /// <summary>
        /// Held on the decorator only, not on the wrapped Division; null until assigned.
        /// </summary>
        public BusinessDivisionConfig DivisionConfig { get; set; }

        public NumberSequence MatterNumberSequence { get; set; }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            // Runtime types must match exactly, so a UIDivision never equals an instance of a type
            // derived from it.
            if (GetType() != obj.GetType()) return false;
            // Only this object's ID is checked for zero: when it is 0, base.Equals decides even if
            // obj has an ID.
            if (DivisionID == 0) return base.Equals(obj); // A new division object - not via persistence
            // Two distinct instances that both have DivisionID 5 are equal.
            return ((UIDivision)obj).DivisionID == DivisionID;
        }

        public override int GetHashCode()
        {
            // Follows the same split as Equals so equal objects hash alike: ID 0 defers to the
            // base, any other ID hashes the ID.
            if (DivisionID == 0) return base.GetHashCode();
            return DivisionID.GetHashCode();
        }

        public string LetterheadVariationID
        {
            get
            {
                // Returns null when no config is set, whereas the setter throws
                // ApplicationException, so DivisionConfig must be assigned before this is set.
                if (DivisionConfig != null)
                {
                    return DivisionConfig.LetterheadVariationID;
                }
                return null;
            }
            set
            {
                if (DivisionConfig == null)
                {
                    throw new ApplicationException("Division config object not set.");
                }
                DivisionConfig.LetterheadVariationID = value;

            }

        }
    }
}
namespace LANBEREX.SmartClient.BusinessCore.Interface.BusinessEntities
{
    using LANBEREX.Infrastructure.Domain;
    using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;

    /// <summary>
    /// Decorates a DocumentPacket with formatted client and matter objects kept in step with the
    /// wrapped packet's own Client and Matter. Setting Client clears the matter; setting a non-null
    /// Matter also sets the client from that matter. Both setters notify listeners only on an
    /// actual change.
    /// </summary>
    public class UIDocumentPacket : DocumentPacketDecorator
    {
        private FormattedClient formattedClient;
        private FormattedMatter formattedMatter;

        public UIDocumentPacket(DocumentPacket inner)
            : base(inner)
        {
        }

        /// <summary>
        /// Fills the formatted fields from the wrapped packet; a null Client or Matter on it leaves
        /// the matching field null.
        /// </summary>
        protected override void OnDecorate(DocumentPacket inner)
        {
            if (inner.Client != null)
            {
                this.formattedClient = new FormattedClient(inner.Client);
            }

            if (inner.Matter != null)
            {
                this.formattedMatter = new FormattedMatter(inner.Matter);
            }
        }

        public FormattedClient Client
        {
            get
            {
                return this.formattedClient;
            }

            set
            {
                // Assigning the current value does nothing and raises no notification.
                if (this.formattedClient != value)
                {
                    this.formattedClient = value;
                    // Writes the wrapped client to the base packet so it matches the formatted
                    // one; null clears it.
                    base.Client = value == null ? null : value.Inner;

                    // Reset matter to avoid that matter is for wrong client
                    base.Matter = null;
                    this.formattedMatter = null;
                    // Passes null as the property name, which under the INotifyPropertyChanged
                    // convention tells listeners every property may have changed, since Client,
                    // Matter and the text derived from them all move together.
                    this.NotifyPropertyChanged(null);
                }
            }
        }

        public string ClientAddress
        {
            get
            {
                // Null when there is no client or the client has no primary address.
                return this.Client?.PrimaryAddress?.FullAddressDisplay;
            }
        }

        public FormattedMatter Matter
        {
            get
            {
                return this.formattedMatter;
            }

            // Setting a matter also adopts that matter's client, on both the formatted side and
            // base.Client.
            set
            {
                if (this.formattedMatter != value)
                {
                    this.formattedMatter = value;
                    base.Matter = value == null ? null : value.Inner;
                    // Setting Matter to null leaves Client as it is. To set both, set Client first
                    // and then Matter, because setting Client afterwards clears the matter.
                    if (value != null)
                    {
                        this.formattedClient = value.Client;
                        // A matter with no client clears the client on both the formatted side and
                        // the base packet.
                        base.Client = value.Client == null ? null : value.Client.Inner;
                    }

                    this.NotifyPropertyChanged(null);
                }
            }
        }

        public string MatterTitle
        {
            get
            {
                // Null when no matter is set.
                return this.Matter?.Details;
            }
        }
    }
}
namespace LANBEREX.SmartClient.BusinessCore.Interface.BusinessEntities
{
    using System.Runtime.Serialization;
    using LANBEREX.Infrastructure.Domain;
    using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;

    /// <summary>
    /// Decorates an employee-client link with a formatted employee and a directed association type,
    /// both serialized with the data contract. The constructor builds them from the wrapped link,
    /// and the setters write the wrapped object back to the base.
    /// </summary>
    [DataContract]
    public class UIEmployeeClient : EmployeeClientDecorator
    {
        [DataMember]
        private FormattedEmployee formattedEmployee;

        [DataMember]
        private DirectedAssociationType formattedAssociationType;

        public UIEmployeeClient() : this(new EmployeeClient())
        {
        }

        public UIEmployeeClient(EmployeeClient inner) : base(inner)
        {
            if (inner.Employee != null)
            {
                this.formattedEmployee = new FormattedEmployee(inner.Employee);
            }

            // After construction the association type is never null: it wraps the inner
            // AssociationType when present, otherwise one built from AssociationTypeID alone; both
            // are forward.
            if (inner.AssociationType != null)
            {
                this.formattedAssociationType = new DirectedAssociationType(inner.AssociationType, false);
            }
            else
            {
                this.formattedAssociationType = new DirectedAssociationType(inner.AssociationTypeID, false);
            }
        }

        public DirectedAssociationType AssociationType
        {
            get
            {
                return this.formattedAssociationType;
            }

            set
            {
                // Neither compares with the old value nor notifies; value must be non-null because
                // its Inner is read.
                this.formattedAssociationType = value;
                base.AssociationType = value.Inner;
            }
        }

        public FormattedEmployee Employee
        {
            get
            {
                return this.formattedEmployee;
            }

            set
            {
                // Assigning the current employee does nothing; otherwise the base employee is
                // updated or cleared to match.
                if (this.formattedEmployee != value)
                {
                    this.formattedEmployee = value;
                    base.Employee = value == null ? null : value.Inner;
                    this.NotifyPropertyChanged("Employee");
                }
            }
        }

        public string EmployeeFullName
        {
            // Null when no employee is set.
            get { return this.formattedEmployee?.FullName; }
        }

        public override string ToString()
        {
            // Returns null when no employee is set.
            return this.EmployeeFullName;
        }
    }
}
namespace LANBEREX.SmartClient.BusinessCore.Interface.Services
{
    using System;

    using LANBEREX.SmartClient.Infrastructure.Interface;

    /// <summary>
    /// Plain holder of a local file's location, its name and a timestamp kept as a byte array.
    /// </summary>
    public class LocalFileInfo
    {
        public string LocalLocation { get; set; }
        public string FileName { get; set; }
        public byte[] Timestamp { get; set; }
    }
}
namespace LANBEREX.SmartClient.BusinessCore.Interface.Constants
{
    /// <summary>
    /// Literal string keys for business-core actions; a key is matched by its exact value, so a
    /// constant's name does not have to match its text.
    /// </summary>
    public class ActionNames
    {
        public const string ReportBrowser = "O:BusinessCore.ReportBrowser";

        public const string CreateEntity = "O:BusinessCore.CreateEntity";

        public const string OpenEntity = "O:BusinessCore.OpenEntity";

        public const string ManageTasks = "O:BusinessCore.ManageTasks";
        public const string ManageEntities = "O:BusinessCore.ManageEntities";

        public const string SelectMatter = "O:BusinessCore.SelectMatter";
        public const string EditMatter = "O:BusinessCore.EditMatter";
        public const string DeleteMatter = "O:BusinessCore.DeleteMatter";
        public const string CreateMatter = "O:BusinessCore.CreateNewMatter";

        public const string CreateClient = "O:BusinessCore.CreateNewClient";
        public const string ManageClients = "O:BusinessCore.ManageClients";

        public const string EditClient = "O:BusinessCore.EditClient";
        public const string ManageMatters = "O:BusinessCore.ManageMatters";

        public const string CreateEmployee = "O:BusinessCore.CreateEmployee";
        public const string EditEmployee = "O:BusinessCore.EditEmployee";
        public const string ManageEmployees = "O:BusinessCore.ManageEmployees";

        public const string AddSupplier = "O:BusinessCore.AddSupplier";
        public const string ManageSuppliers = "O:BusinessCore.ManageSuppliers";
        public const string ManageAppointments = "O:BusinessCore.ManageAppointments";
        public const string ManageSafeCustodies = "O:BusinessCore.ManageSafeCustodies";

        public const string ManageSecurityTemplates = "O:BusinessCore.ManageSecurityTemplates";
        public const string BulkPermissions = "O:BusinessCore.BulkPermissions";

    }
}
namespace LANBEREX.SmartClient.BusinessCore.Interface.Constants
{
    /// <summary>
    /// Derives from the infrastructure CommandNames, so the base constants can also be reached
    /// through this class name. Some values equal ActionNames values, such as ReportBrowser and
    /// ManageMatters.
    /// </summary>
    public class CommandNames : SmartClient.Infrastructure.Interface.Constants.CommandNames
    {
        public const string ReportBrowser = "O:BusinessCore.ReportBrowser";

        public const string ManageEntities = "O:BusinessCore.ManageEntities";
        public const string CreateNewEntity = "O:BusinessCore.CreateNewEntity";

        public const string CreateNewMatter = "O:BusnessCore.CreateNewMatter";
        public const string ManageMatters = "O:BusinessCore.ManageMatters";

        /// <summary>
        /// The value is "O:BusinessCore.ClientList", not ManageClients; refer to the constant
        /// rather than a string built from its name.
        /// </summary>
        public const string ManageClients = "O:BusinessCore.ClientList";

        public const string ManageTasks = "O:BusinessCore.ManageTasks";

        public const string ManageAppointments = "O:BusinessCore.ManageAppointments";

        public const string CreateNewEmployee = "O:BusinessCore.CreateNewEmployee";
        /// <summary>
        /// As with ManageClients, the value uses EmployeeList rather than the constant's name.
        /// </summary>
        public const string ManageEmployees = "O:BusinessCore.EmployeeList";

        public const string CreateNewClient = "O:BusinessCore.CreateNewClient";
        public const string ManageSuppliers = "O:BusinessCore.ManageSuppliers";
        public const string AddSuppliers = "O:BusinessCore.AddSuppliers";

        public const string ManageSafeCustodies = "O:BusinessCore.ManageSafeCustodies";

        public const string ManageSecurityTemplates = "O:BusinessCore.ManageSecurityTemplates";
    }
}
namespace LANBEREX.SmartClient.BusinessCore.Interface.Constants
{
    /// <summary>
    /// Topic names for business-core events, extending the infrastructure set.
    /// </summary>
    public class EventTopicNames : SmartClient.Infrastructure.Interface.Constants.EventTopicNames
    {
        public const string MatterDetailsOpened = "BusinessCore.MatterDetailsOpened";
        /// <summary>
        /// Some topics carry the "BusinessCore." prefix and some, like this one, do not; the exact
        /// string is the key.
        /// </summary>
        public const string WorkItemEntryCreated = "WorkItemEntryCreated";
        public const string MatterStatusQueried = "MatterStatusQueried";
        public const string MatterUpdated = "MatterUpdated";
        // Edit matter events
        public const string MatterEditMatterChanged = "BusinessCore.MatterEditMatterChanged";
        public const string MatterEditMatterCommitting = "BusinessCore.MatterEditMatterCommitting";  // Use this to allow event handlers to prepare for commit
        public const string MatterEditMatterCommit = "BusinessCore.MatterEditMatterCommit";
        public const string MatterEditMatterCommitted = "BusinessCore.MatterEditMatterCommitted";
        public const string MatterEditMatterActivated = "BusinessCore.MatterEditMatterActivated";
        public const string MatterEditMatterDeactivated = "BusinessCore.MatterEditMatterDeactivated";
        public const string MatterEditQueryClose = "BusinessCore.MatterEditQueryClose";

        public const string MatterContextMenuRequested = "BusinessCore.MatterContextMenuRequested";
        public const string MatterDocumentContextMenuRequested = "BusinessCore.MatterDocumentContextMenuRequested";
        public const string EntityEditEntitySelected = "BusinessCore.EntityEditEntitySelected";
        public const string EntityEditEntityUpdated = "BusinessCore.EntityEditEntityUpdated";
        public const string EntityEditEntityCommitting = "BusinessCore.EntityEditEntityCommitting";
        public const string EntityEditEntityCommitted = "BusinessCore.EntityEditEntityCommitted";
        public const string EntityContextMenuRequested = "BusinessCore.EntityContextMenuRequested";
    
        // Client events

        public const string ClientEditViewOpened = "BusinessCore.ClientEditViewOpened";
        /// <summary>
        /// Client edit topics follow the same Changed, Committing, Commit, Committed and QueryClose
        /// pattern as the matter edit topics.
        /// </summary>
        public const string ClientEditClientChanged = "BusinessCore.ClientEditClientChanged";
        public const string ClientEditClientCommitting = "BusinessCore.ClientEditClientCommitting";
        public const string ClientEditClientCommit = "BusinessCore.ClientEditClientCommit";
        public const string ClientEditQueryClose = "BusinessCore.ClientEditQueryClose";
        public const string ClientEditClientCommitted = "BusinessCore.ClientEditClientCommitted";
        public const string ClientContextMenuRequested = "BusinessCore.ClientContextMenuRequested";
        // Employee Events
        public const string EmployeeEditViewOpened = "BusinessCore.EmployeeEditViewOpened";
        public const string EmployeeEditEmployeeSelected = "BusinessCore.EmployeeEditEmployeeChanged";
        public const string EmployeeEditEmployeeCommit = "BusinessCore.EmployeeEditEmployeeCommit";
        public const string EmployeeEditEmployeeCommitting = "BusinessCore.EmployeeEditEmployeeCommitting";
        public const string EmployeeEditEmployeeCommitted = "BusinessCore.EmployeeEditEmployeeCommitted";
        public const string EmployeeAttributeChangedInBilling = "BusinessCore.EmployeeAttributeChangedInBilling";
        public const string EmployeeEditQueryClose = "BusinessCore.EmployeeEditQueryClose";
        public const string SafeCustodyCommitted = "SafeCustodyCommitted";

        // Global Search Events
        public const string SearchTargetListQueried = "SearchTargetListQueried";
        public const string PerformGlobalSearch = "PerformGlobalSearch";
        public const string GlobalSearchResultContextMenuRequested = "GlobalSearchResultContextMenuRequested";

        // Practice Explorer Events
        public const string PracticeExplorerShowHideRequested = "ShowHidePracticeExplorerRequested";

        // Item List Extension Events
        public const string ItemListExtensionColumnsRequested = "ItemListExtensionColumnsRequested";
        public const string ItemListExtensionValuesRequested = "ItemListExtensionValuesRequested";
    }
}
namespace LANBEREX.SmartClient.BusinessCore.Interface.Constants
{
    /// <summary>
    /// Names of the item lists, plain strings with no prefix.
    /// </summary>
    public class ItemListViewNames
    {
        public const string MatterList = "MatterList";
        public const string MatterListWithCombinedLedger = "MatterListWithCombinedLedger";
        public const string EmployeeList = "EmployeeList";
        public const string EntityList = "EntityList";
    }
}
namespace LANBEREX.SmartClient.BusinessCore.Interface.Constants
{
    using LANBEREX.Infrastructure.Interface;

    public class ReportCategoryNames : SmartClient.Infrastructure.Interface.Constants.ReportCategoryNames
    {
        /// <summary>
        /// The EnumInfo text is the same string as the constant's value.
        /// </summary>
        [EnumInfo("Clients & Matters")]
        public const string Client = "Clients & Matters";

        [EnumInfo("Export")]
        public const string Export = "Export";
    }
}
namespace LANBEREX.SmartClient.BusinessCore.Interface.Constants
{
    public class ReportContextNames
    {
        public const string DivisionID = "DivisionID";
    }
}
namespace LANBEREX.SmartClient.BusinessCore.Interface.Constants
{
    public class ReportNames : SmartClient.Infrastructure.Interface.Constants.ReportNames
    {
        public const string Letterhead = "report://LANBEREX.SmartClient.BusinessCore/Letterhead";
        public const string SmallFooter = "report://LANBEREX.SmartClient.BusinessCore/SmallFooter";
        public const string Footer = "report://LANBEREX.SmartClient.BusinessCore/Footer";
        public const string CompactLetterhead = "report://BusinessCore/CompactLetterhead";
        public const string FileCoverSheet = "report://LANBEREX.SmartClient.BusinessCore/FileCoverSheet";
        public const string MatterListReport = "report://SelbeRa/BusinessCore/MatterListReport";
        public const string MattersOpenedReport = "report://SelbeRa/BusinessCore/MattersOpenedReport";
        public const string ClientListReport = "report://SelbeRa/BusinessCore/ClientListReport";
        public const string ClientMatterAuditReport = "ClientMatterAuditReport";
    }
}
namespace LANBEREX.SmartClient.BusinessCore.Interface.Constants
{
    /// <summary>
    /// Each value is the full name of a view interface in the BusinessCore Views namespace.
    /// </summary>
    public class SmartPartNames
    {
        public const string MatterEditView = "LANBEREX.SmartClient.BusinessCore.Views.IMatterEditView";
        public const string MatterCoverView = "LANBEREX.SmartClient.BusinessCore.Views.IMatterCoverView"; 
        public const string ClientCoverView = "LANBEREX.SmartClient.BusinessCore.Views.IClientCoverView"; 

    }

}
namespace LANBEREX.SmartClient.BusinessCore.Interface.Constants
{
    /// <summary>
    /// Names of UI extension sites, added to those of the infrastructure base class.
    /// </summary>
    public class UIExtensionSiteNames : SmartClient.Infrastructure.Interface.Constants.UIExtensionSiteNames
    {
        public const string ReportsRibbonGroups = "ReportsRibbon_Groups";


        public const string EmployeeListViewRibbonBar = "EmployeeListViewRibbonBar";

      
        public const string TaskListNavigatorPageGroups = "TaskListNavigatorPageGroups";


        public const string PrintMatterDocumentMenu = "PrintMatterDocumentMenu";


        public const string SchedulerPageGroups = "SchedulerPageGroups";

        public const string MatterTrustLedgerRibbonPageGroup = "MatterTrustLedgerRibbonPageGroup";

       
    }
}
namespace LANBEREX.SmartClient.BusinessCore.Interface.Constants
{
    /// <summary>
    /// Names of the business-core workspaces, added to the infrastructure workspace names.
    /// </summary>
    public class WorkspaceNames : SmartClient.Infrastructure.Interface.Constants.WorkspaceNames
    {
        public const string MatterDetailsWorkspace = "MatterDetailsWorkspace";
        public const string EntityDetailsWorkspace = "EntityDetailsWorkspace";
        public const string SafeCustodyWorkspace = "SafeCustodyWorkspace";
    }
}
