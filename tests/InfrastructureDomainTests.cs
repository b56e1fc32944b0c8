using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Data.Entity.Migrations.Model;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Xml;
using System.Xml.Linq;
using LANBEREX.Accounting.Interface.Security;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Security;
using Unity;
using Xunit;

namespace Program.Tests
{
    // 099: the EF6 domain model and its migrations, built without a database (the SQL Server
    // provider is asked for no server version: the manifest token is fixed), and the audit stamping
    // of entities on validation. 073: the accounting permission rules.
    public class InfrastructureDomainTests
    {
        private const string ConnectionString = "Data Source=localhost;Initial Catalog=EvlaLin;Integrated Security=True";

        static InfrastructureDomainTests()
        {
            DbConfiguration.SetConfiguration(new NoServerConfiguration());
            Database.SetInitializer<EvlaLinDataContext>(null);
        }

        [Fact]
        public void TheModelMapsToTheMigrationsTablesWithDecimalsOf29By10AndNoCascadeDelete()
        {
            var edmx = CurrentModel();
            var store = edmx.Descendants().Single(e => e.Name.LocalName == "StorageModels");
            var tables = store.Descendants().Where(e => e.Name.LocalName == "EntitySet")
                .Select(e => "dbo." + ((string)e.Attribute("Table") ?? (string)e.Attribute("Name"))).ToList();
            Assert.Contains("dbo.Account", tables);
            Assert.Empty(tables.Except(MigrationTables()));

            var decimals = store.Descendants().Where(e => e.Name.LocalName == "Property" && (string)e.Attribute("Type") == "decimal").ToList();
            Assert.NotEmpty(decimals);
            Assert.All(decimals, p => Assert.Equal("29,10", (string)p.Attribute("Precision") + "," + (string)p.Attribute("Scale")));
            Assert.DoesNotContain(store.Descendants(), e => e.Name.LocalName == "OnDelete" && (string)e.Attribute("Action") == "Cascade");
        }

        [Fact]
        public void TheLatestMigrationLeavesTheCurrentModel()
        {
            var latest = Migrations().Select(t => (IMigrationMetadata)Activator.CreateInstance(t)).OrderBy(m => m.Id, StringComparer.Ordinal).Last();

            XDocument target;
            using (var gzip = new GZipStream(new MemoryStream(Convert.FromBase64String(latest.Target)), CompressionMode.Decompress))
            {
                target = XDocument.Load(gzip);
            }

            Assert.True(XNode.DeepEquals(CurrentModel().Root, target.Root), "the model differs from the one the latest migration leaves");
        }

        [Fact]
        public void TheMigrationsGiveOneIdEachAndInitialCreateComesFirst()
        {
            // The migrations that EF6 finds in the domain assembly: its DbMigration classes that
            // carry migration metadata, in the order of their ids.
            var migrations = Migrations()
                .Select(t => ((IMigrationMetadata)Activator.CreateInstance(t)).Id)
                .OrderBy(id => id, StringComparer.Ordinal)
                .ToList();

            Assert.Equal(migrations.Count, migrations.Distinct().Count());
            Assert.Equal("201510160500183_InitialCreate", migrations.First());
            Assert.Contains("201605021438468_DecimalPrecision", migrations);
            Assert.Equal("202506091445166_AddEFTPurposeCode", migrations.Last());
        }

        [Fact]
        public void TheAutoTextNameMigrationAddsANameThatTheAutoTextTableDoesNotHaveYet()
        {
            var created = (CreateTableOperation)UpOperations(new LANBEREX.Infrastructure.Domain.Migrations.AutoText()).Single();
            var added = (AddColumnOperation)UpOperations(new LANBEREX.Infrastructure.Domain.Migrations.AutoTextName()).Single();

            Assert.Equal(created.Name, added.Table);
            Assert.DoesNotContain(created.Columns, c => c.Name == added.Column.Name);
        }

        [Fact]
        public void EachAssociationTypeKeyNamesOneType()
        {
            var keys = typeof(LANBEREX.BusinessCore.Interface.Constants.AssociationTypeID).GetFields().Select(f => f.GetRawConstantValue()).ToList();

            Assert.Equal(keys.Count, keys.Distinct().Count());
        }

        [Fact]
        public void ValidationStampsANewEntityAndFiresItsEvent()
        {
            var broker = new RecordingEventBroker();
            Database.SetInitializer<EvlaLinDataContext>(null);
            var container = new UnityContainer();
            container.RegisterInstance<IEventBroker>(broker);
            using (var context = new EvlaLinDataContext(ConnectionString, true) { Container = container })
            {
                var client = new Client();
                context.Clients.Add(client);

                context.GetValidationErrors();

                Assert.NotEqual(Guid.Empty, client.UniqueID);
                Assert.Equal(client.CreatedBy, client.LastUpdatedBy);
                Assert.True(client.CreatedOn > DateTime.Now.AddMinutes(-1));
                var fired = Assert.Single(broker.Fired);
                Assert.Equal("event://LANBEREX.Infrastructure/OnEntityValidated/Client", fired.Key);
                var args = Assert.IsType<ChangedEventArgs<Client>>(fired.Value);
                Assert.Same(client, args.Entity);
                Assert.Equal(ChangedEventType.Created, args.ChangeType);
            }
        }

        [Fact]
        public void AnAccountingPermissionGrantsOnlyTheRightsItHolds()
        {
            var held = new AccountingGeneralPermission { CanViewFinancials = true, CanViewOfficeLedger = true };
            var principal = new BDPrincipal(new BDIdentity(), new BDSecurityToken(Guid.NewGuid()), new Role[0], new List<IPermission> { held });

            Assert.True(new AccountingGeneralPermission { CanViewFinancials = true }.IsGranted(principal));
            Assert.False(new AccountingGeneralPermission { CanViewFinancials = true, CanViewTrustLedger = true }.IsGranted(principal));
        }

        [Fact]
        public void APermissionIsGrantedOnlyThroughTheCheckedPrincipalsOwnRights()
        {
            var permission = new BDPrincipalPermission("P:Reports.View");
            var admin = new BDPrincipal(new BDIdentity(new User { UserName = BDIdentity.DefaultAdminUserName }, null, new LANBEREX.Infrastructure.Interface.PermissionStore()), new BDSecurityToken(Guid.NewGuid()));
            var clerk = new BDPrincipal(new BDIdentity(), new BDSecurityToken(Guid.NewGuid()));
            var saved = System.Threading.Thread.CurrentPrincipal;
            try
            {
                System.Threading.Thread.CurrentPrincipal = admin;
                Assert.True(permission.IsGranted());
                Assert.False(permission.IsGranted(clerk));

                System.Threading.Thread.CurrentPrincipal = clerk;
                permission.PermitOnly();
                Assert.False(permission.IsGranted());
            }
            finally
            {
                System.Threading.Thread.CurrentPrincipal = saved;
            }
        }

        private static XDocument CurrentModel()
        {
            using (var context = new EvlaLinDataContext(ConnectionString, true))
            using (var stream = new MemoryStream())
            {
                using (var writer = XmlWriter.Create(stream))
                {
                    EdmxWriter.WriteEdmx(context, writer);
                }

                stream.Position = 0;
                return XDocument.Load(stream);
            }
        }

        private static IEnumerable<Type> Migrations()
        {
            return typeof(EvlaLinDataContext).Assembly.GetTypes()
                .Where(t => typeof(DbMigration).IsAssignableFrom(t) && typeof(IMigrationMetadata).IsAssignableFrom(t) && !t.IsAbstract);
        }

        private static IEnumerable<MigrationOperation> UpOperations(DbMigration migration)
        {
            migration.Up();
            return (IEnumerable<MigrationOperation>)typeof(DbMigration).GetProperty("Operations", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(migration, null);
        }

        /// <summary>
        /// The tables that the migrations' Up and Down operations name.
        /// </summary>
        private static HashSet<string> MigrationTables()
        {
            var operations = typeof(DbMigration).GetProperty("Operations", BindingFlags.Instance | BindingFlags.NonPublic);
            var tables = new HashSet<string>();
            foreach (var type in Migrations())
            {
                var migration = (DbMigration)Activator.CreateInstance(type);
                migration.Up();
                migration.Down();
                foreach (var operation in (IEnumerable<MigrationOperation>)operations.GetValue(migration, null))
                {
                    foreach (var property in operation.GetType().GetProperties().Where(p => p.PropertyType == typeof(string) && p.Name.EndsWith("Table") || p.Name == "Name"))
                    {
                        var name = property.GetValue(operation, null) as string;
                        if (name != null && name.StartsWith("dbo."))
                        {
                            tables.Add(name);
                        }
                    }
                }
            }

            return tables;
        }

        private sealed class NoServerConfiguration : DbConfiguration
        {
            public NoServerConfiguration()
            {
                SetManifestTokenResolver(new FixedManifestToken());
            }
        }

        private sealed class FixedManifestToken : IManifestTokenResolver
        {
            public string ResolveManifestToken(System.Data.Common.DbConnection connection)
            {
                return "2008";
            }
        }

        private sealed class RecordingEventBroker : IEventBroker
        {
            public readonly List<KeyValuePair<string, EventArgs>> Fired = new List<KeyValuePair<string, EventArgs>>();

            public bool Enabled { get; set; }

            public void Fire(object sender, string topicName, EventArgs args)
            {
                Fired.Add(new KeyValuePair<string, EventArgs>(topicName, args));
            }

            public void Register(object o)
            {
            }
        }
    }
}
