/*
 * Builds Entity Framework 6 migration column models for two column sets: a dock container yard set
 * and a container set. Two internal property-bag classes hold one ColumnModel per column. The
 * private ColumnDefinitions class has one method per bag; each method takes a ColumnBuilder,
 * creates every ColumnModel through the builder's typed factory methods with explicit positional
 * arguments, and returns the filled bag. The methods share no state and each call builds new
 * ColumnModel instances, so they can be called in any order or more than once. Both sets have a
 * non-nullable identity long named gridId, a rowversion column and a non-nullable Guid named id
 * that is not an identity.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    /// <summary>
    /// Initialcreate.
    /// </summary>
    public sealed partial class InitialCreate : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        #region Classes
    
        /// <summary>
        /// Holds the 35 ColumnModel values built by DockContainerYardColumns. The properties are
        /// plain auto-properties with no checks, so an instance created some other way can leave
        /// any of them null.
        /// </summary>
        internal sealed class DockContainerYardColumnSet {
            /// <summary>
            /// Receives a non-nullable long with the identity flag set, so the store generates its
            /// values. It is the only identity column in this set, because id is a Guid with
            /// identity off.
            /// </summary>
            public System.Data.Entity.Migrations.Model.ColumnModel gridId { get; set; }
            /// <summary>
            /// Receives a non-nullable long without identity. The ColumnModel sets nullable to an
            /// explicit false here, while the sequence column that follows leaves it unspecified.
            /// </summary>
            public System.Data.Entity.Migrations.Model.ColumnModel dock_status_id { get; set; }
            /// <summary>
            /// Receives a long whose nullability is left unspecified (a null bool? is passed). In
            /// the container set, sequence_id is a non-nullable string instead.
            /// </summary>
            public System.Data.Entity.Migrations.Model.ColumnModel dock_container_sequence_id { get; set; }
            public System.Data.Entity.Migrations.Model.ColumnModel dock_container_load_type_id { get; set; }
            /// <summary>
            /// Receives a non-nullable short without identity, built the same way as
            /// dock_container_load_type_id.
            /// </summary>
            public System.Data.Entity.Migrations.Model.ColumnModel dock_container_yard_location_sequence { get; set; }
            /// <summary>
            /// Receives a string column with a maximum length of 4000 and unspecified nullability.
            /// Fixed length and unicode are also left to the provider.
            /// </summary>
            public System.Data.Entity.Migrations.Model.ColumnModel dock_container_yard_comment { get; set; }
            /// <summary>
            /// Receives a non-nullable decimal with precision 18 and scale 2. For example,
            /// 12345.678 is stored as 12345.68, and the largest value that fits has 16 digits
            /// before the point.
            /// </summary>
            public System.Data.Entity.Migrations.Model.ColumnModel dock_container_yard_weight { get; set; }
            /// <summary>
            /// Receives a non-nullable DateTime with no explicit precision. The in-gate time is
            /// built the same way, while the ESI document times further on are left with
            /// unspecified nullability.
            /// </summary>
            public System.Data.Entity.Migrations.Model.ColumnModel dock_container_yard_out_gate_date_time { get; set; }
            /// <summary>
            /// Receives a string limited to 50 characters, the same limit used for the in-gate
            /// truck plate column.
            /// </summary>
            public System.Data.Entity.Migrations.Model.ColumnModel dock_container_yard_out_gate_truck_license_plate_code { get; set; }
            public System.Data.Entity.Migrations.Model.ColumnModel dock_container_yard_in_gate_date_time { get; set; }
            public System.Data.Entity.Migrations.Model.ColumnModel dock_container_yard_in_gate_truck_license_plate_code { get; set; }
            /// <summary>
            /// Receives the rowversion column. Its ColumnModel is a non-nullable, fixed-length
            /// binary with the timestamp flag set, so the database supplies and changes the value
            /// rather than the application.
            /// </summary>
            public System.Data.Entity.Migrations.Model.ColumnModel ck_timestamp_dock_container_yard { get; set; }
            /// <summary>
            /// Receives a 4000-character string with unspecified nullability.
            /// dock_container_yard_out_esi is built identically.
            /// </summary>
            public System.Data.Entity.Migrations.Model.ColumnModel dock_container_yard_in_esi { get; set; }
            public System.Data.Entity.Migrations.Model.ColumnModel dock_container_yard_out_esi { get; set; }
            public System.Data.Entity.Migrations.Model.ColumnModel dock_container_yard_gate_in_pass_document_id { get; set; }
            public System.Data.Entity.Migrations.Model.ColumnModel dock_container_yard_gate_out_pass_document_id { get; set; }
            public System.Data.Entity.Migrations.Model.ColumnModel dock_container_yard_in_esi_document_id { get; set; }
            /// <summary>
            /// Receives a plain 4000-character string column and not an XML store type. Content
            /// longer than 4000 characters does not fit.
            /// </summary>
            public System.Data.Entity.Migrations.Model.ColumnModel dock_container_yard_in_esi_document_data_xml { get; set; }
            /// <summary>
            /// Receives a DateTime with unspecified nullability, unlike the two gate date-time
            /// columns, which are explicitly non-nullable.
            /// </summary>
            public System.Data.Entity.Migrations.Model.ColumnModel dock_container_yard_in_esi_document_date_time { get; set; }
            public System.Data.Entity.Migrations.Model.ColumnModel dock_container_yard_in_esi_document_nose_file { get; set; }
            public System.Data.Entity.Migrations.Model.ColumnModel dock_container_yard_in_esi_document_error_info_xml { get; set; }
            public System.Data.Entity.Migrations.Model.ColumnModel dock_container_yard_in_esi_document_file_name { get; set; }
            public System.Data.Entity.Migrations.Model.ColumnModel dock_container_yard_in_esi_document_file_path { get; set; }
            public System.Data.Entity.Migrations.Model.ColumnModel dock_container_yard_out_esi_document_id { get; set; }
            public System.Data.Entity.Migrations.Model.ColumnModel dock_container_yard_out_esi_document_data_xml { get; set; }
            public System.Data.Entity.Migrations.Model.ColumnModel dock_container_yard_out_esi_document_xsl { get; set; }
            public System.Data.Entity.Migrations.Model.ColumnModel dock_container_yard_out_esi_document_date_time { get; set; }
            /// <summary>
            /// Receives an int column with unspecified nullability and identity off.
            /// </summary>
            public System.Data.Entity.Migrations.Model.ColumnModel dock_container_yard_out_esi_document_error { get; set; }
            public System.Data.Entity.Migrations.Model.ColumnModel dock_container_yard_out_esi_document_nose_file { get; set; }
            public System.Data.Entity.Migrations.Model.ColumnModel dock_container_yard_out_esi_document_created_date_time { get; set; }
            public System.Data.Entity.Migrations.Model.ColumnModel dock_container_yard_out_esi_document_file_name { get; set; }
            /// <summary>
            /// Receives a decimal(18,2) with unspecified nullability, unlike
            /// dock_container_yard_weight, which is explicitly non-nullable. The final-weight
            /// column is built the same way.
            /// </summary>
            public System.Data.Entity.Migrations.Model.ColumnModel dock_container_yard_out_esi_document_initial_weight { get; set; }
            public System.Data.Entity.Migrations.Model.ColumnModel dock_container_yard_out_esi_document_final_weight { get; set; }
            /// <summary>
            /// Receives a short with unspecified nullability and identity off.
            /// </summary>
            public System.Data.Entity.Migrations.Model.ColumnModel dock_container_yard_out_esi_document_operation_type_id { get; set; }
            /// <summary>
            /// Receives a non-nullable Guid with identity off. The store does not generate it, so
            /// each inserted row must supply its own value.
            /// </summary>
            public System.Data.Entity.Migrations.Model.ColumnModel id { get; set; }
        }
    
        /// <summary>
        /// Holds the 11 ColumnModel values built by ContainerColumns. Like the yard set, its
        /// properties have no checks and start as null until assigned.
        /// </summary>
        internal sealed class ContainerColumnSet {
            /// <summary>
            /// Receives a non-nullable identity long, built with the same arguments as gridId in
            /// the yard set.
            /// </summary>
            public System.Data.Entity.Migrations.Model.ColumnModel gridId { get; set; }
            /// <summary>
            /// Receives a non-nullable short. The yard set's dock_status_id is a long, so values
            /// copied between the two must fit in a short's range of -32768 to 32767.
            /// </summary>
            public System.Data.Entity.Migrations.Model.ColumnModel status_id { get; set; }
            /// <summary>
            /// Receives a non-nullable string limited to 4000 characters. The yard set's
            /// dock_container_sequence_id is a long instead.
            /// </summary>
            public System.Data.Entity.Migrations.Model.ColumnModel sequence_id { get; set; }
            /// <summary>
            /// Receives a non-nullable boolean with no default value, so every insert must give it
            /// a value.
            /// </summary>
            public System.Data.Entity.Migrations.Model.ColumnModel loaded { get; set; }
            /// <summary>
            /// Receives the rowversion column, built with the same arguments as
            /// ck_timestamp_dock_container_yard.
            /// </summary>
            public System.Data.Entity.Migrations.Model.ColumnModel ck_timestamp_container { get; set; }
            /// <summary>
            /// Receives a non-nullable DateTime with no default. updated_date_time is built the
            /// same way, so both must be set on insert.
            /// </summary>
            public System.Data.Entity.Migrations.Model.ColumnModel created_date_time { get; set; }
            /// <summary>
            /// Receives a string limited to 50 characters with unspecified nullability. updated_by
            /// matches it.
            /// </summary>
            public System.Data.Entity.Migrations.Model.ColumnModel created_by { get; set; }
            public System.Data.Entity.Migrations.Model.ColumnModel updated_date_time { get; set; }
            public System.Data.Entity.Migrations.Model.ColumnModel updated_by { get; set; }
            /// <summary>
            /// Receives an int with unspecified nullability rather than a boolean, so the column
            /// model itself does not restrict it to two values.
            /// </summary>
            public System.Data.Entity.Migrations.Model.ColumnModel deleted { get; set; }
            /// <summary>
            /// Receives a non-nullable Guid with identity off, so callers supply the value.
            /// </summary>
            public System.Data.Entity.Migrations.Model.ColumnModel id { get; set; }
        }
    
        /// <summary>
        /// The class has no fields, so the Serializable attribute covers only its type. Being
        /// private, it can be created and called only from code inside InitialCreate.
        /// </summary>
        [Serializable]
        private sealed class ColumnDefinitions {
    
            /// <summary>
            /// Takes a ColumnBuilder, calls one of its typed factory methods for each of the 35
            /// columns in declaration order, and returns them in a new DockContainerYardColumnSet.
            /// A null builder makes the first call throw a NullReferenceException.
            /// </summary>
            internal DockContainerYardColumnSet DockContainerYardColumns(System.Data.Entity.Migrations.Builders.ColumnBuilder c) {
                // The Long arguments are, in order: nullable, identity, default value, default
                // SQL, name, store type and annotations. Here nullable is false and identity is
                // true. The name is null, so the ColumnModel gets no explicit name from this call.
                System.Data.Entity.Migrations.Model.ColumnModel gridId = c.Long(new System.Nullable<bool>(false), true, default(System.Nullable<long>), default(string), default(string), default(string), default(System.Collections.Generic.IDictionary<string, System.Data.Entity.Infrastructure.Annotations.AnnotationValues>));
                // The same Long call with identity set to false. This yields a required long that
                // the application must supply.
                System.Data.Entity.Migrations.Model.ColumnModel dockStatusId = c.Long(new System.Nullable<bool>(false), false, default(System.Nullable<long>), default(string), default(string), default(string), default(System.Collections.Generic.IDictionary<string, System.Data.Entity.Infrastructure.Annotations.AnnotationValues>));
                // Passing a null bool? for nullable leaves nullability unspecified on the
                // ColumnModel, unlike the explicit false on the line above.
                System.Data.Entity.Migrations.Model.ColumnModel sequenceId = c.Long(default(System.Nullable<bool>), false, default(System.Nullable<long>), default(string), default(string), default(string), default(System.Collections.Generic.IDictionary<string, System.Data.Entity.Infrastructure.Annotations.AnnotationValues>));
                // The Short arguments follow the same order as Long: nullable, identity, default
                // value, default SQL, name, store type and annotations.
                System.Data.Entity.Migrations.Model.ColumnModel loadTypeId = c.Short(new System.Nullable<bool>(false), false, default(System.Nullable<short>), default(string), default(string), default(string), default(System.Collections.Generic.IDictionary<string, System.Data.Entity.Infrastructure.Annotations.AnnotationValues>));
                System.Data.Entity.Migrations.Model.ColumnModel locationSequence = c.Short(new System.Nullable<bool>(false), false, default(System.Nullable<short>), default(string), default(string), default(string), default(System.Collections.Generic.IDictionary<string, System.Data.Entity.Infrastructure.Annotations.AnnotationValues>));
                // The String arguments are, in order: nullable, maxLength, fixedLength, unicode,
                // default value, default SQL, name, store type and annotations. Here only
                // maxLength is set, to 4000.
                System.Data.Entity.Migrations.Model.ColumnModel comment = c.String(default(System.Nullable<bool>), new System.Nullable<int>(4000), default(System.Nullable<bool>), default(System.Nullable<bool>), default(string), default(string), default(string), default(string), default(System.Collections.Generic.IDictionary<string, System.Data.Entity.Infrastructure.Annotations.AnnotationValues>));
                // The Decimal arguments are: nullable, precision, scale, default value, default
                // SQL, name, store type, identity and annotations. With precision 18 and scale 2,
                // 16 digits are left before the point, so 9999999999999999.99 is the largest
                // value.
                System.Data.Entity.Migrations.Model.ColumnModel weight = c.Decimal(new System.Nullable<bool>(false), new System.Nullable<byte>(18), new System.Nullable<byte>(2), default(System.Nullable<decimal>), default(string), default(string), default(string), false, default(System.Collections.Generic.IDictionary<string, System.Data.Entity.Infrastructure.Annotations.AnnotationValues>));
                // The DateTime arguments are: nullable, precision, default value, default SQL,
                // name, store type and annotations. Precision is null, so the provider's default
                // precision applies.
                System.Data.Entity.Migrations.Model.ColumnModel outGateDateTime = c.DateTime(new System.Nullable<bool>(false), default(System.Nullable<byte>), default(System.Nullable<System.DateTime>), default(string), default(string), default(string), default(System.Collections.Generic.IDictionary<string, System.Data.Entity.Infrastructure.Annotations.AnnotationValues>));
                // maxLength is 50 here instead of 4000. Longer plate codes do not fit the column.
                System.Data.Entity.Migrations.Model.ColumnModel outGateTruckLicensePlateCode = c.String(default(System.Nullable<bool>), new System.Nullable<int>(50), default(System.Nullable<bool>), default(System.Nullable<bool>), default(string), default(string), default(string), default(string), default(System.Collections.Generic.IDictionary<string, System.Data.Entity.Infrastructure.Annotations.AnnotationValues>));
                System.Data.Entity.Migrations.Model.ColumnModel inGateDateTime = c.DateTime(new System.Nullable<bool>(false), default(System.Nullable<byte>), default(System.Nullable<System.DateTime>), default(string), default(string), default(string), default(System.Collections.Generic.IDictionary<string, System.Data.Entity.Infrastructure.Annotations.AnnotationValues>));
                System.Data.Entity.Migrations.Model.ColumnModel inGateTruckLicensePlateCode = c.String(default(System.Nullable<bool>), new System.Nullable<int>(50), default(System.Nullable<bool>), default(System.Nullable<bool>), default(string), default(string), default(string), default(string), default(System.Collections.Generic.IDictionary<string, System.Data.Entity.Infrastructure.Annotations.AnnotationValues>));
                // The Binary arguments are: nullable, maxLength, fixedLength, default value,
                // default SQL, timestamp, name, store type and annotations. fixedLength and
                // timestamp are true, and the store type is rowversion, a value SQL Server changes
                // on every update of the row.
                System.Data.Entity.Migrations.Model.ColumnModel timestamp = c.Binary(new System.Nullable<bool>(false), default(int?), true, default(byte[]), default(string), true, default(string), "rowversion", default(System.Collections.Generic.IDictionary<string, System.Data.Entity.Infrastructure.Annotations.AnnotationValues>));
                // The same 4000-character string call is repeated for every ESI-related text
                // column that follows, each as a separate ColumnModel instance.
                System.Data.Entity.Migrations.Model.ColumnModel inEsi = c.String(default(System.Nullable<bool>), new System.Nullable<int>(4000), default(System.Nullable<bool>), default(System.Nullable<bool>), default(string), default(string), default(string), default(string), default(System.Collections.Generic.IDictionary<string, System.Data.Entity.Infrastructure.Annotations.AnnotationValues>));
                System.Data.Entity.Migrations.Model.ColumnModel outEsi = c.String(default(System.Nullable<bool>), new System.Nullable<int>(4000), default(System.Nullable<bool>), default(System.Nullable<bool>), default(string), default(string), default(string), default(string), default(System.Collections.Generic.IDictionary<string, System.Data.Entity.Infrastructure.Annotations.AnnotationValues>));
                System.Data.Entity.Migrations.Model.ColumnModel gateInPassDocumentId = c.String(default(System.Nullable<bool>), new System.Nullable<int>(4000), default(System.Nullable<bool>), default(System.Nullable<bool>), default(string), default(string), default(string), default(string), default(System.Collections.Generic.IDictionary<string, System.Data.Entity.Infrastructure.Annotations.AnnotationValues>));
                System.Data.Entity.Migrations.Model.ColumnModel gateOutPassDocumentId = c.String(default(System.Nullable<bool>), new System.Nullable<int>(4000), default(System.Nullable<bool>), default(System.Nullable<bool>), default(string), default(string), default(string), default(string), default(System.Collections.Generic.IDictionary<string, System.Data.Entity.Infrastructure.Annotations.AnnotationValues>));
                System.Data.Entity.Migrations.Model.ColumnModel inEsiDocumentId = c.String(default(System.Nullable<bool>), new System.Nullable<int>(4000), default(System.Nullable<bool>), default(System.Nullable<bool>), default(string), default(string), default(string), default(string), default(System.Collections.Generic.IDictionary<string, System.Data.Entity.Infrastructure.Annotations.AnnotationValues>));
                System.Data.Entity.Migrations.Model.ColumnModel inEsiDocumentDataXml = c.String(default(System.Nullable<bool>), new System.Nullable<int>(4000), default(System.Nullable<bool>), default(System.Nullable<bool>), default(string), default(string), default(string), default(string), default(System.Collections.Generic.IDictionary<string, System.Data.Entity.Infrastructure.Annotations.AnnotationValues>));
                // Unlike the gate date-times, nullable is passed as a null bool? here, leaving it
                // unspecified.
                System.Data.Entity.Migrations.Model.ColumnModel inEsiDocumentDateTime = c.DateTime(default(System.Nullable<bool>), default(System.Nullable<byte>), default(System.Nullable<System.DateTime>), default(string), default(string), default(string), default(System.Collections.Generic.IDictionary<string, System.Data.Entity.Infrastructure.Annotations.AnnotationValues>));
                System.Data.Entity.Migrations.Model.ColumnModel inEsiDocumentNoseFile = c.String(default(System.Nullable<bool>), new System.Nullable<int>(4000), default(System.Nullable<bool>), default(System.Nullable<bool>), default(string), default(string), default(string), default(string), default(System.Collections.Generic.IDictionary<string, System.Data.Entity.Infrastructure.Annotations.AnnotationValues>));
                System.Data.Entity.Migrations.Model.ColumnModel inEsiDocumentErrorInfoXml = c.String(default(System.Nullable<bool>), new System.Nullable<int>(4000), default(System.Nullable<bool>), default(System.Nullable<bool>), default(string), default(string), default(string), default(string), default(System.Collections.Generic.IDictionary<string, System.Data.Entity.Infrastructure.Annotations.AnnotationValues>));
                System.Data.Entity.Migrations.Model.ColumnModel inEsiDocumentFileName = c.String(default(System.Nullable<bool>), new System.Nullable<int>(4000), default(System.Nullable<bool>), default(System.Nullable<bool>), default(string), default(string), default(string), default(string), default(System.Collections.Generic.IDictionary<string, System.Data.Entity.Infrastructure.Annotations.AnnotationValues>));
                System.Data.Entity.Migrations.Model.ColumnModel inEsiDocumentFilePath = c.String(default(System.Nullable<bool>), new System.Nullable<int>(4000), default(System.Nullable<bool>), default(System.Nullable<bool>), default(string), default(string), default(string), default(string), default(System.Collections.Generic.IDictionary<string, System.Data.Entity.Infrastructure.Annotations.AnnotationValues>));
                System.Data.Entity.Migrations.Model.ColumnModel outEsiDocumentId = c.String(default(System.Nullable<bool>), new System.Nullable<int>(4000), default(System.Nullable<bool>), default(System.Nullable<bool>), default(string), default(string), default(string), default(string), default(System.Collections.Generic.IDictionary<string, System.Data.Entity.Infrastructure.Annotations.AnnotationValues>));
                System.Data.Entity.Migrations.Model.ColumnModel outEsiDocumentDataXml = c.String(default(System.Nullable<bool>), new System.Nullable<int>(4000), default(System.Nullable<bool>), default(System.Nullable<bool>), default(string), default(string), default(string), default(string), default(System.Collections.Generic.IDictionary<string, System.Data.Entity.Infrastructure.Annotations.AnnotationValues>));
                System.Data.Entity.Migrations.Model.ColumnModel outEsiDocumentXsl = c.Short(default(System.Nullable<bool>), false, default(System.Nullable<short>), default(string), default(string), default(string), default(System.Collections.Generic.IDictionary<string, System.Data.Entity.Infrastructure.Annotations.AnnotationValues>));
                System.Data.Entity.Migrations.Model.ColumnModel outEsiDocumentDateTime = c.DateTime(default(System.Nullable<bool>), default(System.Nullable<byte>), default(System.Nullable<System.DateTime>), default(string), default(string), default(string), default(System.Collections.Generic.IDictionary<string, System.Data.Entity.Infrastructure.Annotations.AnnotationValues>));
                // The Int arguments follow the Long order: nullable, identity, default value,
                // default SQL, name, store type and annotations. Identity is off.
                System.Data.Entity.Migrations.Model.ColumnModel outEsiDocumentError = c.Int(default(System.Nullable<bool>), false, default(System.Nullable<int>), default(string), default(string), default(string), default(System.Collections.Generic.IDictionary<string, System.Data.Entity.Infrastructure.Annotations.AnnotationValues>));
                System.Data.Entity.Migrations.Model.ColumnModel outEsiDocumentNoseFile = c.Short(default(System.Nullable<bool>), false, default(System.Nullable<short>), default(string), default(string), default(string), default(System.Collections.Generic.IDictionary<string, System.Data.Entity.Infrastructure.Annotations.AnnotationValues>));
                System.Data.Entity.Migrations.Model.ColumnModel outEsiDocumentCreatedDateTime = c.DateTime(default(System.Nullable<bool>), default(System.Nullable<byte>), default(System.Nullable<System.DateTime>), default(string), default(string), default(string), default(System.Collections.Generic.IDictionary<string, System.Data.Entity.Infrastructure.Annotations.AnnotationValues>));
                System.Data.Entity.Migrations.Model.ColumnModel outEsiDocumentFileName = c.String(default(System.Nullable<bool>), new System.Nullable<int>(4000), default(System.Nullable<bool>), default(System.Nullable<bool>), default(string), default(string), default(string), default(string), default(System.Collections.Generic.IDictionary<string, System.Data.Entity.Infrastructure.Annotations.AnnotationValues>));
                // Same Decimal shape as the yard weight, (18,2) with identity false, but with
                // nullability left unspecified instead of false.
                System.Data.Entity.Migrations.Model.ColumnModel outEsiDocumentInitialWeight = c.Decimal(default(System.Nullable<bool>), new System.Nullable<byte>(18), new System.Nullable<byte>(2), default(System.Nullable<decimal>), default(string), default(string), default(string), false, default(System.Collections.Generic.IDictionary<string, System.Data.Entity.Infrastructure.Annotations.AnnotationValues>));
                System.Data.Entity.Migrations.Model.ColumnModel outEsiDocumentFinalWeight = c.Decimal(default(System.Nullable<bool>), new System.Nullable<byte>(18), new System.Nullable<byte>(2), default(System.Nullable<decimal>), default(string), default(string), default(string), false, default(System.Collections.Generic.IDictionary<string, System.Data.Entity.Infrastructure.Annotations.AnnotationValues>));
                System.Data.Entity.Migrations.Model.ColumnModel outEsiDocumentOperationTypeId = c.Short(default(System.Nullable<bool>), false, default(System.Nullable<short>), default(string), default(string), default(string), default(System.Collections.Generic.IDictionary<string, System.Data.Entity.Infrastructure.Annotations.AnnotationValues>));
                // The Guid arguments are: nullable, identity, default value, default SQL, name,
                // store type and annotations. Identity is false, so this call asks for no
                // store-generated GUID.
                System.Data.Entity.Migrations.Model.ColumnModel id = c.Guid(new System.Nullable<bool>(false), false, default(System.Nullable<System.Guid>), default(string), default(string), default(string), default(System.Collections.Generic.IDictionary<string, System.Data.Entity.Infrastructure.Annotations.AnnotationValues>));
                // Maps each camelCase local to its snake_case property one to one. For example,
                // sequenceId goes into dock_container_sequence_id and timestamp goes into
                // ck_timestamp_dock_container_yard. Adding a column needs a property, a local and
                // an assignment, or the property stays null.
                return new DockContainerYardColumnSet
                    {
                        gridId = gridId,
                        dock_status_id = dockStatusId,
                        dock_container_sequence_id = sequenceId,
                        dock_container_load_type_id = loadTypeId,
                        dock_container_yard_location_sequence = locationSequence,
                        dock_container_yard_comment = comment,
                        dock_container_yard_weight = weight,
                        dock_container_yard_out_gate_date_time = outGateDateTime,
                        dock_container_yard_out_gate_truck_license_plate_code = outGateTruckLicensePlateCode,
                        dock_container_yard_in_gate_date_time = inGateDateTime,
                        dock_container_yard_in_gate_truck_license_plate_code = inGateTruckLicensePlateCode,
                        ck_timestamp_dock_container_yard = timestamp,
                        dock_container_yard_in_esi = inEsi,
                        dock_container_yard_out_esi = outEsi,
                        dock_container_yard_gate_in_pass_document_id = gateInPassDocumentId,
                        dock_container_yard_gate_out_pass_document_id = gateOutPassDocumentId,
                        dock_container_yard_in_esi_document_id = inEsiDocumentId,
                        dock_container_yard_in_esi_document_data_xml = inEsiDocumentDataXml,
                        dock_container_yard_in_esi_document_date_time = inEsiDocumentDateTime,
                        dock_container_yard_in_esi_document_nose_file = inEsiDocumentNoseFile,
                        dock_container_yard_in_esi_document_error_info_xml = inEsiDocumentErrorInfoXml,
                        dock_container_yard_in_esi_document_file_name = inEsiDocumentFileName,
                        dock_container_yard_in_esi_document_file_path = inEsiDocumentFilePath,
                        dock_container_yard_out_esi_document_id = outEsiDocumentId,
                        dock_container_yard_out_esi_document_data_xml = outEsiDocumentDataXml,
                        dock_container_yard_out_esi_document_xsl = outEsiDocumentXsl,
                        dock_container_yard_out_esi_document_date_time = outEsiDocumentDateTime,
                        dock_container_yard_out_esi_document_error = outEsiDocumentError,
                        dock_container_yard_out_esi_document_nose_file = outEsiDocumentNoseFile,
                        dock_container_yard_out_esi_document_created_date_time = outEsiDocumentCreatedDateTime,
                        dock_container_yard_out_esi_document_file_name = outEsiDocumentFileName,
                        dock_container_yard_out_esi_document_initial_weight = outEsiDocumentInitialWeight,
                        dock_container_yard_out_esi_document_final_weight = outEsiDocumentFinalWeight,
                        dock_container_yard_out_esi_document_operation_type_id = outEsiDocumentOperationTypeId,
                        id = id,
                    };
            }
            /// <summary>
            /// Builds the 11 container columns the same way as DockContainerYardColumns, with fresh
            /// ColumnModel instances on each call. A null builder throws on the first factory call.
            /// </summary>
            internal ContainerColumnSet ContainerColumns(System.Data.Entity.Migrations.Builders.ColumnBuilder c) {
                // Non-nullable identity long, the same as the yard set's gridId.
                System.Data.Entity.Migrations.Model.ColumnModel gridId = c.Long(new System.Nullable<bool>(false), true, default(System.Nullable<long>), default(string), default(string), default(string), default(System.Collections.Generic.IDictionary<string, System.Data.Entity.Infrastructure.Annotations.AnnotationValues>));
                // Non-nullable short without identity, unlike the long status column of the yard
                // set.
                System.Data.Entity.Migrations.Model.ColumnModel statusId = c.Short(new System.Nullable<bool>(false), false, default(System.Nullable<short>), default(string), default(string), default(string), default(System.Collections.Generic.IDictionary<string, System.Data.Entity.Infrastructure.Annotations.AnnotationValues>));
                // Non-nullable 4000-character string. It is the only column in this set built with
                // the String call and nullable set to an explicit false.
                System.Data.Entity.Migrations.Model.ColumnModel sequenceId = c.String(new System.Nullable<bool>(false), new System.Nullable<int>(4000), default(System.Nullable<bool>), default(System.Nullable<bool>), default(string), default(string), default(string), default(string), default(System.Collections.Generic.IDictionary<string, System.Data.Entity.Infrastructure.Annotations.AnnotationValues>));
                // The Boolean arguments are: nullable, default value, default SQL, name, store
                // type and annotations. Nullable is false and no default is set.
                System.Data.Entity.Migrations.Model.ColumnModel loaded = c.Boolean(new System.Nullable<bool>(false), default(System.Nullable<bool>), default(string), default(string), default(string), default(System.Collections.Generic.IDictionary<string, System.Data.Entity.Infrastructure.Annotations.AnnotationValues>));
                // Same rowversion Binary call as the yard set: fixed length, timestamp flag on and
                // not nullable.
                System.Data.Entity.Migrations.Model.ColumnModel timestamp = c.Binary(new System.Nullable<bool>(false), default(int?), true, default(byte[]), default(string), true, default(string), "rowversion", default(System.Collections.Generic.IDictionary<string, System.Data.Entity.Infrastructure.Annotations.AnnotationValues>));
                // Non-nullable DateTime with no default. The updated time on the following lines
                // is built identically.
                System.Data.Entity.Migrations.Model.ColumnModel createdDateTime = c.DateTime(new System.Nullable<bool>(false), default(System.Nullable<byte>), default(System.Nullable<System.DateTime>), default(string), default(string), default(string), default(System.Collections.Generic.IDictionary<string, System.Data.Entity.Infrastructure.Annotations.AnnotationValues>));
                // 50-character string with unspecified nullability. The updated-by column is built
                // the same way.
                System.Data.Entity.Migrations.Model.ColumnModel createdBy = c.String(default(System.Nullable<bool>), new System.Nullable<int>(50), default(System.Nullable<bool>), default(System.Nullable<bool>), default(string), default(string), default(string), default(string), default(System.Collections.Generic.IDictionary<string, System.Data.Entity.Infrastructure.Annotations.AnnotationValues>));
                System.Data.Entity.Migrations.Model.ColumnModel updatedDateTime = c.DateTime(new System.Nullable<bool>(false), default(System.Nullable<byte>), default(System.Nullable<System.DateTime>), default(string), default(string), default(string), default(System.Collections.Generic.IDictionary<string, System.Data.Entity.Infrastructure.Annotations.AnnotationValues>));
                System.Data.Entity.Migrations.Model.ColumnModel updatedBy = c.String(default(System.Nullable<bool>), new System.Nullable<int>(50), default(System.Nullable<bool>), default(System.Nullable<bool>), default(string), default(string), default(string), default(string), default(System.Collections.Generic.IDictionary<string, System.Data.Entity.Infrastructure.Annotations.AnnotationValues>));
                // Int with unspecified nullability and identity off. The default is passed as int?
                // rather than Nullable<int>, which is the same type.
                System.Data.Entity.Migrations.Model.ColumnModel deleted = c.Int(default(System.Nullable<bool>), false, default(int?), default(string), default(string), default(string), default(System.Collections.Generic.IDictionary<string, System.Data.Entity.Infrastructure.Annotations.AnnotationValues>));
                // Non-nullable Guid with identity off, built exactly as id in the yard set.
                System.Data.Entity.Migrations.Model.ColumnModel id = c.Guid(new System.Nullable<bool>(false), false, default(System.Nullable<System.Guid>), default(string), default(string), default(string), default(System.Collections.Generic.IDictionary<string, System.Data.Entity.Infrastructure.Annotations.AnnotationValues>));
                // Maps locals to properties by position in the list. Note that timestamp goes into
                // ck_timestamp_container and statusId into status_id, so a renamed local must also
                // be renamed here.
                return new ContainerColumnSet
                    {
                        gridId = gridId,
                        status_id = statusId,
                        sequence_id = sequenceId,
                        loaded = loaded,
                        ck_timestamp_container = timestamp,
                        created_date_time = createdDateTime,
                        created_by = createdBy,
                        updated_date_time = updatedDateTime,
                        updated_by = updatedBy,
                        deleted = deleted,
                        id = id,
                    };
            }
        }
    }
    #endregion Classes
}
