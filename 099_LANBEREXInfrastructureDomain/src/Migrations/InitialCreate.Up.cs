/*
 * Creates the initial schema of four tables: Directory, Patient, DirectoryReport and Report. Each
 * table has a long UId primary key, a SQL Server rowversion column and modified/created audit
 * columns. Up builds only tables and primary keys. Entity Framework runs it when the database is
 * brought to this migration and records it as applied.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations {
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;

    public sealed partial class InitialCreate : DbMigration, IMigrationMetadata {
        /// <summary>
        /// The tables are created in this order. No table refers to another through a foreign key
        /// declared in this method, so the order puts no constraint on the others.
        /// </summary>
        public override void Up() {
            // UId is an identity column, so SQL Server assigns it on insert. timestamp: true with
            // storeType rowversion makes LastUpdateTimeStamp a fixed-length binary that the server
            // changes on every update of the row. Strings with maxLength 4000 become
            // nvarchar(4000), and nullable: false makes Name required.
            this.CreateTable(
                "dbo.Directory",
                c => new {
                    UId = c.Long(nullable: false, identity: true),
                    Name = c.String(nullable: false, maxLength: 4000),
                    ParentId = c.Long(),
                    OwnerId = c.Long(),
                    IsDeleted = c.Boolean(nullable: false),
                    LastUpdateTimeStamp = c.Binary(
                        nullable: false,
                        fixedLength: true,
                        timestamp: true,
                        storeType: "rowversion"),
                    ModifiedDate = c.DateTime(nullable: false),
                    ModifiedBy = c.String(maxLength: 50),
                    CreateDate = c.DateTime(nullable: false),
                    Createdby = c.String(maxLength: 50),
                    RemoteAddress = c.String(maxLength: 4000),
                    AttributeXml = c.String(maxLength: 4000),
                    DirectoryId = c.Guid(nullable: false),
                })
                .PrimaryKey(t => t.UId);

            // Patient.DirectoryId is a long, not a Guid like Directory.DirectoryId, so it can only
            // hold a long value such as a Directory UId. Notes has no maxLength, so it becomes
            // nvarchar(max). ReferenceId is the only nullable Guid column in these tables.
            this.CreateTable(
                "dbo.Patient",
                c => new {
                    UId = c.Long(nullable: false, identity: true),
                    DirectoryId = c.Long(nullable: false),
                    Name = c.String(nullable: false, maxLength: 100),
                    Gender = c.Short(nullable: false),
                    UserEmail = c.String(nullable: false, maxLength: 4000),
                    UserPhone = c.Long(nullable: false),
                    Notes = c.String(),
                    IsActive = c.Boolean(nullable: false),
                    LastUpdateTimeStamp = c.Binary(
                        nullable: false,
                        fixedLength: true,
                        timestamp: true,
                        storeType: "rowversion"),
                    ModifiedDate = c.DateTime(nullable: false),
                    ModifiedBy = c.String(maxLength: 50),
                    CreateDate = c.DateTime(nullable: false),
                    Createdby = c.String(maxLength: 50),
                    RemoteAddress = c.String(maxLength: 4000),
                    AttributeXml = c.String(maxLength: 4000),
                    ReferenceId = c.Guid(),
                    PatientId = c.Guid(nullable: false),
                })
                .PrimaryKey(t => t.UId);

            // DirectoryReport holds one directory, one report and one patient by their long ids,
            // and all three are required. Unlike Directory and Patient, it has no RemoteAddress or
            // AttributeXml column.
            this.CreateTable(
                "dbo.DirectoryReport",
                c => new {
                    UId = c.Long(nullable: false, identity: true),
                    DirectoryId = c.Long(nullable: false),
                    ReportId = c.Long(nullable: false),
                    PatientId = c.Long(nullable: false),
                    LastUpdateTimeStamp = c.Binary(
                        nullable: false,
                        fixedLength: true,
                        timestamp: true,
                        storeType: "rowversion"),
                    ModifiedDate = c.DateTime(nullable: false),
                    ModifiedBy = c.String(maxLength: 50),
                    CreateDate = c.DateTime(nullable: false),
                    Createdby = c.String(maxLength: 50),
                    DirectoryReportId = c.Guid(nullable: false),
                })
                .PrimaryKey(t => t.UId);

            // Unlike the other three tables, Report.UId is not an identity column. Every insert
            // must therefore supply its own key value, and a duplicate value fails on the primary
            // key.
            this.CreateTable(
                "dbo.Report",
                c => new {
                    UId = c.Long(nullable: false),
                    Title = c.String(nullable: false, maxLength: 4000),
                    Description = c.String(maxLength: 4000),
                    ReportUrl = c.String(nullable: false, maxLength: 4000),
                    Remarks = c.String(maxLength: 4000),
                    IsPublished = c.Boolean(nullable: false),
                    ModifiedDate = c.DateTime(nullable: false),
                    ModifiedBy = c.String(maxLength: 50),
                    CreateDate = c.DateTime(nullable: false),
                    Createdby = c.String(maxLength: 50),
                    LastUpdateTimeStamp = c.Binary(
                        nullable: false,
                        fixedLength: true,
                        timestamp: true,
                        storeType: "rowversion"),
                    ReportId = c.Guid(nullable: false),
                })
                .PrimaryKey(t => t.UId);
        }
    }
}
