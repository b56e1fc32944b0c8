/*
 * Maps data-driven attribute types to SQL Server columns. Each class derives from
 * ASqlTypeFactoryEx and provides four things: a column fragment for create table, an alter table
 * add statement for an existing table, a SqlParameter built from an attribute's value for writes,
 * and the object rebuilt from a column value on reads. The contact, case and user factories store
 * an int id, and -1 is their column default. On read they resolve that id through persistence or
 * session singletons, and the contact lookups share the caller's existing map. The contact-entity
 * factory stores "contactId:otherId" text. On read it rebuilds a contact linked to at most one
 * entity and one party, using direct SQL over dd_manytomany. The varbinary factory stores a
 * BinaryFormatter-serialized object.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.Serialization.Formatters.Binary;
using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Business.Security.Shared;
using CMS.Business.Util;
using CMS.Business.User;
using CMS.Data.User;

namespace CMS.Business.DataDriven.Persistence
{
  /// <summary>
  /// encapsulates a decimal that monitors a monetary amount
  /// </summary>
  public class DecimalMoneySqlTypeFactory : ASqlTypeFactoryEx
  {
    public DecimalMoneySqlTypeFactory() {}
    
    /// <summary>
    /// The model's SqlSize becomes the decimal precision, and the scale is fixed at 2. For example,
    /// SqlSize 18 and SqlName Amount give " [Amount] decimal (18, 2) not null default(0)".
    /// </summary>
    public override string ToCreateString(IDataDrivenAttributeModel attributeModel) {
      StringBuilder sb = new StringBuilder();
      sb.Append(" [");
      sb.Append(attributeModel.SqlName);
      sb.Append("] decimal (");
      sb.Append(attributeModel.SqlSize);
      sb.Append(", 2) not null default(0)");
      return sb.ToString();
    }

    /// <summary>
    /// Repeats the create-time column definition inside an alter table add, so that added columns
    /// match created ones.
    /// </summary>
    public override string ToUpdateString(IDataDrivenModel schemaInfo, IDataDrivenAttributeModel attributeModel) {
      StringBuilder sb = new StringBuilder();
      sb.Append("alter table [");
      sb.Append(schemaInfo.SqlName);
      sb.Append("] add [");
      sb.Append(attributeModel.SqlName);
      sb.Append("] decimal (");
      sb.Append(attributeModel.SqlSize);
      sb.Append(", 2) not null default(0)");
      return sb.ToString();
    }

    /// <summary>
    /// Precision is converted from SqlSize with Convert.ToByte, so a size above 255 throws
    /// OverflowException. Precision and scale match the column DDL. A null value is written as 0
    /// because the column is not null.
    /// </summary>
    public override SqlParameter ToSqlParameter(IDataDrivenAttribute attribute) {
      SqlParameter sp = new SqlParameter("@" + attribute.Model.SqlName, SqlDbType.Decimal);
      sp.Precision = Convert.ToByte(attribute.Model.SqlSize);
      sp.Scale = 2;
      if (attribute.Value == null) {
        sp.Value = 0;
      } else {
        sp.Value = attribute.Value;
      }
      return sp;
    }

    /// <summary>
    /// The type check only logs. A non-decimal value, such as DBNull, still reaches the cast and
    /// throws InvalidCastException.
    /// </summary>
    public override object FromSqlObject(object sqlObject, ConcurrentDictionary<int, IInfo> existing)
    {
      if (!(sqlObject is decimal))
        CMSLogger.Logger.ErrorFormat("{0} is not a decimal", sqlObject);

      return (decimal)sqlObject;
    }

    /// <summary>
    /// A null or unparseable default gives 0. For example, "12.50" gives 12.50m and "abc" gives 0.
    /// </summary>
    public override object ToDefaultValue(string defaultValue)
    {
      decimal d = default(decimal);
      return Decimal.TryParse(defaultValue, out d) ? d : Decimal.Zero;
    }
  }

  /// <summary>
  /// Stores a reference to a contact as its int id, with -1 meaning no contact.
  /// </summary>
  public class ContactSqlTypeFactory : ASqlTypeFactoryEx
  {
    public ContactSqlTypeFactory() {}

    public override string ToCreateString(IDataDrivenAttributeModel attributeModel) {
      StringBuilder sb = new StringBuilder();
      sb.Append(" [");
      sb.Append(attributeModel.SqlName);
      sb.Append("]");
      sb.Append(" int not null default(-1)");
      return sb.ToString();
    }

    public override string ToUpdateString(IDataDrivenModel schemaInfo, IDataDrivenAttributeModel attribute) {
      StringBuilder sb = new StringBuilder();
      sb.Append("alter table [");
      sb.Append(schemaInfo.SqlName);
      sb.Append("] add [");
      sb.Append(attribute.SqlName);
      sb.Append("] int not null default(-1)");
      return sb.ToString();
    }

    /// <summary>
    /// Accepts a raw int id, an IDataDrivenInfo or a descriptor, and writes that ID. Null and any
    /// other type end up as -1.
    /// </summary>
    public override SqlParameter ToSqlParameter(IDataDrivenAttribute attribute) {
      SqlParameter sp = new SqlParameter("@" + attribute.Model.SqlName, SqlDbType.Int);
      sp.Value = -1;
      if (attribute.Value is int) {
        sp.Value = attribute.Value;
      } else if (attribute.Value is IDataDrivenInfo) {
        sp.Value = (attribute.Value as IDataDrivenInfo).ID;
      } else if (attribute.Value is IDataDrivenEntityInfoDescriptor) {
        sp.Value = (attribute.Value as IDataDrivenEntityInfoDescriptor).ID;
      } else {
        sp.Value = -1;
      }
      return sp;
    }
    
    /// <summary>
    /// A non-int value is only logged and then fails at the cast. A value of -1 returns null
    /// without a query. Any other id loads the contact model by ID through the shared existing map.
    /// The result counts only when exactly one row comes back, so zero or several matches give
    /// null.
    /// </summary>
    public override object FromSqlObject(object sqlObject, ConcurrentDictionary<int, IInfo> existing) {
      if (!(sqlObject is int)) {
        CMSLogger.Logger.ErrorFormat("{0} is not an Int", sqlObject);
      }

      if (-1 == (int)sqlObject)
        return null;

      List<IDataDrivenInfo> contacts = DataDrivenEntityPersistence.Instance.FindAll(
        DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.CONTACT),
        new List<DDQueryParameter> { new DDQueryParameter(EntityAttributeRoles.ID, ((int)sqlObject), " AND ", " = ") },
        existing);
      return (contacts == null || contacts.Count != 1) ? null : contacts[0];
    }
  }

  /// <summary>
  /// Stores a contact plus one related entity id as text in an nvarchar(50) column. For example,
  /// "42:7" is contact 42 with entity 7, and "42:-1" is contact 42 with no single entity found.
  /// </summary>
  public class ContactEntitySqlTypeFactory : ASqlTypeFactoryEx
  {
    /// <summary>
    /// Used by both the column DDL and the parameter size, so the stored text and the column width
    /// agree.
    /// </summary>
    private static readonly int FIELD_SIZE = 50;
    /// <summary>
    /// Written between the two ids in ToSqlParameter and split on in FromSqlObject.
    /// </summary>
    public static readonly char SEPARATOR = ':';

    public ContactEntitySqlTypeFactory() { }

    public override string ToCreateString(IDataDrivenAttributeModel attributeModel)
    {
      return String.Format(" [{0}] [NVarChar] ({1}) not null default('')", attributeModel.SqlName, FIELD_SIZE);
    }

    public override string ToUpdateString(IDataDrivenModel schemaInfo, IDataDrivenAttributeModel attributeModel)
    {
      return String.Format("alter table [{0}] add [{1}] [NVarChar] ({2}) not null default('')",
        schemaInfo.SqlName, attributeModel.SqlName, FIELD_SIZE);
    }

    /// <summary>
    /// Walks from the contact's Entities collection, through its only item's Parties collection, to
    /// that only party's Entity reference. otherID is set only when both collections hold exactly
    /// one item and the reference is an IDataDrivenInfo; otherwise it stays -1. A value that is not
    /// an IDataDrivenInfo, null included, is stored as the empty string, which FromSqlObject reads
    /// back as null. Any exception is logged with the attribute name and rethrown.
    /// </summary>
    public override SqlParameter ToSqlParameter(IDataDrivenAttribute attribute)
    {
      try
      {
        IDataDrivenInfo v = attribute.Value as IDataDrivenInfo;
        string value = string.Empty;
        if (v != null)
        {
          int id = v.ID;
          int otherID = -1;

          IDataDrivenAttribute a = EntityUtil.GetAttribute(KnownEntityAttributeRoles.ENTITIES, v);
          if (a != null && a.Value is OneToManyCollection &&
            1 == (a.Value as OneToManyCollection).Count)
          {
            a = EntityUtil.GetAttribute(KnownEntityAttributeRoles.PARTIES, (a.Value as OneToManyCollection)[0]);
            if (a != null && a.Value is OneToManyCollection &&
              1 == (a.Value as OneToManyCollection).Count)
            {
              IDataDrivenInfo party = (a.Value as OneToManyCollection)[0];
              a = EntityUtil.GetAttribute(KnownContactAttributeRoles.ENTITY, party);
              if (a != null && a.Value is IDataDrivenInfo)
              {
                otherID = (a.Value as IDataDrivenInfo).ID;
              }
            }
          }
          value = string.Format("{0}{1}{2}", id, SEPARATOR, otherID);
        }

        SqlParameter sp = new SqlParameter(String.Format("@{0}", attribute.Model.SqlName), SqlDbType.NVarChar, FIELD_SIZE);
        sp.Value = value;
        return sp;
      }
      catch (Exception e)
      {
        CMSLogger.Logger.ErrorFormat("Problem creating string sqlparameter for {0}:{1}", attribute.Model.Name, e.Message);
        throw;
      }
    }

    /// <summary>
    /// Returns null for empty text, text without exactly two parts, contact id -1, a contact lookup
    /// that does not give exactly one row, or any exception, including non-numeric parts failing
    /// Convert.ToInt32. Once the contact is loaded, each later step that finds nothing returns the
    /// contact as enriched so far.
    /// </summary>
    public override object FromSqlObject(object sqlObject, ConcurrentDictionary<int, IInfo> existing)
    {
      try
      {
        // excludes is filled for the entity model and list for the contact model. Each then goes
        // to the matching FindAll call below.
        List<string> excludes = new List<string>();
        List<string> list = new List<string>();

        string s = sqlObject as string;
        if (String.IsNullOrEmpty(s))
          return null;

        string[] ids = s.Split(SEPARATOR);
        if (2 != ids.Length)
          return null;
            
        int contactid = Convert.ToInt32(ids[0]);
        if (-1 == contactid)
          return null;

        // fetch the contact
        IDataDrivenModel contactModel = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.CONTACT);
        IDataDrivenModel entityModel = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.ENTITY);

        // Puts into list every contact attribute that neither is CONTACT_NAME nor reaches it
        // through unstripable sub-attributes. The next line does the same for entity attributes
        // against PARTIES, filling excludes.
        ExcludeAttributes(contactModel, new List<string>() { KnownContactAttributeRoles.CONTACT_NAME }, ref list);
        ExcludeAttributes(entityModel, new List<string>() { KnownEntityAttributeRoles.PARTIES }, ref excludes);
        List<DDQueryParameter> pl = new List<DDQueryParameter>() { new DDQueryParameter(EntityAttributeRoles.ID, contactid, " AND ", " = ") };
        // Loads the contact by id with the list built above. Exactly one row is required.
        List<IDataDrivenInfo> contacts = DataDrivenEntityPersistence.Instance.FindAll<IDataDrivenInfo>(contactModel, pl, null, list, existing, false, true, false);
        IDataDrivenInfo containingContact = (contacts == null || contacts.Count != 1) ? null : contacts[0];
        if (containingContact == null)
          return null;

        // need to make a copy because if we re-register it on the same thread, only the first one going out of scope gets disposed
        containingContact = EntityUtil.DeepCopy<IDataDrivenInfo>(containingContact);
        containingContact.RegisterForChanges();

        // fetch the entity
        IDataDrivenAttribute containerAttribute = EntityUtil.GetAttribute("Contact Name", containingContact);
        IDataDrivenInfo entity = null;
        OneToManyCollection otmc = null;
        int entityassocid = -1;

        using (SqlConnection oConn = ConnectionManager.NewConnection)
        using (SqlCommand oComm = new SqlCommand(string.Empty, oConn))
        {
          IDataDrivenAttributeModel partyListModel = EntityUtil.GetAttribute(KnownEntityAttributeRoles.PARTIES, entityModel, false);
          // Joins the contact table to the entity table through dd_manytomany, matching the
          // contact's container column to fkid and the entity id to pkid. It returns the link
          // fkid, the entity id and the entity's parties column. The values are formatted straight
          // into the SQL text, and the contact id is an int.
          oComm.CommandText = string.Format(
            "select [{0}].[{4}] as fkparties, dd_manytomany.fkid as fkid, [{0}].id as entityid from [{1}] " +
            "inner join dd_manytomany on [{1}].[{2}] = dd_manytomany.fkid " +
            "inner join [{0}] on [{0}].id = dd_manytomany.pkid " +
            "where [{1}].id = {3}",
            entityModel.SqlName, contactModel.SqlName, containerAttribute.Model.SqlName, containingContact.ID, partyListModel.SqlName);

          oComm.Connection.Open();
          SqlDataReader oReader = oComm.ExecuteReader();

          int fkid = -1;
          int entityid = -1;

          // Only the first row is read. With no row, entityid stays -1 and the contact is returned
          // with its container attribute as loaded.
          if (oReader.Read())
          {
            fkid = (int)oReader["fkid"];
            entityid = (int)oReader["entityid"];
            entityassocid = (int)oReader["fkparties"];
          }
          oReader.Close();
          oComm.Connection.Close();
          if (-1 == entityid)
            return containingContact;

          // done.  Now fetch the entity...
          pl = new List<DDQueryParameter>() { new DDQueryParameter(EntityAttributeRoles.ID, entityid, " AND ", " = ") };
          // Loads the entity with the excludes list built for PARTIES, again requiring exactly one
          // row.
          List<IDataDrivenInfo> entities = DataDrivenEntityPersistence.Instance.FindAll<IDataDrivenInfo>(entityModel, pl, null, excludes, existing, false, true, false);
          entity = (entities == null || entities.Count != 1) ? null : entities[0];

          if (entity == null)
            return containingContact;
          // The link's fkid becomes the FKId of the new collection, so the rebuilt collection
          // keeps the stored many-to-many key.
          otmc = new OneToManyCollection(fkid);
        }
        // now set the entity so that the parties doesn't recurse forever
        otmc.Add(entity);
        // Replaces the loaded value with a one-item collection holding only this entity.
        containerAttribute.Value = otmc;

        // now fetch the party
        int partyid = Convert.ToInt32(ids[1]);
        if (partyid == InfoBase.INVALID_ID)
          return containingContact;

        IDataDrivenModel partyModel = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.PARTY);
        if (partyModel == null)
          return containingContact;
        IDataDrivenAttributeModel nameModel = EntityUtil.GetAttribute(KnownEntityAttributeRoles.NAME, partyModel, false);
        if (nameModel == null || String.IsNullOrWhiteSpace(nameModel.SqlName))
          return containingContact;

        using (SqlConnection oConn = ConnectionManager.NewConnection)
        using (SqlCommand oComm = new SqlCommand(string.Empty, oConn))
        {
          // Finds the party rows whose name column links through dd_manytomany (m2) to the entity
          // whose id is partyid, and which are also the pkid of some dd_manytomany row. Only the
          // first id returned is used.
          oComm.CommandText = string.Format(
            "select [{0}].id from [{0}] " +
            "inner join dd_manytomany on [{0}].id = dd_manytomany.pkid " +
            "inner join dd_manytomany as m2 on [{0}].[{1}] = m2.fkid " +
            "inner join [{2}] on m2.pkid = [{2}].id " +
            "where [{2}].id = {3}",
            partyModel.SqlName, nameModel.SqlName, entityModel.SqlName, partyid);

          oComm.Connection.Open();
          SqlDataReader oReader = oComm.ExecuteReader();

          // No row gives -1, and the contact is returned with its entity but with the entity's
          // Parties as loaded.
          int relationshipid = oReader.Read() ? (int)oReader[0] : -1;
          oReader.Close();
          oComm.Connection.Close();
          if (-1 == relationshipid)
            return containingContact;

          // done. have the id of the party relationship - so go fetch it...
          pl = new List<DDQueryParameter>() { new DDQueryParameter(EntityAttributeRoles.ID, relationshipid, " AND ", " = ") };
          // Loads the party without an exclusion list.
          List<IDataDrivenInfo> relationship = DataDrivenEntityPersistence.Instance.FindAll<IDataDrivenInfo>(partyModel, pl, null, null, existing, false);
          IDataDrivenInfo party = (relationship == null || relationship.Count != 1) ? null : relationship[0];

          // hook it up
          if (party != null)
          {
            containerAttribute = EntityUtil.GetAttribute(KnownEntityAttributeRoles.PARTIES, entity);
            if (containerAttribute != null)
            {
              // The parties column value read by the first query becomes the FKId of the entity's
              // new one-item Parties collection. If the party or the entity's Parties attribute is
              // missing, the entity keeps what it loaded.
              otmc = new OneToManyCollection(entityassocid);
              otmc.Add(party);
              containerAttribute.Value = otmc;
            }
          }
        }
        return containingContact;
      }
      catch (Exception e)
      {
        CMSLogger.Logger.Error(e);
        return null;
      }
    }

    /// <summary>
    /// Returns true when attributeModel is the exclude role or reaches it through unstripable
    /// attributes, and records each decision by name in confirmed (case-insensitive) so it is not
    /// recomputed. For example, say A's unstripable set holds B, B's holds C, and C matches. The
    /// recursive call marks C true, so es becomes true, A is marked true, and A stays out of list.
    /// An attribute that reaches nothing is added to list once and returns false.
    /// </summary>
    bool _ExcludeAttributes(IDataDrivenModel model, IDataDrivenAttributeModel attributeModel, string exclude, 
      ref List<string> list, ref Dictionary<string, bool> confirmed)
    {
      if (EntityUtil.IsAttribute(exclude, attributeModel, false))
      {
        confirmed[attributeModel.Name] = true;
        return true;
      }

      // Returning the recorded result here also stops the recursion when attributes reach one
      // another in a cycle.
      if (confirmed.ContainsKey(attributeModel.Name))
        return confirmed[attributeModel.Name];

      List<string> lattr = new List<string>();
      EntityUtil.AddUnstripableAttributes(attributeModel, ref lattr, model);
      lattr.Remove(attributeModel.Name); // don't want to re-iterate this guy.

      bool es = false;  // whether attributeModel has a subattribute that is not stripable.
      foreach (string atname in lattr)
      {
        if (confirmed.ContainsKey(atname))
        {
          if (confirmed[atname])
          {
            es = confirmed[atname];
            break;
          }
          // else continue...
        }
        else
        {
          List<string> lsubattr = new List<string>();
          // Sub-attributes already decided are reused. Undecided ones get a recursive call, and
          // the first true result ends both loops.
          EntityUtil.AddUnstripableAttributes(EntityUtil.GetAttribute(atname, model, false), ref lsubattr, model);
          foreach (string subname in lsubattr)
          {
            if (confirmed.ContainsKey(subname))
            {
              if (confirmed[subname])
              {
                es = confirmed[subname];
                break;
              }
              // else continue...
            }
            else
            {
              IDataDrivenAttributeModel attr = EntityUtil.GetAttribute(subname, model, false);
              if (attr != null && _ExcludeAttributes(model, attr, exclude, ref list, ref confirmed))
              {
                confirmed[subname] = true;
                es = true;
                break;
              }
              // otherwise, set it false.  if we got here, and it already has a value, we're in trouble somewhere.
              confirmed[subname] = false;
            }
          }
          if (es)
            break;
        }
      }
      // Attributes reaching the exclude role are marked in confirmed and not added, so list holds
      // only the unrelated ones.
      if (!es && !list.Contains(attributeModel.Name))
      {
        list.Add(attributeModel.Name);
        return false;
      }
      confirmed[attributeModel.Name] = es;
      return true;
    }
    /// <summary>
    /// One confirmed map serves every top-level attribute and every exclude name in this call, so a
    /// decision made for one attribute is reused for the others.
    /// </summary>
    void ExcludeAttributes(IDataDrivenModel model, List<string> excludes, ref List<string> list)
    {
      Dictionary<string, bool> confirmed = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
      foreach (IDataDrivenAttributeModel child in model.AttributeModels)
      {
        foreach (string exclude in excludes)
        {
          _ExcludeAttributes(model, child, exclude, ref list, ref confirmed);
        }
      }
    }

    /// <summary>
    /// Changes the passed contact in place and returns it. When the contact has exactly one entity,
    /// that entity's Parties collection is replaced by one holding only the first party whose
    /// Entity reference has ID entityId. The collection keeps the same FKId, and it becomes empty
    /// if no party matches. With entityId -1, or an Entities count other than one, the contact is
    /// returned unchanged.
    /// </summary>
    public static IDataDrivenInfo ContactWithSelectedParty(IDataDrivenInfo contactInfo, int entityId)
    {
      if (contactInfo == null)
        return null;

      if (entityId == -1)
        return contactInfo;

      IDataDrivenAttribute a = EntityUtil.GetAttribute(KnownEntityAttributeRoles.ENTITIES, contactInfo);
      if (a != null && a.Value is OneToManyCollection &&
          1 == (a.Value as OneToManyCollection).Count)
      {
        a = EntityUtil.GetAttribute(KnownEntityAttributeRoles.PARTIES, (a.Value as OneToManyCollection)[0]);
        if (a != null && a.Value is OneToManyCollection)
        {
          OneToManyCollection otmc = new OneToManyCollection((a.Value as OneToManyCollection).FKId);

          // find the party with the entity id
          foreach (IDataDrivenInfo ddi in a.Value as OneToManyCollection)
          {
            IDataDrivenAttribute a1 = EntityUtil.GetAttribute(KnownContactAttributeRoles.ENTITY, ddi);
            IDataDrivenInfo ddi1 = (a1 != null && a1.Value is IDataDrivenInfo) ? (a1.Value as IDataDrivenInfo) : null;
            if (ddi1 != null && ddi1.ID == entityId)
            {
              otmc.Add(ddi as IDataDrivenOneToManyInfo);
              break;
            }
          }

          a.Value = otmc;
        }
      }
      return contactInfo;
    }
    /// <summary>
    /// Under the same one-entity condition, empties that entity's Parties collection in place while
    /// keeping its FKId. Otherwise the contact is returned unchanged.
    /// </summary>
    public static IDataDrivenInfo ContactWithoutParties(IDataDrivenInfo contactInfo)
    {
      if (contactInfo == null)
        return null;

      IDataDrivenAttribute a = EntityUtil.GetAttribute(KnownEntityAttributeRoles.ENTITIES, contactInfo);
      if (a != null && a.Value is OneToManyCollection &&
          1 == (a.Value as OneToManyCollection).Count)
      {
        a = EntityUtil.GetAttribute(KnownEntityAttributeRoles.PARTIES, (a.Value as OneToManyCollection)[0]);
        if (a != null && a.Value is OneToManyCollection)
          a.Value = new OneToManyCollection((a.Value as OneToManyCollection).FKId);
      }
      return contactInfo;
    }
  }

  /// <summary>
  /// Stores a case reference as an int id, with -1 as the column default.
  /// </summary>
  public class CaseSqlTypeFactory : ASqlTypeFactoryEx
  {
    public CaseSqlTypeFactory() {}

    public override string ToCreateString(IDataDrivenAttributeModel attributeModel) {
      StringBuilder sb = new StringBuilder();
      sb.Append(" [");
      sb.Append(attributeModel.SqlName);
      sb.Append("]");
      sb.Append(" int not null default(-1)");

      return sb.ToString();
    }

    public override string ToUpdateString(IDataDrivenModel schemaInfo, IDataDrivenAttributeModel attribute) {

      StringBuilder sb = new StringBuilder();
      sb.Append("alter table [");
      sb.Append(schemaInfo.SqlName);
      sb.Append("] add [");
      sb.Append(attribute.SqlName);
      sb.Append("] int not null default(-1)");

      return sb.ToString();
    }

    /// <summary>
    /// The null check comes after the type checks because null matches none of them. Null becomes
    /// CaseInfo.INVALID_CASE_ID.
    /// </summary>
    public override SqlParameter ToSqlParameter(IDataDrivenAttribute attribute) {
      SqlParameter sp = new SqlParameter("@" + attribute.Model.SqlName, SqlDbType.Int);
      if (attribute.Value is int) {
        sp.Value = attribute.Value;
      } else if (attribute.Value is ICaseInfo) {
        sp.Value = (attribute.Value as ICaseInfo).ID;
      } else if (attribute.Value is ICaseInfoDescriptor) {
        sp.Value = (attribute.Value as ICaseInfoDescriptor).ID;
      }
      if (attribute.Value == null) {
        sp.Value = CaseInfo.INVALID_CASE_ID;
      }
      return sp;
    }
    
    /// <summary>
    /// Every int read, -1 included, goes straight to the case descriptor lookup. A non-int value is
    /// only logged and then fails at the cast.
    /// </summary>
    public override object FromSqlObject(object sqlObject, ConcurrentDictionary<int, IInfo> existing) {
      if (!(sqlObject is int)) {
        CMSLogger.Logger.ErrorFormat("{0} is not an Int", sqlObject);
      }
      return DDCaseMgmtSession.Session.GetCaseDescriptorById((int)sqlObject);
    }
  }

  /// <summary>
  /// Stores a user reference as an int id, with -1 for no user. Defaults can name a user by id, by
  /// name, or by the logged-on-user keyword.
  /// </summary>
  public class UserSqlTypeFactory : ASqlTypeFactoryEx
  {
    /// <summary>
    /// Matched case-insensitively against the default-value string in ToDefaultValue.
    /// </summary>
    private const string LOGGED_ON_USER = "loggedOnUser";

    public UserSqlTypeFactory() { }

    public override string ToCreateString(IDataDrivenAttributeModel attributeModel) {
      StringBuilder sb = new StringBuilder();
      sb.Append(" [");
      sb.Append(attributeModel.SqlName);
      sb.Append("] int not null default(-1)");
      return sb.ToString();
    }

    public override string ToUpdateString(IDataDrivenModel schemaInfo, IDataDrivenAttributeModel attribute) {
      StringBuilder sb = new StringBuilder();
      sb.Append("alter table [");
      sb.Append(schemaInfo.SqlName);
      sb.Append("] add [");
      sb.Append(attribute.SqlName);
      sb.Append("] int not null default(-1)");
      return sb.ToString();
    }

    /// <summary>
    /// A raw int or an IUserInfo gives its id, and null gives -1, matching the column default.
    /// </summary>
    public override SqlParameter ToSqlParameter(IDataDrivenAttribute attribute) {
      SqlParameter sp = new SqlParameter("@" + attribute.Model.SqlName, SqlDbType.Int);
      if (attribute.Value is int) {
        sp.Value = attribute.Value;
      } else if (attribute.Value is IUserInfo) {
        sp.Value = (attribute.Value as IUserInfo).ID;
      }
      if (attribute.Value == null) {
        sp.Value = -1;
      }
      return sp;
    }
    
    /// <summary>
    /// The int is passed straight to FindByPrimaryKey, -1 included. A non-int value is only logged
    /// before the cast.
    /// </summary>
    public override object FromSqlObject(object sqlObject, ConcurrentDictionary<int, IInfo> existing) {
      if (!(sqlObject is int)) {
        CMSLogger.Logger.ErrorFormat("{0} is not an Int", sqlObject);
      }
      return UserDataSession.Instance.FindByPrimaryKey((int)sqlObject);
    }

    /// <summary>
    /// On the server side, reads the logged-on user id from the logon context and loads that user.
    /// On the client side, uses the user held by ExecutionSpace. A null result or any exception
    /// gives UserInfo.EmptyUser, so the caller never gets null.
    /// </summary>
    private IUserInfo ToDefaultValueLoggedOnUser()
    {
      try
      {
        IUserInfo u = UserInfo.EmptyUser;
        if (ExecutionSpace.ServerSide)
          u = UserDataSession.Instance.FindByPrimaryKey(UserLogonContextHelper.LoggedOnUserId);
        else
          u = ExecutionSpace.ClientSideLoggedOnUser;

        return (u == null) ? UserInfo.EmptyUser : u;
      }
      catch (Exception e)
      {
        CMSLogger.Logger.Error(e);
        return UserInfo.EmptyUser;
      }
    }
    /// <summary>
    /// Checks in order: a blank default gives EmptyUser, the keyword in any case gives the current
    /// user, integer text looks up by id, and other text looks up by name. For example, "15" loads
    /// user 15, and "LOGGEDONUSER" returns the logged-on user.
    /// </summary>
    public override object ToDefaultValue(string defaultValue)
    {
      if (String.IsNullOrWhiteSpace(defaultValue))
        return UserInfo.EmptyUser;
      if (String.Compare(defaultValue, LOGGED_ON_USER, true) == 0)
        return ToDefaultValueLoggedOnUser();

      IUserInfo u = UserInfo.EmptyUser;
      int id = UserInfo.EmptyUser.ID;
      // An id lookup goes through the data session on the server and the management session on the
      // client. A name lookup always uses the management session. These lookups are not inside a
      // try, so their exceptions reach the caller, while a null result becomes EmptyUser.
      if (Int32.TryParse(defaultValue, out id))
      {
        if (ExecutionSpace.ServerSide)
          u = UserDataSession.Instance.FindByPrimaryKey(id);
        else
          u = UserMgmtSingleton.Session.GetUserByID(id);
      }
      else
        u = UserMgmtSingleton.Session.GetUserByName(defaultValue);

      return (u == null) ? UserInfo.EmptyUser : u;
    }
  }

  /// <summary>
  /// Stores any serializable value as BinaryFormatter bytes in a nullable varbinary column sized by
  /// SqlSize.
  /// </summary>
  public class VarBinarySqlTypeFactory : ASqlTypeFactoryEx
  {
    public VarBinarySqlTypeFactory() {}

    public override string ToCreateString(IDataDrivenAttributeModel attributeModel)
    {
      StringBuilder sb = new StringBuilder();
      sb.Append(" [");
      sb.Append(attributeModel.SqlName);
      sb.AppendFormat("] varbinary({0}) null", attributeModel.SqlSize);
      return sb.ToString();
    }

    public override string ToUpdateString(IDataDrivenModel schemaInfo, IDataDrivenAttributeModel attribute)
    {
      return String.Format("alter table [{0}] add [{1}] varbinary({2}) null", schemaInfo.SqlName, 
        attribute.SqlName, attribute.SqlSize);
    }

    /// <summary>
    /// Null is written as DBNull, which the nullable column accepts. Any other value is serialized
    /// with the shared formatter, and serialization exceptions propagate to the caller.
    /// </summary>
    public override SqlParameter ToSqlParameter(IDataDrivenAttribute attribute)
    {
      SqlParameter sp = new SqlParameter("@" + attribute.Model.SqlName, SqlDbType.VarBinary);

      if (attribute.Value == null)
      {
        sp.Value = DBNull.Value;
      }
      else
      {
        using (MemoryStream ms = new MemoryStream())
        {
          BinaryFormatter bf = BinaryFormatterUtil.GetBinaryFormatter();
          bf.Serialize(ms, attribute.Value);
          sp.Value = ms.ToArray();
        }
      }
      return sp;
    }

    /// <summary>
    /// Only a non-empty byte array is deserialized. Null, DBNull, other types and empty arrays all
    /// give null, and a deserialization failure is logged and also gives null.
    /// </summary>
    public override object FromSqlObject(object sqlObject, ConcurrentDictionary<int, IInfo> existing)
    {
      if (sqlObject != null && sqlObject != DBNull.Value && sqlObject is byte[] && (sqlObject as byte[]).Length != 0)
      {
        try
        {
          using (MemoryStream ms = new MemoryStream((byte[])sqlObject))
          {
            ms.Position = 0;
            BinaryFormatter bf = BinaryFormatterUtil.GetBinaryFormatter();
            return bf.Deserialize(ms);
          }
        }
        catch (Exception e)
        {
          CMSLogger.Logger.Error(e);
          return null;
        }
      }
      else
        return null;
    }
  }
}
