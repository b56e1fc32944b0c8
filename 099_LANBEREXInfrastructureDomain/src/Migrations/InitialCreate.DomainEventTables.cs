/*
 * Defines the starting database schema as an Entity Framework 6 code-first migration. Up creates
 * nine tables: five for domain event storage and processing, plus an entity change log, an offline
 * sequence, tasks and configuration. Down removes them again: first the two foreign keys, then the
 * indexes, then the tables. The only cross-table links are the two foreign keys from
 * DomainEventEntity to the published-log and handled-log tables; every other table stands alone.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class InitialCreate : DbMigration
    {
        /// <summary>
        /// Each CreateTable also declares that table's primary key, foreign keys and indexes.
        /// Columns without nullable: false are created as NULL, and strings without maxLength have
        /// no length limit.
        /// </summary>
        public override void Up()
        {
            // Holds one row per event per subscription class, with its handling status, timing and
            // retry data. Index_UniqueSource is unique across SourceId, SourceCode,
            // SourceTenantCode, AssemblyName and SubscriptionClassName. Inserting a second row for
            // the same source and subscription class therefore fails with a key violation instead
            // of adding a duplicate. The table has both PublishedLogId/HandledLogId and
            // PublishedLog_Id/HandledLog_Id columns. Only the underscore pair carries the foreign
            // keys and the plain indexes; the other pair has no constraint.
            CreateTable(
                "dbo.DomainEventEntity",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        AssemblyName = c.String(nullable: false, maxLength: 4000),
                        SubscriptionClassName = c.String(nullable: false, maxLength: 4000),
                        PublishedLogId = c.Long(),
                        HandledLogId = c.Long(),
                        HandleStatus = c.Short(nullable: false),
                        HandleMessage = c.String(maxLength: 4000),
                        EventData = c.String(maxLength: 4000),
                        SourceId = c.Long(nullable: false),
                        SourceCode = c.String(nullable: false, maxLength: 50),
                        SourceTenantCode = c.String(nullable: false, maxLength: 50),
                        HandleThread = c.String(maxLength: 50),
                        ProcessStartTime = c.DateTime(),
                        ProcessEndTime = c.DateTime(),
                        IsProcessed = c.Boolean(nullable: false),
                        CategoryCode = c.Int(nullable: false),
                        Priority = c.Decimal(nullable: false, precision: 18, scale: 2),
                        ProcessTimes = c.Decimal(nullable: false, precision: 18, scale: 2),
                        PublishedLog_Id = c.Long(),
                        HandledLog_Id = c.Long(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.DomainEventHandledLogEntity", t => t.HandledLog_Id)
                .ForeignKey("dbo.DomainEventPublishedLogEntity", t => t.PublishedLog_Id)
                .Index(t => new { t.SourceId, t.SourceCode, t.SourceTenantCode, t.AssemblyName, t.SubscriptionClassName }, unique: true, name: "Index_UniqueSource")
                .Index(t => t.PublishedLog_Id)
                .Index(t => t.HandledLog_Id);
            
            // Target of the HandledLog_Id foreign key. Unlike the event table, ProcessStartTime is
            // required here, so a row can only be inserted with a start time. ProcessEndTime may
            // stay null.
            CreateTable(
                "dbo.DomainEventHandledLogEntity",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        HandleMessageCount = c.Long(nullable: false),
                        Status = c.Short(nullable: false),
                        StatusMessage = c.String(maxLength: 4000),
                        HandledThread = c.String(maxLength: 50),
                        ProcessStartTime = c.DateTime(nullable: false),
                        ProcessEndTime = c.DateTime(),
                        AssemblyName = c.String(nullable: false, maxLength: 4000),
                        SubscriptionClassName = c.String(nullable: false, maxLength: 4000),
                    })
                .PrimaryKey(t => t.Id);
            
            // Target of the PublishedLog_Id foreign key. Its Priority column uses the same
            // decimal(18,2) type as in DomainEventEntity, so values copied between the two keep
            // two decimal places.
            CreateTable(
                "dbo.DomainEventPublishedLogEntity",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        IsPublished = c.Boolean(nullable: false),
                        PublishedMessage = c.String(maxLength: 4000),
                        PublishedThread = c.String(maxLength: 50),
                        ProcessStartTime = c.DateTime(),
                        ProcessEndTime = c.DateTime(),
                        AssemblyName = c.String(nullable: false, maxLength: 4000),
                        CategoryCode = c.Int(nullable: false),
                        EventData = c.String(maxLength: 4000),
                        Priority = c.Decimal(nullable: false, precision: 18, scale: 2),
                    })
                .PrimaryKey(t => t.Id);
            
            // One row per processing node. Index_UniqueNodeCode is created without unique: true,
            // so it is an ordinary lookup index. Two rows with the same NodeCode can therefore
            // both be stored.
            CreateTable(
                "dbo.DomainEventProcessNodeEntity",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        HostName = c.String(maxLength: 50),
                        HostIP = c.String(maxLength: 50),
                        NodeCode = c.String(nullable: false, maxLength: 50),
                        ProcessThreads = c.String(maxLength: 4000),
                        ThreadCount = c.Long(nullable: false),
                        IsProcessing = c.Boolean(nullable: false),
                        IsValid = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .Index(t => t.NodeCode, name: "Index_UniqueNodeCode");
            
            // Registers subscription classes. Its unique index on AssemblyName plus
            // SubscriptionClassName allows each class at most one row. Here both columns are
            // capped at 50 characters, against 4000 in the event tables, so a longer name fits
            // those tables but not this one.
            CreateTable(
                "dbo.DomainEventSubscriptionLogEntity",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        AssemblyName = c.String(nullable: false, maxLength: 50),
                        SubscriptionClassName = c.String(nullable: false, maxLength: 50),
                        Description = c.String(maxLength: 4000),
                        Version = c.Int(nullable: false),
                        HandleMethodName = c.String(nullable: false, maxLength: 50),
                        CategoryCodeListString = c.String(maxLength: 4000),
                        CreatedDate = c.DateTime(nullable: false),
                        DisableDate = c.DateTime(nullable: false),
                        IsEnabled = c.Boolean(nullable: false),
                        ParentClassName = c.String(maxLength: 50),
                    })
                .PrimaryKey(t => t.Id)
                .Index(t => new { t.AssemblyName, t.SubscriptionClassName }, unique: true, name: "Index_UniqueClass");
            
            // Change log for entities. LogContents has no maxLength and so holds text of any
            // length. RowVersion is a database-generated rowversion marked as a timestamp, which
            // EF uses as an optimistic concurrency token.
            CreateTable(
                "dbo.EntityLog",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        ProviderName = c.String(nullable: false, maxLength: 50),
                        EntityId = c.Long(nullable: false),
                        EntityName = c.String(nullable: false, maxLength: 50),
                        DisplayName = c.String(nullable: false, maxLength: 1000),
                        TenantId = c.Int(nullable: false),
                        TenantCode = c.String(nullable: false, maxLength: 50),
                        TenantName = c.String(nullable: false, maxLength: 50),
                        LogType = c.Int(nullable: false),
                        LogContents = c.String(nullable: false),
                        Operator = c.String(nullable: false, maxLength: 50),
                        OperatorId = c.Long(nullable: false),
                        OperateTime = c.DateTime(nullable: false),
                        State = c.Short(nullable: false),
                        IsValid = c.Boolean(nullable: false),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedDate = c.DateTime(nullable: false),
                        CreatedBy = c.String(nullable: false, maxLength: 50),
                        UpdatedDate = c.DateTime(nullable: false),
                        UpdatedBy = c.String(nullable: false, maxLength: 50),
                    })
                .PrimaryKey(t => t.Id);
            
            // Id is not an identity column, so every insert must supply its own key. The table
            // stores current and limit values plus an AllocationNumber as plain bigints. Nothing
            // in the schema ties these columns to one another.
            CreateTable(
                "dbo.OfflineSequence",
                c => new
                    {
                        Id = c.Int(nullable: false),
                        SequenceType = c.String(nullable: false, maxLength: 50),
                        MincurValue = c.Long(nullable: false),
                        MaxcurValue = c.Long(nullable: false),
                        MinValue = c.Long(nullable: false),
                        MaxValue = c.Long(nullable: false),
                        AllocationNumber = c.Long(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            // Task records that carry approval fields and a required BatchId GUID. ParentId is a
            // plain nullable bigint with no foreign key, so the schema does not check parent rows.
            // Content is an unbounded string.
            CreateTable(
                "dbo.TaskEntity",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        ParentId = c.Long(),
                        TaskType = c.Short(nullable: false),
                        Name = c.String(nullable: false, maxLength: 4000),
                        Content = c.String(),
                        StartDate = c.DateTime(nullable: false),
                        Sort = c.Int(),
                        EstimatedHours = c.Decimal(precision: 18, scale: 2),
                        ActualHours = c.Decimal(precision: 18, scale: 2),
                        OwnerId = c.Long(),
                        Status = c.Short(nullable: false),
                        PlannedCost = c.Decimal(precision: 18, scale: 2),
                        ActualCost = c.Decimal(precision: 18, scale: 2),
                        TenantId = c.Long(nullable: false),
                        CreatorId = c.Long(),
                        ModifierId = c.Long(),
                        State = c.Short(nullable: false),
                        IsValid = c.Boolean(nullable: false),
                        UniqueId = c.Guid(nullable: false),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedDate = c.DateTime(nullable: false),
                        CreatedBy = c.String(maxLength: 50),
                        UpdatedDate = c.DateTime(nullable: false),
                        UpdatedBy = c.String(maxLength: 50),
                        ApproverId = c.Long(),
                        ApprovedDate = c.DateTime(),
                        ApprovedRemark = c.String(maxLength: 4000),
                        ApproveStatus = c.Int(),
                        IsApproved = c.Boolean(nullable: false),
                        BatchId = c.Guid(nullable: false),
                        Progress = c.Decimal(precision: 18, scale: 2),
                    })
                .PrimaryKey(t => t.Id);
            
            // Holds name/value settings in a tree, using ParentId, Level and TreeCode. Name has no
            // unique index, so the schema does not stop two rows with the same name.
            CreateTable(
                "dbo.ConfigEntity",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        Name = c.String(nullable: false, maxLength: 4000),
                        Value = c.String(maxLength: 4000),
                        IsSystem = c.Boolean(nullable: false),
                        Description = c.String(maxLength: 1000),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedDate = c.DateTime(nullable: false),
                        CreatedBy = c.String(maxLength: 50),
                        UpdatedDate = c.DateTime(nullable: false),
                        UpdatedBy = c.String(maxLength: 50),
                        ConfigType = c.Short(),
                        IsEnabled = c.Boolean(nullable: false),
                        DefaultValue = c.String(maxLength: 4000),
                        ParentId = c.Long(),
                        Level = c.Short(),
                        TreeCode = c.String(maxLength: 4000),
                        UniqueId = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
        }
        
        /// <summary>
        /// Reverses Up. The order matters: SQL Server will not drop a table that a foreign key
        /// still references.
        /// </summary>
        public override void Down()
        {
            // Removes both foreign keys first. After that, DomainEventEntity no longer depends on
            // the log tables, and any later drop order works.
            DropForeignKey("dbo.DomainEventEntity", "PublishedLog_Id", "dbo.DomainEventPublishedLogEntity");
            DropForeignKey("dbo.DomainEventEntity", "HandledLog_Id", "dbo.DomainEventHandledLogEntity");
            // Named indexes are dropped by name. The two column indexes in the next lines are
            // found from their column lists through EF's default index naming.
            DropIndex("dbo.DomainEventSubscriptionLogEntity", "Index_UniqueClass");
            DropIndex("dbo.DomainEventProcessNodeEntity", "Index_UniqueNodeCode");
            DropIndex("dbo.DomainEventEntity", new[] { "HandledLog_Id" });
            DropIndex("dbo.DomainEventEntity", new[] { "PublishedLog_Id" });
            DropIndex("dbo.DomainEventEntity", "Index_UniqueSource");
            // DomainEventEntity is dropped last here. It has no inbound references, and its
            // outbound keys are already gone, so the drop succeeds.
            DropTable("dbo.ConfigEntity");
            DropTable("dbo.TaskEntity");
            DropTable("dbo.OfflineSequence");
            DropTable("dbo.EntityLog");
            DropTable("dbo.DomainEventSubscriptionLogEntity");
            DropTable("dbo.DomainEventProcessNodeEntity");
            DropTable("dbo.DomainEventPublishedLogEntity");
            DropTable("dbo.DomainEventHandledLogEntity");
            DropTable("dbo.DomainEventEntity");
        }
    }
}
