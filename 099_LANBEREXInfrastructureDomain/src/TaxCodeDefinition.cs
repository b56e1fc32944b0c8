/*
 * Defines a serializable tax code entity and its save-time check. Validate receives the entity's
 * change-tracking entry before a save and rejects a definition that has only one of Expression and
 * InverseExpression set. The constructor and the OnDeserializing callback both run Initialise, so
 * JournalAccounts and TaskTypes exist whether the object is built in code or by the data contract
 * serializer, which does not run constructors.
 */
using LANBEREX.Accounting.Interface.Exceptions;
using LANBEREX.Infrastructure.Interface;
using System;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Validation;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Domain
{
    [DataContract]
    public class TaxCodeDefinition : EntityBase
    {
        /// <summary>
        /// Performs entity validation before saving the changeset
        /// </summary>
        public override DbEntityValidationResult Validate( DbEntityEntry entry )
        {
            // Errors are collected rather than thrown; an empty list produces a result that the
            // framework treats as valid.
            var errors = new System.Collections.Generic.List<DbValidationError>();

            // Only added or modified entries are checked, so deleted or unchanged entries always
            // pass.
            if ( entry.State == System.Data.Entity.EntityState.Added || entry.State == System.Data.Entity.EntityState.Modified )
            {
                // both Expression and InverseExpression must either 
                // be given or left empty
                if ( string.IsNullOrEmpty( this.Expression ) ^ 
                     string.IsNullOrEmpty( this.InverseExpression ) )
                {
                    // The error is attached to Expression even when InverseExpression is the
                    // missing one, and its message is the description of the enum error code.
                    errors.Add( new DbValidationError( "Expression",
                        EnumUtils.GetDescription<AccountingErrorCode>( AccountingErrorCode.IncompleteTaxCodeDefinition ) ) );
                }
            }

            return new DbEntityValidationResult( entry, errors );
        }

        public TaxCodeDefinition()
        {
            Initialise();
        }

        /// <summary>
        /// Runs before the serializer fills members, so deserialized collections start as empty
        /// sets that the incoming data can then replace.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing( StreamingContext sc )
        {
            Initialise();
        }

        private void Initialise()
        {
            JournalAccounts = new ObservableSet<JournalAccount>();
            TaskTypes = new ObservableSet<TaskType>();
        }

        #region Persistent Properties

        [DataMember] 
	    public long TaxCodeDefinitionID { get; set; }

        [DataMember]
        [SuppressMessage( "Microsoft.Globalization", "CA1309:UseOrdinalStringComparison", MessageId = "System.String.Compare(System.String,System.String)" )]
        public string CodeName { get; set; }

        [DataMember]
        public decimal TaxRate { get; set; }

        [DataMember] 
	    public string DisplayName { get; set; }

        [DataMember] 
	    public string Description { get; set; }

        [DataMember] 
	    public string Expression { get; set; }

        [DataMember] 
	    public string InverseExpression { get; set; }

        [DataMember] 
	    public byte[] Timestamp { get; set; }

        [DataMember] 
	    public DateTime CreatedOn { get; set; }

        [DataMember] 
	    public string CreatedBy { get; set; }

        [DataMember] 
	    public DateTime LastUpdatedOn { get; set; }

        [DataMember] 
	    public string LastUpdatedBy { get; set; }

        [DataMember]
        public Guid UniqueID { get; set; }

        [DataMember]
        public virtual ObservableSet<JournalAccount> JournalAccounts { get; set; }

        [DataMember]
        public virtual ObservableSet<TaskType> TaskTypes { get; set; }

        #endregion
    }
}
