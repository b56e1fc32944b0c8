namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Builders;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Data.Entity.Migrations.Model;
    
    public sealed partial class InitialCreate : DbMigration, IMigrationMetadata
    {
        private sealed class TextEntryColumns
        {
            public ColumnModel Id { get; set; }
            public ColumnModel Text { get; set; }
            public ColumnModel RowVersion { get; set; }
            public ColumnModel CreatedOn { get; set; }
            public ColumnModel CreatedBy { get; set; }
            public ColumnModel ModifiedOn { get; set; }
            public ColumnModel ModifiedBy { get; set; }
            public ColumnModel OwnerId { get; set; }
        }

        private sealed class NamedItemColumns
        {
            public ColumnModel Id { get; set; }
            public ColumnModel Name { get; set; }
            public ColumnModel Title { get; set; }
            public ColumnModel Description { get; set; }
            public ColumnModel CreatedOn { get; set; }
            public ColumnModel CreatedBy { get; set; }
            public ColumnModel ModifiedOn { get; set; }
            public ColumnModel ModifiedBy { get; set; }
            public ColumnModel RowVersion { get; set; }
            public ColumnModel ReferenceId { get; set; }
            public ColumnModel IsActive { get; set; }
            public ColumnModel OwnerId { get; set; }
            public ColumnModel Content { get; set; }
        }

        private sealed class NoteColumns
        {
            public ColumnModel Id { get; set; }
            public ColumnModel RowVersion { get; set; }
            public ColumnModel CreatedOn { get; set; }
            public ColumnModel CreatedBy { get; set; }
            public ColumnModel ModifiedOn { get; set; }
            public ColumnModel ModifiedBy { get; set; }
            public ColumnModel Text { get; set; }
            public ColumnModel ParentId { get; set; }
            public ColumnModel ReferenceId { get; set; }
            public ColumnModel OwnerId { get; set; }
        }

        private sealed class LinkColumns
        {
            public ColumnModel Id { get; set; }
            public ColumnModel SourceId { get; set; }
            public ColumnModel TargetId { get; set; }
            public ColumnModel TypeId { get; set; }
            public ColumnModel Value { get; set; }
            public ColumnModel CreatedOn { get; set; }
            public ColumnModel CreatedBy { get; set; }
            public ColumnModel ModifiedOn { get; set; }
            public ColumnModel ModifiedBy { get; set; }
            public ColumnModel RowVersion { get; set; }
            public ColumnModel ParentId { get; set; }
            public ColumnModel OwnerId { get; set; }
            public ColumnModel ExpiresOn { get; set; }
        }

        private static TextEntryColumns TextEntryTable(ColumnBuilder c)
        {
            return new TextEntryColumns
            {
                Id = c.Guid(nullable: false),
                Text = c.String(nullable: false, maxLength: 4000),
                RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                CreatedOn = c.DateTime(nullable: false),
                CreatedBy = c.String(maxLength: 50),
                ModifiedOn = c.DateTime(nullable: false),
                ModifiedBy = c.String(maxLength: 50),
                OwnerId = c.Guid(nullable: false),
            };
        }

        private static NamedItemColumns NamedItemTable(ColumnBuilder c)
        {
            return new NamedItemColumns
            {
                Id = c.Long(nullable: false, identity: true),
                Name = c.String(nullable: false, maxLength: 150),
                Title = c.String(nullable: false, maxLength: 150),
                Description = c.String(),
                CreatedOn = c.DateTime(nullable: false),
                CreatedBy = c.String(maxLength: 50),
                ModifiedOn = c.DateTime(nullable: false),
                ModifiedBy = c.String(maxLength: 50),
                RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                ReferenceId = c.Guid(),
                IsActive = c.Boolean(nullable: false),
                OwnerId = c.Guid(nullable: false),
                Content = c.Binary(),
            };
        }

        private static NoteColumns NoteTable(ColumnBuilder c)
        {
            return new NoteColumns
            {
                Id = c.Long(nullable: false, identity: true),
                RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                CreatedOn = c.DateTime(nullable: false),
                CreatedBy = c.String(maxLength: 50),
                ModifiedOn = c.DateTime(nullable: false),
                ModifiedBy = c.String(maxLength: 50),
                Text = c.String(nullable: false, maxLength: 4000),
                ParentId = c.Long(),
                ReferenceId = c.Guid(),
                OwnerId = c.Guid(nullable: false),
            };
        }

        private static LinkColumns LinkTable(ColumnBuilder c)
        {
            return new LinkColumns
            {
                Id = c.Long(nullable: false, identity: true),
                SourceId = c.Long(nullable: false),
                TargetId = c.Long(nullable: false),
                TypeId = c.Long(nullable: false),
                Value = c.String(maxLength: 4000),
                CreatedOn = c.DateTime(nullable: false),
                CreatedBy = c.String(maxLength: 50),
                ModifiedOn = c.DateTime(nullable: false),
                ModifiedBy = c.String(maxLength: 50),
                RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                ParentId = c.Long(),
                OwnerId = c.Guid(nullable: false),
                ExpiresOn = c.DateTime(),
            };
        }
    }
}
