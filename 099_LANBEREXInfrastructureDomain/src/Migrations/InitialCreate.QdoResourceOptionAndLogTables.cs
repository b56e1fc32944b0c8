/*
 * Sets up three independent tables in the LANBEREX schema: localized resource entries, grouped
 * option records and user login sessions. Up builds them in a fixed sequence, and Down removes the
 * same three in reverse, so applying Up and then Down leaves none of them. All three tables share
 * the same bookkeeping columns: an identity long DbKey as primary key, CompanyKey, created and
 * modified stamps, a rowversion Rev and a UniqueKey Guid.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class InitialCreate : DbMigration
    {
        /// <summary>
        /// Runs when the migration is applied; no foreign keys or indexes are declared, so the
        /// database enforces no link between these tables.
        /// </summary>
        public override void Up()
        {
            // Resource rows require Locale and Key, and Key and Value are capped at 4000
            // characters, while FormatString has no maxLength and maps to an unbounded column. Rev
            // is a rowversion that the database changes on every update, and EF uses it as a
            // concurrency token.
            CreateTable(
                "LANBEREX.qdoResource",
                c => new
                    {
                        DbKey = c.Long(nullable: false, identity: true),
                        Locale = c.String(nullable: false, maxLength: 50),
                        Entity = c.String(maxLength: 200),
                        EntityValue = c.String(maxLength: 100),
                        Key = c.String(nullable: false, maxLength: 4000),
                        Value = c.String(maxLength: 4000),
                        ValueType = c.String(maxLength: 50),
                        FormatString = c.String(),
                        CompanyKey = c.Long(nullable: false),
                        DateCreated = c.DateTime(nullable: false),
                        CreatedBy = c.String(maxLength: 50),
                        DateModified = c.DateTime(nullable: false),
                        ModifiedBy = c.String(maxLength: 50),
                        Rev = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        UniqueKey = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.DbKey);
            
            // Option rows carry free-form payloads in Data1 through Data5, each up to 4000
            // characters, with Description as the only required string; Group and SubGroup have no
            // length cap.
            CreateTable(
                "LANBEREX.fwkOption",
                c => new
                    {
                        DbKey = c.Long(nullable: false, identity: true),
                        Group = c.String(),
                        SubGroup = c.String(),
                        Description = c.String(nullable: false, maxLength: 4000),
                        Data1 = c.String(maxLength: 4000),
                        Data2 = c.String(maxLength: 4000),
                        Data3 = c.String(maxLength: 4000),
                        Data4 = c.String(maxLength: 4000),
                        Data5 = c.String(maxLength: 4000),
                        CompanyKey = c.Long(nullable: false),
                        UserKey = c.String(maxLength: 50),
                        DateCreated = c.DateTime(nullable: false),
                        CreateUser = c.String(maxLength: 50),
                        DateModified = c.DateTime(nullable: false),
                        ModifyUser = c.String(maxLength: 50),
                        Rev = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        UniqueKey = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.DbKey);
            
            // A login session row needs SessionKey, SourceUser, both session dates and IsActive,
            // and because SessionEndDate is non-nullable, a session that is still open must store
            // some date there rather than null.
            CreateTable(
                "LANBEREX.userLogInfo",
                c => new
                    {
                        DbKey = c.Long(nullable: false, identity: true),
                        SessionKey = c.Guid(nullable: false),
                        SourceUser = c.String(nullable: false, maxLength: 100),
                        SessionStartDate = c.DateTime(nullable: false),
                        SessionEndDate = c.DateTime(nullable: false),
                        IsActive = c.Boolean(nullable: false),
                        DeactivateReason = c.String(maxLength: 100),
                        LoginResult = c.String(maxLength: 100),
                        LoginType = c.String(maxLength: 20),
                        Platform = c.String(maxLength: 20),
                        Browser = c.String(maxLength: 20),
                        Version = c.String(maxLength: 50),
                        CompanyKey = c.Long(nullable: false),
                        DateCreated = c.DateTime(nullable: false),
                        CreatedBy = c.String(maxLength: 4000),
                        DateModified = c.DateTime(nullable: false),
                        ModifiedBy = c.String(maxLength: 50),
                        Rev = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        UniqueKey = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.DbKey);
            
        }
        
        /// <summary>
        /// Reverts Up by dropping the three tables in the reverse of their creation order.
        /// </summary>
        public override void Down()
        {
            // No foreign keys tie these tables together, so constraints do not force this order,
            // but each drop discards every stored row, so a rollback loses all session, option and
            // resource data.
            DropTable("LANBEREX.userLogInfo");
            DropTable("LANBEREX.fwkOption");
            DropTable("LANBEREX.qdoResource");
        }
    }
}
