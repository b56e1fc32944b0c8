namespace LANBEREX.Infrastructure.Domain.Migrations {
    using System;

    using System.CodeDom.Compiler;


    using System.Data.Entity.Migrations;

    using System.Data.Entity.Migrations.Infrastructure;

    using System.Resources;



    public sealed partial class InitialCreate : DbMigration, IMigrationMetadata {

        

        private sealed partial class ColumnDefinitions {

            internal (global::System.Data.Entity.Migrations.Model.ColumnModel, global::System.Data.Entity.Migrations.Model.ColumnModel, global::System.Data.Entity.Migrations.Model.ColumnModel, global::System.Data.Entity.Migrations.Model.ColumnModel, global::System.Data.Entity.Migrations.Model.ColumnModel, global::System.Data.Entity.Migrations.Model.ColumnModel, global::System.Data.Entity.Migrations.Model.ColumnModel, global::System.Data.Entity.Migrations.Model.ColumnModel, global::System.Data.Entity.Migrations.Model.ColumnModel, global::System.Data.Entity.Migrations.Model.ColumnModel, global::System.Data.Entity.Migrations.Model.ColumnModel, global::System.Data.Entity.Migrations.Model.ColumnModel, global::System.Data.Entity.Migrations.Model.ColumnModel, global::System.Data.Entity.Migrations.Model.ColumnModel, global::System.Data.Entity.Migrations.Model.ColumnModel, global::System.Data.Entity.Migrations.Model.ColumnModel, global::System.Data.Entity.Migrations.Model.ColumnModel) CreateColumns26A(global::System.Data.Entity.Migrations.Builders.ColumnBuilder c) => (c.Long(nullable: false, identity: true), c.Guid(nullable: false), c.String(nullable: false, maxLength: 250), c.String(maxLength: 1000), c.Long(nullable: false), c.DateTime(nullable: false), c.String(nullable: false, maxLength: 4000), c.String(), c.String(), c.String(nullable: false, maxLength: 4000), c.String(nullable: false, maxLength: 4000), c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"), c.DateTime(nullable: false), c.String(maxLength: 50), c.DateTime(nullable: false), c.String(maxLength: 50), c.Guid(nullable: false));

            internal (global::System.Data.Entity.Migrations.Model.ColumnModel, global::System.Data.Entity.Migrations.Model.ColumnModel, global::System.Data.Entity.Migrations.Model.ColumnModel, global::System.Data.Entity.Migrations.Model.ColumnModel, global::System.Data.Entity.Migrations.Model.ColumnModel, global::System.Data.Entity.Migrations.Model.ColumnModel, global::System.Data.Entity.Migrations.Model.ColumnModel, global::System.Data.Entity.Migrations.Model.ColumnModel, global::System.Data.Entity.Migrations.Model.ColumnModel, global::System.Data.Entity.Migrations.Model.ColumnModel, global::System.Data.Entity.Migrations.Model.ColumnModel, global::System.Data.Entity.Migrations.Model.ColumnModel, global::System.Data.Entity.Migrations.Model.ColumnModel) CreateColumns26B(global::System.Data.Entity.Migrations.Builders.ColumnBuilder c) => (c.Long(nullable: false, identity: true), c.Long(), c.String(maxLength: 100), c.String(maxLength: 2000), c.Short(nullable: false), c.String(), c.String(), c.DateTime(nullable: false), c.String(maxLength: 50), c.DateTime(nullable: false), c.String(maxLength: 50), c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"), c.Guid(nullable: false));

            internal (global::System.Data.Entity.Migrations.Model.ColumnModel, global::System.Data.Entity.Migrations.Model.ColumnModel, global::System.Data.Entity.Migrations.Model.ColumnModel, global::System.Data.Entity.Migrations.Model.ColumnModel, global::System.Data.Entity.Migrations.Model.ColumnModel, global::System.Data.Entity.Migrations.Model.ColumnModel, global::System.Data.Entity.Migrations.Model.ColumnModel, global::System.Data.Entity.Migrations.Model.ColumnModel, global::System.Data.Entity.Migrations.Model.ColumnModel, global::System.Data.Entity.Migrations.Model.ColumnModel) CreateColumns26C(global::System.Data.Entity.Migrations.Builders.ColumnBuilder c) => (c.Long(nullable: false, identity: true), c.Long(), c.Long(nullable: false), c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"), c.DateTime(nullable: false), c.String(maxLength: 50), c.DateTime(nullable: false), c.String(maxLength: 50), c.Long(), c.Guid(nullable: false));

            internal (global::System.Data.Entity.Migrations.Model.ColumnModel, global::System.Data.Entity.Migrations.Model.ColumnModel, global::System.Data.Entity.Migrations.Model.ColumnModel, global::System.Data.Entity.Migrations.Model.ColumnModel, global::System.Data.Entity.Migrations.Model.ColumnModel, global::System.Data.Entity.Migrations.Model.ColumnModel, global::System.Data.Entity.Migrations.Model.ColumnModel, global::System.Data.Entity.Migrations.Model.ColumnModel, global::System.Data.Entity.Migrations.Model.ColumnModel, global::System.Data.Entity.Migrations.Model.ColumnModel) CreateColumns26D(global::System.Data.Entity.Migrations.Builders.ColumnBuilder c) => (c.Long(nullable: false, identity: true), c.String(nullable: false, maxLength: 4000), c.Guid(nullable: false), c.Boolean(nullable: false), c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"), c.DateTime(nullable: false), c.String(maxLength: 50), c.DateTime(nullable: false), c.String(maxLength: 50), c.Guid(nullable: false));

        }

    }

}
