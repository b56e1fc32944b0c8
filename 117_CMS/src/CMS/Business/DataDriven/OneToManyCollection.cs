/*
 * A list of one-to-many child infos that remembers its parent's foreign key in FKId. Its own Add
 * and AddRange accept only IDataDrivenOneToManyInfo items. The == operator gives collections value
 * equality based on the key, the count, the unsaved items compared by instance, and the saved
 * items compared by ID and dirtiness. The nested LiteDataDrivenInfo wraps an entity descriptor so
 * a child can be shown and looked up without a full info. It resolves attributes through
 * DDMdlCache models and returns empty command lists and ignoring setters for everything else.
 */
using System;
using System.Text;
using System.Collections.Generic;
using CMS.Business.Util;
using CMS.Business.DataDriven;
using System.Data.SqlClient;

namespace CMS.Business.DataDriven
{
  [Serializable]
  public class OneToManyCollection : List<IDataDrivenOneToManyInfo>
  {
    /// <summary>
    /// Stores the parent key that == compares.
    /// </summary>
    public OneToManyCollection(int fkId)
    {
      fkid = fkId;
      foreach(var item in this){
        if(item is LiteDataDrivenInfo){
          (item as LiteDataDrivenInfo).FKID = fkid;
        }
      }
    }

    public int FKId { get { return fkid; } set { fkid = value; } }
    public string DependencyChain { get; set; }

    private int fkid = -1;

    /// <summary>
    /// Hides List.Add rather than overriding it. Calls made through a List or IList reference reach
    /// the base Add and skip this filter. Infos that are not one-to-many infos are dropped
    /// silently.
    /// </summary>
    new public void Add(IDataDrivenInfo info)
    {
      if(!(info is IDataDrivenOneToManyInfo)){
        return;
      }
      base.Add(info as IDataDrivenOneToManyInfo);
    }

    /// <summary>
    /// Null is ignored. Each item passes through the filtering Add.
    /// </summary>
    new public void AddRange(List<IDataDrivenInfo> values)
    {
      if(values == null){
        return;
      }

      foreach(var item in values){
        Add(item);
      }
    }

    /// <summary>
    /// Joins child names with "; " and skips null children and blank names. For example, names "A",
    /// "" and "B" give "A; B".
    /// </summary>
    public override string ToString()
    {
      var builder = new StringBuilder();
      foreach (var child in this)
      {
        if (child == null || string.IsNullOrWhiteSpace(child.Name))
        {
          continue;
        }
        if (builder.Length > 0)
        {
          builder.Append("; ");
        }

        builder.Append(child.Name);
      }

      return builder.ToString().Trim();
    }

    public override int GetHashCode()
    {
        return base.GetHashCode();
    }
    /// <summary>
    /// An object that is not a OneToManyCollection becomes null, and == then returns false.
    /// </summary>
    public override bool Equals(object obj)
    {
        return this == (obj as OneToManyCollection);
    }

    public static bool operator ==(OneToManyCollection a, OneToManyCollection b)
    {
      // The cast to object makes this a reference comparison, so it does not recurse into this
      // operator.
      if (a == (object)b)
      {
        return true;
      }
      if ((object)a == null || (object)b == null)
      {
        return false;
      }

      // Two collections that both have no parent key are equal only when they are the same
      // reference.
      if(a.fkid == InfoBase.INVALID_ID && b.fkid == InfoBase.INVALID_ID){
        return false;
      }
      if(!((a.fkid == b.fkid))){
        return false;
      }
      if(!(a.Count == b.Count)){
        return false;
      }

      // sweep uninserted entities
      var uninsertedA = new List<IDataDrivenInfo>();
      var uninsertedB = new List<IDataDrivenInfo>();
      foreach (var item in a)
      {
        if (item.ID == InfoBase.INVALID_ID)
        {
          uninsertedA.Add(item);
        }
      }
      foreach (var item in b)
      {
        if (item.ID == InfoBase.INVALID_ID)
        {
          uninsertedB.Add(item);
        }
      }
      if (!(uninsertedA.Count == uninsertedB.Count))
      {
        return false;
      }
      foreach (var item in uninsertedA)
      {
        var found = false;
        // Each matched item is taken out of the other list, so duplicates must be matched one for
        // one.
        for (var i = 0; i < uninsertedB.Count; i++)
        {
          if (item == uninsertedB[i])
          {
            found = true;
            uninsertedB.RemoveAt(i);
            break;
          }
        }
        if (!found)
        {
          return false;
        }
      }
      // Every saved child of a needs a saved child in b with the same ID and the same dirty state.
      // For example, a = {5 clean, 7 dirty} against b = {5 clean, 7 clean} is false at ID 7.
      foreach (var itema in a)
      {
        if(itema.ID == InfoBase.INVALID_ID){
          continue;
        }
        var matched = false;
        foreach (var itemb in b)
        {
          if(itemb.ID == InfoBase.INVALID_ID){
            continue;
          }

          if (itema.ID == itemb.ID && EntityUtil.HasDirtyAttribute(itema) == EntityUtil.HasDirtyAttribute(itemb))
          {
            matched = true;
            break;
          }
        }
        if (!matched)
        {
          return false;
        }
      }
      return true;
    }

    public static bool operator !=(OneToManyCollection a, OneToManyCollection b)
    {
      return !(a == b);
    }

    /// <summary>
    /// This lightweight class is used for lookup and display purposes only when displaying a one to many relationship
    /// </summary>
    [Serializable]
    public class LiteDataDrivenInfo : IDataDrivenOneToManyInfo
    {
      public IDataDrivenEntityInfoDescriptor Descriptor { get { return desc; } }

      /// <summary>
      /// Parent key for this lookup row. It is set by the constructor or through FKID.
      /// </summary>
      private int fkId = InfoBase.INVALID_ID;
      private IDataDrivenEntityInfoDescriptor desc = null;

      public LiteDataDrivenInfo(int fkId, IDataDrivenEntityInfoDescriptor desc)
      {
        this.fkId = fkId;
        this.desc = desc;
      }

      #region IInfo Members

      public int FKID { get { return fkId; } set { fkId = value; } }
      /// <summary>
      /// Reads and writes the descriptor's ID, so setting it changes the descriptor.
      /// </summary>
      public int ID { get { return desc.ID; } set { desc.ID = value; } }

      #endregion

      #region IDataDrivenEntityInfo Members

      /// <summary>
      /// Looked up in the cache on every read. A missing model is logged there and gives null.
      /// </summary>
      public IDataDrivenModel Model { get { return DDMdlCache.Instance.GetModel(ModelId); } }
      public string ModelId { get { return desc.ModelId; } }

      /// <summary>
      /// A new list is built on each read. Descriptor attributes that resolve to no model attribute
      /// are skipped.
      /// </summary>
      public List<IDataDrivenAttribute> Attributes
      {
        get {
          var news = new List<IDataDrivenAttribute>();
          foreach (var item in desc.Attributes)
          {
            var newattrib =  this.Attribute(item);
            if(newattrib == null){
              continue;
            }
            news.Add(newattrib);
          }
          return news; 
        }
      }
      public IDataDrivenAttribute this[string key]
      {
        // The first descriptor attribute whose Role or Name matches wins, even if it then fails to
        // resolve and null is returned.
        get
        {
          IDataDrivenAttribute returnattrib = null;
          foreach (var item in desc.Attributes)
          {
            if (string.Compare(key, item.Role, true) == 0 || string.Compare(key, item.Name, true) == 0)
            {
              returnattrib = this.Attribute(item);
              break;
            }
          }
          return returnattrib;
        }
      }

      /// <summary>
      /// These members return new empty objects or fixed values and discard sets, so this row
      /// carries nothing to save or associate.
      /// </summary>
      public AttributePairs AttributePairs { get { return new AttributePairs(); } }

      public List<SqlCommand> UpdateCommands
      {
        get { return new List<SqlCommand>(); }
      }
      public List<SqlCommand> InsertCommands
      {
        get { return new List<SqlCommand>();  }
      }
      public List<SqlCommand> DeleteCommands
      {
        get { return new List<SqlCommand>();  }
      }

      #endregion

      #region IDataDrivenInfo Members

      public System.Collections.Concurrent.ConcurrentDictionary<string, object> InfoReader { set { } }

      public List<IDDInfoDescriptor> GetAssocations(string associationTag)
      {
        return null;
      }
      public bool SetAssocations(string associationTag, List<IDDInfoDescriptor> associations)
      {
        return true;
      }
      public string DependencyChain { get { return null; } set { } }

      #endregion

      /// <summary>
      /// Like the indexer but matches Role only.
      /// </summary>
      public IDataDrivenAttribute GetAttributeForRole(string role)
      {
        IDataDrivenAttribute returnattrib = null;
        foreach (var item in desc.Attributes)
        {
          if (string.Compare(role, item.Role, true) == 0)
          {
            returnattrib = this.Attribute(item);
            break;
          }
        }

        return returnattrib;
      }

      #region IInfo Members

      /// <summary>
      /// An empty string when there is no descriptor. The setter discards its value.
      /// </summary>
      public string Name { get { return desc == null ? string.Empty : desc.Name; } set { } }

      #endregion

      #region IInfo Members

      public System.Collections.ArrayList NamingAttributes { get { return new System.Collections.ArrayList();  } }

      #endregion

      #region IInfo Members

      /// <summary>
      /// Maps each descriptor attribute's name to its raw value. A later duplicate name replaces
      /// the earlier one.
      /// </summary>
      public Dictionary<string, string> DisplayProperties
      {
        get {
          var rtnvalue = new Dictionary<string,string>();
          if(desc != null){
            foreach(var item in desc.Attributes){
              rtnvalue[item.Name] = item.Value;
            }
          }

          return rtnvalue;
        }
      }

      #endregion

      public override string ToString()
      {
        return Name;
      }

      public void RegisterForChanges()
      {
        // no-op
      }

      /// <summary>
      /// Looks the attribute up in the descriptor's model first, then in the ENTITY model. Either
      /// way it is wrapped under the descriptor's ModelId.
      /// </summary>
      private IDataDrivenAttribute Attribute(IDataDrivenEntityDescriptorAttribute da)
      {
        var attrib = EntityUtil.GetAttribute(da.Name, DDMdlCache.Instance.GetModel(desc.ModelId), false);
        if(attrib == null){
          attrib = EntityUtil.GetAttribute(da.Name, DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.ENTITY), false);
        }
        return attrib == null ? null : new DataDrivenAttribute(desc.ModelId, attrib);
      }
    }
  }
}
