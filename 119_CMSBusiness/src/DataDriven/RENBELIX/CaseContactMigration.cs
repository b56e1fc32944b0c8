/*
 * Ensures the case_contact table has a migrated bit column and adds one if it is absent. Migrate
 * runs only that schema check. The nested CaseContact copies a row's fields into data-driven
 * attributes, which are located through GetAttributeByRole. That lookup matches a role name and a
 * value against attribute model entries, then attribute pairs, then dotted paths through embedded
 * infos.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using CMS.Business.DataDriven.Case;
using CMS.Business.Util;

namespace CMS.Business.DataDriven.RENBELIX
{
  /// <summary>
  /// One-off for moving from offline to online case_contact
  /// </summary>
  public class CaseContactMigration
  {
    public CaseContactMigration()
    {
    }

    /// <summary>
    /// Reads column metadata first and issues the ALTER only when no matching column is reported,
    /// so repeated calls leave an existing column untouched.
    /// </summary>
    public bool ValidateDatabase()
    {
      SqlConnection lcConn = ConnectionManager.GetInstance().MakeSqlConnection();
      bool lbResult = false;
      SqlCommand lcCmd = new SqlCommand("sp_columns [case_contact], @column_name=[migrated]", lcConn);
      Guid lcGuid = Guid.NewGuid();

      lcCmd.Connection.Open();
      SqlDataReader lcReader = lcCmd.ExecuteReader();
      // sp_columns yields one row per matching column, so a successful first Read means the
      // migrated column already exists.
      lbResult = lcReader.Read();
      lcReader.Close();
      lcCmd.Connection.Close();
    
      if (lbResult == false)
      {
        // need to add a Boolean field
        lcCmd = new SqlCommand("alter table [case_contact] add [migrated] bit not null default('0')", lcConn);
        lcGuid = Guid.NewGuid();

        // Reopens the same connection for the ALTER; the default of 0 lets existing rows satisfy
        // the not null constraint.
        lcCmd.Connection.Open();
        lcCmd.ExecuteNonQuery();
        lcCmd.Connection.Close();
      }
      return true;
    }
    
    /// <summary>
    /// Returns false only when the schema check reports failure.
    /// </summary>
    public bool Migrate(IDataDrivenOneToManyMgmtSession session)
    {
      if (ValidateDatabase() == false)
        return false;
      return true;

    }
    /// <summary>
    /// Carries one source row; Populate writes its fields into an info through the outer object's
    /// role lookups.
    /// </summary>
    private class CaseContact
    {
      public int caseid;
      public int contactid;
      public string casereference;
      public string comment;
      public string context;

      
      public void Populate(IDataDrivenInfo info, CaseContactMigration caseContact,
                           IDataDrivenOneToManyMgmtSession session)
      {
        caseContact.GetAttributeByRole("role", "name", info).Value = casereference;
        caseContact.GetAttributeByRole("role", "comment", info).Value = comment;
        // The contact attribute receives the entity found by contactid through the shared
        // EntityUtil session, not through the session argument.
        caseContact.GetAttributeByRole("role", "contact", info).Value = EntityUtil.Instance.Session.FindByPrimaryKey(KnownDataDrivenEntities.CONTACT, contactid);

        // NOTE: hard-coded for RENBELIX
        IDataDrivenAttribute att = caseContact.GetAttributeByRole("context", "true", info);
        // Context is written only when the attribute's UI control names a model; an instance of
        // that model gets the context text and is stored as a one-element list.
        if (att != null && att.Model != null && att.Model.UiControl != null && att.Model.UiControl.Attributes.ContainsKey("model"))
        {
          IDataDrivenOneToManyInfo contextInfo = DDMdlCache.Instance.MakeInstance(att.Model.UiControl.Attributes["model"] as string, true) as IDataDrivenOneToManyInfo;
          caseContact.GetAttributeByRole("role", "name", contextInfo).Value = context;
          List<IDataDrivenOneToManyInfo> list = new List<IDataDrivenOneToManyInfo>();
          list.Add(contextInfo);
          att.Value = list;
        }

      }
    }
    /// <summary>
    /// Holds only a contact id and case reference.
    /// </summary>
    private class UpdateCaseContact
    {
      public int contactid;
      public string casereference;
    }
    


    /// <summary>
    /// A key must equal role ignoring case, and its semicolon-separated value list must contain
    /// value; for example "name;comment" matches "Comment". Choices are searched before pairs, and
    /// dotted paths are searched last.
    /// </summary>
    protected IDataDrivenAttribute GetAttributeByRole(string role, string value, IDataDrivenInfo info)
    {
      // look in choices first
      foreach(IDataDrivenAttribute att in info.Attributes)
      {
        foreach (string name in att.Model.Attributes.Keys)
        {
          if (String.Compare(name, role, true) != 0)
            continue;

          string[] values =  att.Model.Attributes[name].ToString().Split(';');
          foreach (string arole in values)
          {
            if (String.Compare(arole, value, true) == 0)
              return att;
          }
        }
      }
      // look in pairings
      foreach(string name in info.AttributePairs.Keys)
      {
        if (String.Compare(name, role, true) != 0)
            continue;

        string[] values = info.AttributePairs[name].ToString().Split(';');
        foreach (string arole in values)
        {
          if (String.Compare(arole, value, true) == 0)
            return info.AttributePairs[name];
        }
      }
      // look in embedded values
      if (value.IndexOf(".") != -1)
      {
        // climb embedded attributes
        IDataDrivenAttribute lcAtt = null;
        IDataDrivenInfo lcInfo = info;
        // For "a.b", finds "a" in info, treats its Value as the next info, then finds "b" there
        // and returns that attribute.
        string[] sort = value.Split('.');
        for (int i = 0; i < sort.Length; i++)
        {
          // Returns null when an intermediate Value is not an info.
          if (lcInfo == null)
            return null; // missing embedded values (like supervisorrole when there are none)

          lcAtt = GetAttributeByRole(role, sort[i], lcInfo);
          lcInfo = lcAtt.Value as IDataDrivenInfo;
        }

        return lcAtt;
      }

      return null;
    }
    /// <summary>
    /// Searches only a case model's attribute models, with the same matching as above; it ignores
    /// pairs and dotted paths and returns null when nothing matches.
    /// </summary>
    protected IDataDrivenAttributeModel GetAttributeByRole(string role, string value, IDataDrivenCaseModel model)
    {
      // look in choices first
      foreach (IDataDrivenAttributeModel att in model.AttributeModels)
      {
        foreach (string name in att.Attributes.Keys)
        {
          if (String.Compare(name, role, true) != 0)
            continue;

          string[] values = att.Attributes[name].ToString().Split(';');
          foreach (string arole in values)
          {
            if (String.Compare(arole, value, true) == 0)
              return att;
          }
        }
      }
      return null;
    }
  }
}
