/*
 * These are Entity Framework Code First configurations. Each class, once added to a
 * DbModelBuilder's configurations, overrides the convention for one entity, either naming its key
 * with HasKey or its table with ToTable. The constructors only record settings, which take effect
 * when the model is built. Changing them alters the mapped schema, so the change needs a matching
 * migration.
 */
using System.Data.Entity.ModelConfiguration;

namespace LANBEREX.Infrastructure.Domain.Models.Mapping
{
  // The primary keys of the entities whose key property is not named <Type>ID, so that Entity
  // Framework cannot find it by convention (the row ids the migrations index and refer to), and
  // the two tables the migrations name in the plural (dbo.Addresses, dbo.Costings); every other
  // table is named for its entity type.

  public class AggregateMetricHistoryMap : EntityTypeConfiguration<AggregateMetricHistory>
  {
    public AggregateMetricHistoryMap()
    {
      HasKey(t => t.MetricHistoryID);
    }
  }

  public class ConfigurationSettingMap : EntityTypeConfiguration<ConfigurationSetting>
  {
    public ConfigurationSettingMap()
    {
      HasKey(t => t.ConfigSettingID);
    }
  }

  public class CostCentreMap : EntityTypeConfiguration<CostCentre>
  {
    public CostCentreMap()
    {
      HasKey(t => t.CostCenterID);
    }
  }

  public class DashboardLayoutMap : EntityTypeConfiguration<DashboardLayout>
  {
    public DashboardLayoutMap()
    {
      HasKey(t => t.LayoutID);
    }
  }

  public class DocumentPacketMap : EntityTypeConfiguration<DocumentPacket>
  {
    public DocumentPacketMap()
    {
      HasKey(t => t.PacketID);
    }
  }

  public class EmployeePropertyValueMap : EntityTypeConfiguration<EmployeePropertyValue>
  {
    public EmployeePropertyValueMap()
    {
      HasKey(t => t.EmployeePropertyID);
    }
  }

  public class FactProcessTaskMap : EntityTypeConfiguration<FactProcessTask>
  {
    public FactProcessTaskMap()
    {
      // The key of FactProcessTask is FactProcessQueueID. This name follows neither the entity's
      // type name nor the plain ID convention, so HasKey is the only thing that makes it the key.
      HasKey(t => t.FactProcessQueueID);
    }
  }

  public class InvoiceAllocationMap : EntityTypeConfiguration<InvoiceAllocation>
  {
    public InvoiceAllocationMap()
    {
      HasKey(t => t.AllocationID);
    }
  }

  public class LocalStorageMap : EntityTypeConfiguration<LocalStorage>
  {
    public LocalStorageMap()
    {
      HasKey(t => t.StorageID);
    }
  }

  public class ResourceACLMap : EntityTypeConfiguration<ResourceACL>
  {
    public ResourceACLMap()
    {
      // ResourceACL is keyed by ACLGuid, the same property name SecurityTemplateACLMap uses. The
      // two ACL entry maps likewise share ACLEntryID.
      HasKey(t => t.ACLGuid);
    }
  }

  public class ResourceACLEntryMap : EntityTypeConfiguration<ResourceACLEntry>
  {
    public ResourceACLEntryMap()
    {
      HasKey(t => t.ACLEntryID);
    }
  }

  public class SecurityTemplateACLMap : EntityTypeConfiguration<SecurityTemplateACL>
  {
    public SecurityTemplateACLMap()
    {
      HasKey(t => t.ACLGuid);
    }
  }

  public class SecurityTemplateACLEntryMap : EntityTypeConfiguration<SecurityTemplateACLEntry>
  {
    public SecurityTemplateACLEntryMap()
    {
      HasKey(t => t.ACLEntryID);
    }
  }

  public class WorkItemEntryMap : EntityTypeConfiguration<WorkItemEntry>
  {
    public WorkItemEntryMap()
    {
      HasKey(t => t.EntryID);
    }
  }

  public class AddressMap : EntityTypeConfiguration<Address>
  {
    public AddressMap()
    {
      // ToTable with no schema argument puts the table in the model's default schema. The given
      // name replaces the one Entity Framework would take from the Address type.
      ToTable("Addresses");
    }
  }

  public class CostingMap : EntityTypeConfiguration<Costing>
  {
    public CostingMap()
    {
      // As in AddressMap, only the table name is set here. The key of Costing is still left to
      // Entity Framework's conventions.
      ToTable("Costings");
    }
  }
}
