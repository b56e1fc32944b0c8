/*
 * Wraps a domain Matter for data binding and document output, adding formatted client, division,
 * staff and associate views over it. OnDecorate builds the wrapper objects and lists from the
 * wrapped matter, and setters push changes back through the base properties before raising change
 * notifications. Staff roles are found in EmployeeMatters by association type ids 13, 15 and 16,
 * contacts in MatterAssociates by types 17 and 21, and matter properties by property id through
 * GetMatterProperty and SetMatterProperty. It also holds the status, options, arguments and
 * exceptions that distribution code reads through IDistributableItem, and writes itself as a
 * Matter XML element.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;
using LANBEREX.BusinessCore.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.BusinessCore.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;

namespace LANBEREX.SmartClient.BusinessCore.BusinessEntities
{
    [DataContract]
    [XmlSchemaProvider("GetSchema")]
    public class FormattedMatter : MatterDecorator, IComparable, IDistributableItem
    {
        /// <summary>
        /// Formatted wrapper of the wrapped matter's client; it stays null when the matter has
        /// none, and the Client setter keeps it in step with base.Client.
        /// </summary>
        [DataMember]
        private FormattedClient formattedClient;

        /// <summary>
        /// Formatted wrapper of the wrapped matter's division, kept in step with base.Division by
        /// the Division setter.
        /// </summary>
        private UIDivision _division;

        /// <summary>
        /// Readonly, so callers of DistributionArgs always get this same dictionary and may fill it
        /// in place.
        /// </summary>
        private readonly Dictionary<string, object> _distributionArgs = new Dictionary<string, object>();


        /// <summary>
        /// Readonly list handed out by Exceptions, so callers add to it rather than replacing it.
        /// </summary>
        private readonly List<Exception> _exceptions = new List<Exception>();

        /// <summary>
        /// Held in a field so the very same delegate instance that OnDecorate attaches can later be
        /// detached in the finalizer.
        /// </summary>
        private ListChangedEventHandler listChangedNotify;

        /// <summary>
        /// Built in OnDecorate from the wrapped matter's EmployeeMatters, with a factory that wraps
        /// each entry as a FormattedEmployeeMatter.
        /// </summary>
        [DataMember]
        private IList<FormattedEmployeeMatter> employeeMatters;

        /// <summary>
        /// Built in OnDecorate from a ToList copy of wrapped associates, so it is a separate list
        /// from the wrapped matter's own collection.
        /// </summary>
        [DataMember]
        public ItemTrackingList<FormattedMatterAssociate> matterAssociates;

        /// <summary>
        /// Backing field for DistributionProcessStatus; writes that do not change the value raise
        /// no notification.
        /// </summary>
        private DistributionProcessStatus _distroStatus;
        private readonly DistributionOptions _distroOptions;

        /// <summary>
        /// Wraps a fresh, empty Matter.
        /// </summary>
        public FormattedMatter()
            : this(new Matter())
        {

        }

        public FormattedMatter(Matter inner) : base(inner)
        {
            // The options object is given this matter, so the two are tied for the wrapper's whole
            // life.
            _distroOptions = new DistributionOptions(this);

            // Ignores sender and event details: any change to the associate list may alter the
            // primary contact, so all three contact properties are re-announced.
            listChangedNotify = (sender, e) =>
                                    {
                                        NotifyPropertyChanged("PrimaryContact");
                                        NotifyPropertyChanged("PrimaryContactName");
                                        NotifyPropertyChanged("PrimaryContactData");
                                    };
        }

        /// <summary>
        /// Where the wrapped matter has no client or division, the matching field is left as it is
        /// rather than set.
        /// </summary>
        protected override void OnDecorate(Matter inner)
        {
            // Initialize client
            if (inner.Client != null)
            {
                formattedClient = new FormattedClient(inner.Client);
            }

            if (inner.Division != null)
            {
                _division = new UIDivision(inner.Division);
            }

            employeeMatters = new DecoratedItemTrackingList<EmployeeMatter, FormattedEmployeeMatter>(inner.EmployeeMatters,
                                                                                                     em => new FormattedEmployeeMatter(em));

            // Each associate is wrapped once here; associates later added to the wrapped matter do
            // not appear in this list.
            matterAssociates = new ItemTrackingList<FormattedMatterAssociate>(inner.MatterAssociates
                .Select(ma => new FormattedMatterAssociate(ma)).ToList());

            // Subscribes so that adds, removes and edits in the associate list raise the contact
            // notifications.
            matterAssociates.ListChanged += listChangedNotify;
        }

        /// <summary>
        /// Detaches the shared handler; the null check covers an instance whose list was never
        /// built.
        /// </summary>
        ~FormattedMatter()
        {
            if (matterAssociates != null) matterAssociates.ListChanged -= listChangedNotify;
        }

        public ItemTrackingList<FormattedMatterAssociate> MatterAssociates
        {
            get { return matterAssociates; }
        }

        /// <summary>
        /// Left out of automatic XML serialisation; WriteXml writes the client itself through
        /// Client.WriteXml.
        /// </summary>
        [XmlIgnore]
        public FormattedClient Client
        {
            get { return formattedClient; }
            set
            {
                if (formattedClient != value)
                {
                    formattedClient = value;
                    base.Client = value == null ? null : value.Inner;
                    // Passes null as the property name, which under the property-change convention
                    // means all properties; ClientName, ClientSortName, DisplayName and the
                    // contact properties all depend on the client.
                    NotifyPropertyChanged(null);
                }
            }
        }

        [XmlIgnore]
        public UIDivision Division
        {
            get
            {
                return _division;
            }
            set
            {
                if (_division != value)
                {
                    _division = value;
                    // A null division clears the wrapped division too, instead of reading Inner
                    // from null.
                    base.Division = value == null ? null : value.Inner;
                    NotifyPropertyChanged("Division");
                }
            }
        }

        public FormattedEmployee ResponsiblePerson
        {
            // Returns the Employee of the first entry with type 13, or null when there is no such
            // entry or the entry has no employee.
            get { return EmployeeMatters.Where(em => em.AssociationTypeID == 13L).Select(em => em.Employee).FirstOrDefault(); }
            set { SetMatterEmployee(value, 13L); }
        }

        public FormattedEmployee ActingPerson
        {
            get { return EmployeeMatters.Where(em => em.AssociationTypeID == 15L).Select(em => em.Employee).FirstOrDefault(); }
            set { SetMatterEmployee(value, 15L); }
        }

        public FormattedEmployee AssisstingPerson
        {
            get { return EmployeeMatters.Where(em => em.AssociationTypeID == 16L).Select(em => em.Employee).FirstOrDefault(); }
            set { SetMatterEmployee(value, 16L); }
        }

        /// <summary>
        /// Get-or-create: a missing entry is added with a null Employee, so repeated calls for the
        /// same type return the same entry.
        /// </summary>
        public FormattedEmployeeMatter GetMatterEmployee(long associationTypeId)
        {
            var matterEmployee = EmployeeMatters.FirstOrDefault(em => em.AssociationTypeID == associationTypeId);
            if (matterEmployee == null)
            {
                matterEmployee = new FormattedEmployeeMatter()
                {
                    Employee = null,
                    AssociationTypeID = associationTypeId
                };
                EmployeeMatters.Add(matterEmployee);
            }

            return matterEmployee;
        }

        /// <summary>
        /// Case by case: with no entry and null, nothing happens; with an entry and null, the entry
        /// is removed; with no entry, one is added for the value; with an entry holding EmployeeID
        /// 5, assigning 7 replaces Employee in place while assigning 5 changes nothing.
        /// </summary>
        private void SetMatterEmployee(FormattedEmployee value, long associationTypeId)
        {
            var matterEmployee = EmployeeMatters.FirstOrDefault(em => em.AssociationTypeID == associationTypeId);

            if (value == null && matterEmployee == null)
                return;

            if (value == null && matterEmployee != null)
            {
                EmployeeMatters.Remove(matterEmployee);
                return;
            }

            // We add a new employee assoc only if the existing one's different than the newly assigned one
            if (matterEmployee == null)
            {
                matterEmployee = new FormattedEmployeeMatter()
                {
                    Employee = value,
                    AssociationTypeID = associationTypeId
                };
                EmployeeMatters.Add(matterEmployee);
            }

            // Compared by EmployeeID, so assigning a different wrapper of the same employee keeps
            // the existing Employee object.
            if (matterEmployee.EmployeeID != value.EmployeeID)
            {
                matterEmployee.Employee = value;
            }
        }

        /// <summary>
        /// Null only when no type 13 entry exists; otherwise the entry's EmployeeID is returned as
        /// it stands.
        /// </summary>
        public long? ResponsiblePersonID
        {
            get
            {
                var fem = EmployeeMatters.FirstOrDefault(em => em.AssociationTypeID == 13L);
                if (fem == null) return null;
                return fem.EmployeeID;
            }
        }

        public string ResponsiblePersonName
        {
            get
            {
                var fem = EmployeeMatters.FirstOrDefault(em => em.AssociationTypeID == 13L);
                if (fem == null) return null;
                else return fem.EmployeeFullName;
            }
        }

        public string ResponsiblePersonInitials
        {
            get
            {
                var fem = EmployeeMatters.FirstOrDefault(em => em.AssociationTypeID == 13L);
                // An entry may exist with no employee, as GetMatterEmployee creates; both Employee
                // and its Entity are checked.
                if (fem == null || fem.Employee == null || fem.Employee.Entity == null) return null;
                return fem.Employee.Entity.Initials;
            }
        }

        public long? ActingPersonID
        {
            get
            {
                var fem = EmployeeMatters.FirstOrDefault(em => em.AssociationTypeID == 15L);
                if (fem == null) return null;
                return fem.EmployeeID;
            }
        }

        public string ActingPersonName
        {
            get
            {
                var fem = EmployeeMatters.FirstOrDefault(em => em.AssociationTypeID == 15L);
                if (fem == null) return null;
                else return fem.EmployeeFullName;
            }
        }

        public string ActingPersonInitials
        {
            get
            {
                var fem = EmployeeMatters.FirstOrDefault(em => em.AssociationTypeID == 15L);
                if (fem == null || fem.Employee == null || fem.Employee.Entity == null) return null;
                return fem.Employee.Entity.Initials;
            }
        }

        public string AssistingPersonName
        {
            get
            {
                var fem = EmployeeMatters.FirstOrDefault(em => em.AssociationTypeID == 16L);
                if (fem == null) return null;
                else return fem.EmployeeFullName;
            }
        }

        public string AssistingPersonInitials
        {
            get
            {
                var fem = EmployeeMatters.FirstOrDefault(em => em.AssociationTypeID == 16L);
                if (fem == null || fem.Employee == null || fem.Employee.Entity == null) return null;
                return fem.Employee.Entity.Initials;
            }
        }

        public IList<FormattedEmployeeMatter> EmployeeMatters { get { return employeeMatters; } }

        /// <summary>
        /// An associate of type 21 takes precedence; otherwise the client's billing contact is
        /// used.
        /// </summary>
        public virtual FormattedEntity BillingContact
        {
            get
            {
                var ma = MatterAssociates.Where(em => em.AssociationTypeID == 21L).Select(ma2 => ma2.Entity).FirstOrDefault();
                if (ma != null) return ma;
                return Client.BillingContact;
            }
        }

        public string BillingContactName
        {
            get { return BillingContact.FullName; }
        }

        public string ClientName
        {
            get { return formattedClient == null ? null : formattedClient.FullName; }
        }

        public string ClientSortName
        {
            get { return formattedClient == null ? null : formattedClient.SortName; }
        }

        /// <summary>
        /// With MatterNumber "M-100", client "North Ltd" and Details "Lease" this gives "M-100
        /// (North Ltd: Lease)"; without a client it is just "M-100".
        /// </summary>
        public string DisplayName
        {
            get { return ClientName == null ? MatterNumber : String.Format("{0} ({1}: {2})", MatterNumber, ClientName, Details); }
        }

        /// <summary>
        /// Null when the matter has no instruction-date property; otherwise the property's
        /// DateTimeValue.
        /// </summary>
        public DateTime? InstructionDate
        {
            get
            {
                var mpv = GetMatterProperty(MatterPropertyID.MatterInstructionDate);
                return mpv == null ? null : mpv.PropertyValue.DateTimeValue;
            }
        }

        /// <summary>
        /// An associate of type 17 wins even when its Entity is null, in which case null is
        /// returned without falling back to the client's primary associate.
        /// </summary>
        public FormattedEntity ClientContact
        {
            get
            {
                var ma = MatterAssociates.FirstOrDefault(ma2 => ma2.AssociationTypeID == 17L);
                if (ma != null) return ma.Entity != null ? ma.Entity : null;
                return formattedClient == null ? null : formattedClient.PrimaryAssociate;
            }
        }

        public string ClientContactName
        {
            // Gives "-" when there is no contact, whereas ClientContactDetails gives null in the
            // same case.
            get { return ClientContact == null ? "-" : ClientContact.PrimaryAssociateName; }
        }

        public string ClientContactDetails
        {
            get { return this.ClientContact == null ? null : this.ClientContact.PrimaryAssociateContactsSummary; }
        }

        public override short Status
        {
            get { return base.Status; }
            set
            {
                // Returning early on an unchanged value keeps property 13 from being rewritten.
                if (Status == value) return;
                if (value == 2)
                {
                    // Update 'Closing datetime' Property as the matter is being closed
                    SetMatterProperty(13L, DateTime.Now);
                }
                else
                {
                    // Any status other than 2 stores a wrapped null in property 13 rather than
                    // removing the property value.
                    SetMatterProperty(13L, null);
                }

                base.Status = value;
            }
        }

        public string StatusDisplayName
        {
            // The numeric status is cast to MatterStatusType so the enum's display name can be
            // looked up.
            get { return EnumUtils.GetDisplayName((MatterStatusType)Status); }
        }

        public string MatterLabelsNames
        {
            get
            {
                // Labels "Urgent" and "Tax" give "Urgent, Tax"; a null or empty label list gives
                // null rather than an empty string.
                return MatterLabels != null && MatterLabels.Count > 0 ?
                    string.Join(", ", MatterLabels.Select(cl => cl.Label.Name).ToArray())
                    : null;
            }
        }

        /// <summary>
        /// Returns the first value with the given property id, or null when the matter has none.
        /// </summary>
        public MatterPropertyValue GetMatterProperty(long propertyId)
        {
            return MatterPropertyValues.FirstOrDefault(mp => mp.PropertyID == propertyId);
        }

        /// <summary>
        /// Upsert: a missing property value is created and added; in both paths the stored value is
        /// SqlVariant.Wrap of the argument, so null is stored as a wrapped null and not removed.
        /// </summary>
        public void SetMatterProperty(long propertyId, object value)
        {
            var property = MatterPropertyValues.FirstOrDefault(mp => mp.PropertyID == propertyId);
            if (property == null)
            {
                property = new MatterPropertyValue
                               {
                                   PropertyID = propertyId,
                                   PropertyValue = SqlVariant.Wrap(value)
                               };
                MatterPropertyValues.Add(property);
            }
            property.PropertyValue = SqlVariant.Wrap(value);
        }

        public virtual string MatterCategory
        {
            get
            {
                var pv = GetMatterProperty(MatterPropertyID.MatterCategories);
                return pv == null ? null : pv.PropertyValue.StringValue;
            }
            set
            {
                SetMatterProperty(MatterPropertyID.MatterCategories, value);
            }
        }

        public string MatterCategoryWithoutInstance
        {
            // "Litigation/2" gives "Litigation"; a value without "/" or a blank one is returned
            // unchanged.
            get { return !string.IsNullOrWhiteSpace(MatterCategory) && MatterCategory.Contains("/") ? MatterCategory.Substring(0, MatterCategory.IndexOf('/')) : MatterCategory; }
        }

        public virtual bool MandatoryStages
        {
            get
            {
                var pv = GetMatterProperty(2007L);
                // False when property 2007 is absent or its boolean value is null.
                return pv != null && pv.PropertyValue.BooleanValue.GetValueOrDefault();
            }
            set
            {
                SetMatterProperty(2007L, value);
            }
        }

        /// <summary>
        /// Builds a fresh one-row table on each read: one column per property value, named after
        /// the property or its id as text, and typed by the value's runtime type, or string when
        /// the value is null.
        /// </summary>
        public virtual DataTable Properties
        {
            get
            {
                var dt = new DataTable("Properties");
                dt.Columns.AddRange(MatterPropertyValues.Select(mpv =>
                    new DataColumn(mpv.Property == null ? mpv.PropertyID.ToString() : mpv.Property.PropertyName,
                    mpv.PropertyValue.Value == null ? typeof(string) : mpv.PropertyValue.Value.GetType())).ToArray());
                // The row's values come in the same order as the columns were added, so each value
                // lands under its own column.
                dt.Rows.Add(MatterPropertyValues.Select(mpv => mpv.PropertyValue.Value).ToArray());
                return dt;
            }
        }

        public override string ToString()
        {
            return DisplayName;
        }

        #region IDistributableItem Members


        public object Distributable { get; set; }


        /// <summary>
        /// Raises a change notification only when the status actually changes.
        /// </summary>
        public DistributionProcessStatus DistributionProcessStatus
        {
            get
            {
                return _distroStatus;
            }
            set
            {
                if (_distroStatus != value)
                {
                    _distroStatus = value;
                    NotifyPropertyChanged("DistributionProcessStatus");
                }
            }
        }

        /// <summary>
        /// Explicit interface member, so it is reachable only through an IDistributableItem
        /// reference.
        /// </summary>
        string IDistributableItem.StatusMessage { get; set; }


        DistributionOptions IDistributableItem.DistributionOptions
        {
            get
            {
                return _distroOptions;
            }
        }

        #endregion

        public IDictionary<string, object> DistributionArgs
        {
            get { return _distributionArgs; }
        }

        public IList<Exception> Exceptions
        {
            get { return _exceptions; }
        }

        /// <summary>
        /// Returns true if the specified FormattedMatter object is the same as this object.
        /// </summary>
        /// <param name="obj">Must be a Class Matter object.</param>
        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            var matter = (FormattedMatter)obj;

            // An unsaved matter (id 0) has no identity yet, so equality falls back to the base
            // comparison.
            if (MatterID == 0)
            {
                return base.Equals(obj);
            }

            // Saved matters match only when both id and timestamp agree, so two loads of the same
            // matter with different timestamps are unequal.
            return EntityUtils.TimestampEquals(Timestamp, matter.Timestamp) && MatterID == matter.MatterID;
        }

        public static bool operator ==(FormattedMatter a, object b)
        {
            // Casting to object avoids recursing into this operator; with a null left side, the
            // result is true for a null right side or whatever b.Equals(a) returns.
            return (object)a == null ? (b == null || b.Equals(a)) : a.Equals(b);
        }

        public static bool operator !=(FormattedMatter a, object b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Returns the hash code for the specified matter.
        /// </summary>
        public override int GetHashCode()
        {
            // Matches Equals: saved matters hash by id, unsaved ones by the base hash.
            return MatterID == 0 ? base.GetHashCode() : MatterID.GetHashCode();
        }

        public virtual int CompareTo(object other)
        {
            // A non-null matter sorts after null.
            if (other == null) return 1;

            if (other is FormattedMatter)
                return ToString().CompareTo(other.ToString());

            try
            {
                return ToString().CompareTo(other.ToString());
            }
            catch { return 1; }
        }

        public void WriteXml(XmlWriter writer)
        {
            // Element order is fixed: matter attributes, then client, then Properties, then
            // Associates.
            writer.WriteStartElement("Matter");
            DocumentXmlUtils.WriteAttributes(writer, this);
            if (Client != null)
            {
                Client.WriteXml(writer);
            }
            WriteProperties(writer, this);
            WriteAssociates(writer, this);
            writer.WriteEndElement();
        }

        private void WriteProperties(XmlWriter writer, FormattedMatter matter)
        {
            var pv = matter.MatterPropertyValues.Select(mpv => new FormattedMatterPropertyValue(mpv)).ToArray();
            writer.WriteStartElement("Properties");
            foreach (var prop in pv)
            {
                // Values without loaded property metadata are skipped, since the attribute name
                // comes from PropertyName.
                if (prop.Property != null)
                {
                    // Each property becomes an attribute of the Properties element, named through
                    // NormElemName.
                    writer.WriteAttributeString(DocumentXmlUtils.NormElemName(prop.Property.PropertyName), prop.PropertyValue == null ? null : prop.PropertyValue.ToString());
                }
            }
            writer.WriteEndElement();
        }

        private void WriteAssociates(XmlWriter writer, FormattedMatter matter)
        {
            var associates = matter.MatterAssociates.ToArray();
            writer.WriteStartElement("Associates");
            // The index counts every associate, including skipped ones, so an unnamed third
            // associate becomes "Associate3" even if the second had no entity.
            for (int i = 0; i < associates.Length; i++)
            {
                var associate = associates[i];
                if (associate.Entity != null)
                {
                    string assocName = associate.AssociationName ?? ("Associate" + (i + 1));
                    string tagName = DocumentXmlUtils.NormElemName(assocName);
                    writer.WriteStartElement(tagName);
                    DocumentXmlUtils.WriteAttributes(writer, associate.Entity);
                    writer.WriteEndElement();
                }
            }
            writer.WriteEndElement();
        }
    }
}
