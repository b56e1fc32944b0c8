using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    /// <summary>
    /// A type that projects a ReportDefinition entity to/from various service layer operations.
    /// </summary>
    [DataContract]
    public class ReportDefinitionDecorator : Decorator<ReportDefinition>, INotifyPropertyChanging, INotifyPropertyChanged, IEditableObject
    {
        /// <summary>Initializes a new projection object instance.</summary>
        /// <param name="inner">The ReportDefinition entity instance.</param>
        public ReportDefinitionDecorator( ReportDefinition inner )
            : base( inner )
        {
        }

        #region Projection properties
        /// <summary>Projects the value of <see cref="ReportDefinition.ReportDefinitionID"/>.
        /// See <see cref="ReportDefinition.ReportDefinitionID"/> for a description of this member.</summary>
        [DataMember]
        [XmlIgnore]
        public virtual long ReportDefinitionID { get { return Inner.ReportDefinitionID; } set { if ( Inner.ReportDefinitionID != value ) { NotifyPropertyChanging( "ReportDefinitionID" ); Inner.ReportDefinitionID = value; NotifyPropertyChanged( "ReportDefinitionID" ); } } }

        /// <summary>Projects the value of <see cref="ReportDefinition.ReportName"/>.
        /// See <see cref="ReportDefinition.ReportName"/> for a description of this member.</summary>
        [DataMember]
        [XmlIgnore]
        public virtual string ReportName { get { return Inner.ReportName; } set { if ( Inner.ReportName != value ) { NotifyPropertyChanging( "ReportName" ); Inner.ReportName = value; NotifyPropertyChanged( "ReportName" ); } } }

        /// <summary>Projects the value of <see cref="ReportDefinition.Context"/>.
        /// See <see cref="ReportDefinition.Context"/> for a description of this member.</summary>
        [DataMember]
        [XmlIgnore]
        public virtual string Context { get { return Inner.Context; } set { if ( Inner.Context != value ) { NotifyPropertyChanging( "Context" ); Inner.Context = value; NotifyPropertyChanged( "Context" ); } } }

        /// <summary>Projects the value of <see cref="ReportDefinition.Description"/>.
        /// See <see cref="ReportDefinition.Description"/> for a description of this member.</summary>
        [DataMember]
        [XmlIgnore]
        public virtual string Description { get { return Inner.Description; } set { if ( Inner.Description != value ) { NotifyPropertyChanging( "Description" ); Inner.Description = value; NotifyPropertyChanged( "Description" ); } } }

        /// <summary>Projects the value of <see cref="ReportDefinition.DisplayName"/>.
        /// See <see cref="ReportDefinition.DisplayName"/> for a description of this member.</summary>
        [DataMember]
        [XmlIgnore]
        public virtual string DisplayName { get { return Inner.DisplayName; } set { if ( Inner.DisplayName != value ) { NotifyPropertyChanging( "DisplayName" ); Inner.DisplayName = value; NotifyPropertyChanged( "DisplayName" ); } } }

        /// <summary>Projects the value of <see cref="ReportDefinition.DefinitionData"/>.
        /// See <see cref="ReportDefinition.DefinitionData"/> for a description of this member.</summary>
        [DataMember]
        [XmlIgnore]
        public virtual byte[] DefinitionData { get { return Inner.DefinitionData; } set { if ( Inner.DefinitionData != value ) { NotifyPropertyChanging( "DefinitionData" ); Inner.DefinitionData = value; NotifyPropertyChanged( "DefinitionData" ); } } }

        /// <summary>Projects the value of <see cref="ReportDefinition.CreatedOn"/>.
        /// See <see cref="ReportDefinition.CreatedOn"/> for a description of this member.</summary>
        [DataMember]
        [XmlIgnore]
        public virtual System.DateTime CreatedOn { get { return Inner.CreatedOn; } set { if ( Inner.CreatedOn != value ) { NotifyPropertyChanging( "CreatedOn" ); Inner.CreatedOn = value; NotifyPropertyChanged( "CreatedOn" ); } } }

        /// <summary>Projects the value of <see cref="ReportDefinition.CreatedBy"/>.
        /// See <see cref="ReportDefinition.CreatedBy"/> for a description of this member.</summary>
        [DataMember]
        [XmlIgnore]
        public virtual string CreatedBy { get { return Inner.CreatedBy; } set { if ( Inner.CreatedBy != value ) { NotifyPropertyChanging( "CreatedBy" ); Inner.CreatedBy = value; NotifyPropertyChanged( "CreatedBy" ); } } }

        /// <summary>Projects the value of <see cref="ReportDefinition.LastUpdatedOn"/>.
        /// See <see cref="ReportDefinition.LastUpdatedOn"/> for a description of this member.</summary>
        [DataMember]
        [XmlIgnore]
        public virtual System.DateTime LastUpdatedOn { get { return Inner.LastUpdatedOn; } set { if ( Inner.LastUpdatedOn != value ) { NotifyPropertyChanging( "LastUpdatedOn" ); Inner.LastUpdatedOn = value; NotifyPropertyChanged( "LastUpdatedOn" ); } } }

        /// <summary>Projects the value of <see cref="ReportDefinition.LastUpdatedBy"/>.
        /// See <see cref="ReportDefinition.LastUpdatedBy"/> for a description of this member.</summary>
        [DataMember]
        [XmlIgnore]
        public virtual string LastUpdatedBy { get { return Inner.LastUpdatedBy; } set { if ( Inner.LastUpdatedBy != value ) { NotifyPropertyChanging( "LastUpdatedBy" ); Inner.LastUpdatedBy = value; NotifyPropertyChanged( "LastUpdatedBy" ); } } }

        /// <summary>Projects the value of <see cref="ReportDefinition.Timestamp"/>.
        /// See <see cref="ReportDefinition.Timestamp"/> for a description of this member.</summary>
        [DataMember]
        [XmlIgnore]
        public virtual byte[] Timestamp { get { return Inner.Timestamp; } set { if ( Inner.Timestamp != value ) { NotifyPropertyChanging( "Timestamp" ); Inner.Timestamp = value; NotifyPropertyChanged( "Timestamp" ); } } }

        /// <summary>Projects the value of <see cref="ReportDefinition.UniqueID"/>.
        /// See <see cref="ReportDefinition.UniqueID"/> for a description of this member.</summary>
        [DataMember]
        [XmlIgnore]
        public virtual System.Guid UniqueID { get { return Inner.UniqueID; } set { if ( Inner.UniqueID != value ) { NotifyPropertyChanging( "UniqueID" ); Inner.UniqueID = value; NotifyPropertyChanged( "UniqueID" ); } } }
        #endregion
    }
}
