namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public partial class BD6 : DbMigration
    {
        public override void Up()
        {
            CreateTable(
                "dbo.Comment",
                c => new
                    {
                        CommentID = c.Long(nullable: false, identity: true),
                        Timestamp = c.Binary(nullable: false, fixedLength: true, maxLength: 200, storeType: "rowversion"),
                        TimeCreated = c.DateTime(nullable: false),
                        CreatedBy = c.String(nullable: false, maxLength: 50),
                        TimeLastModified = c.DateTime(nullable: false),
                        LastModifiedBy = c.String(nullable: false, maxLength: 50),
                        Description = c.String(nullable: false, maxLength: 4000),
                        NoteID = c.Long(nullable: false),
                        RowGuid = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.CommentID);
            
            CreateTable(
                "dbo.Note",
                c => new
                    {
                        NoteID = c.Long(nullable: false, identity: true),
                        Title = c.String(nullable: false, maxLength: 200),
                        Timestamp = c.Binary(nullable: false, fixedLength: true, maxLength: 200, storeType: "rowversion"),
                        TimeCreated = c.DateTime(nullable: false),
                        CreatedBy = c.String(nullable: false, maxLength: 50),
                        TimeLastModified = c.DateTime(nullable: false),
                        LastModifiedBy = c.String(nullable: false, maxLength: 50),
                        RowGuid = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.NoteID);
            
        }
        
        public override void Down()
        {
            DropTable("dbo.Note");
            DropTable("dbo.Comment");
        }
    }
}
