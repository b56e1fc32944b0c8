/*
 * Creates three tables, BD_Attachment, BD_Entity and BD_Resource, and removes them again in
 * reverse order. Each table gets an identity long ID as primary key, a rowversion column for
 * optimistic concurrency and a rowguid column with a unique index. BD_Resource is the only table
 * tied to another: its OID column references the BD_Entity primary key, so Up must create
 * BD_Entity before BD_Resource and Down must drop the foreign key before either table.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class InitialCreate : DbMigration
    {
        /// <summary>
        /// Builds the schema in dependency order, so the referenced BD_Entity table exists before
        /// the BD_Resource foreign key is added.
        /// </summary>
        public override void Up()
        {
            // ParentID is the only nullable key column here, and SQL Server fills rowversion_ by
            // itself on every insert and update.
            CreateTable(
                "dbo.BD_Attachment",
                c => new
                    {
                        ID = c.Long(nullable: false, identity: true),
                        OID = c.Long(nullable: false),
                        ParentID = c.Long(),
                        GUID = c.String(maxLength: 4000),
                        FileSize = c.Long(nullable: false),
                        FileName = c.String(maxLength: 4000),
                        DateAdded = c.DateTime(nullable: false),
                        AddedUser = c.String(maxLength: 50),
                        DateModified = c.DateTime(nullable: false),
                        ModifiedUser = c.String(maxLength: 50),
                        rowversion_ = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        rowguid = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.ID)
                .Index(t => t.rowguid, unique: true, name: "BD_AttachmentRowGUID");
            
            // OID is a short with a unique index, so at most one entity row may hold a given OID
            // value, and no two rows may share a rowguid.
            CreateTable(
                "dbo.BD_Entity",
                c => new
                    {
                        ID = c.Long(nullable: false, identity: true),
                        OID = c.Short(nullable: false),
                        MigrationKey = c.String(maxLength: 4000),
                        XMLKey = c.String(maxLength: 300),
                        FirstName = c.String(maxLength: 300),
                        MiddleName = c.String(maxLength: 300),
                        LastName = c.String(maxLength: 4000),
                        Title = c.String(maxLength: 4000),
                        Description = c.String(maxLength: 4000),
                        Gender = c.String(maxLength: 4000),
                        EntityParent__Source = c.Long(),
                        rowversion_ = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        DateAdded = c.DateTime(nullable: false),
                        AddedUser = c.String(maxLength: 50),
                        DateModified = c.DateTime(nullable: false),
                        ModifiedUser = c.String(maxLength: 50),
                        IsActive = c.Boolean(nullable: false),
                        Attachment = c.Long(),
                        Comments = c.String(maxLength: 4000),
                        Tags = c.String(maxLength: 4000),
                        ExternalReference = c.String(maxLength: 4000),
                        rowguid = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.ID)
                .Index(t => t.OID, unique: true, name: "BD_EntityOID")
                .Index(t => t.rowguid, unique: true, name: "BD_EntityRowGUID");
            
            // OID here is a long that points at BD_Entity.ID rather than BD_Entity.OID. Its index
            // is not unique, so many resources can belong to one entity. ResourceText is the only
            // non-nullable text column.
            CreateTable(
                "dbo.BD_Resource",
                c => new
                    {
                        ID = c.Long(nullable: false, identity: true),
                        OID = c.Long(nullable: false),
                        ResourceText = c.String(nullable: false, maxLength: 4000),
                        MigrationKey = c.String(maxLength: 300),
                        Title = c.String(maxLength: 300),
                        Summary = c.String(maxLength: 300),
                        Url = c.String(maxLength: 100),
                        ImageUrl = c.String(maxLength: 100),
                        DateAdded = c.DateTime(nullable: false),
                        AddedUser = c.String(maxLength: 50),
                        DateModified = c.DateTime(nullable: false),
                        ModifiedUser = c.String(maxLength: 50),
                        rowversion_ = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        rowguid = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.ID)
                .ForeignKey("dbo.BD_Entity", t => t.OID)
                .Index(t => t.OID)
                .Index(t => t.rowguid, unique: true, name: "BD_ResourceRowGUID");
            
        }
        
        /// <summary>
        /// Undoes Up in the reverse order of its dependencies.
        /// </summary>
        public override void Down()
        {
            // The constraint must go first, because SQL Server will not drop BD_Entity while a
            // foreign key still references it.
            DropForeignKey("dbo.BD_Resource", "OID", "dbo.BD_Entity");
            DropIndex("dbo.BD_Resource", "BD_ResourceRowGUID");
            DropIndex("dbo.BD_Resource", new[] { "OID" });
            DropIndex("dbo.BD_Entity", "BD_EntityRowGUID");
            DropIndex("dbo.BD_Entity", "BD_EntityOID");
            DropIndex("dbo.BD_Attachment", "BD_AttachmentRowGUID");
            // BD_Resource is dropped before BD_Entity for the same reason, and BD_Attachment has
            // no links to the other tables, so it can be dropped at any point.
            DropTable("dbo.BD_Resource");
            DropTable("dbo.BD_Entity");
            DropTable("dbo.BD_Attachment");
        }
    }
}
