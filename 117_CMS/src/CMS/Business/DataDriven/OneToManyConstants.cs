/*
 * Shared string keys for one-to-many and tagging configuration, fixed lists built from them, and a
 * comparer that sorts one-to-many children by their "list.position" attribute. DDMdlCache reads
 * ROLE to find models by role, and OneToManyListPositionComparer reads LIST_POSITION.
 */
using System;
using System.Collections.Generic;

namespace CMS.Business.DataDriven
{
  public static class OneToManyConstants
  {
    /// <summary>
    /// The model attribute that DDMdlCache.GetModelByRole compares, ignoring case.
    /// </summary>
    public static readonly string ROLE = "role";
    /// <summary>
    /// Held as a type name followed by an assembly name, separated by a comma.
    /// </summary>
    public static readonly String DEFAULT_SQL_CLASSNAME = "CMS.Business.DataDriven.Persistence.OneToManySqlTypeFactory,CMSOneToManyServerLibrary";
    public static readonly string PARENT_PREFIX = "replacementparentprefix", ORDINAL_ALIGNMENT = "replacementordinalalignment", ORDINAL_STARTAT = "replacementordinalstartat";
    public static readonly string ONE_TO_MANY = "onetomany", ONE_TO_ONE = "onetoone";
    public static readonly string RUNTIME_FKID = "runtime.fkid", SEARCHABLE = "searchable", DEPENDENT_PREFIX = "dependent.prefix", CLIENT_RUNTIME_PREFIX = "client.runtime.prefix", RUNTIME_PREFIX = "runtime.prefix",
      SIBLING_PREFIX = "sibling.prefix", CHILD_PREFIX = "child.prefix", PREFERRED_SIBLING = "preferred.sibling",
      INHERITED_PREFIX_START = "inherited.prefix.start", INHERITED_PREFIX = "inherited.prefix",
      PASSTHROUGH_PREFIX = "passthrough.prefix", IMPERSONATE_ATTRIBUTE = "impersonate.attribute", IMPERSONATE_PARENT_ATTRIBUTE = "impersonate.parent.attribute",
      IMPERSONATE_ENTITY_ATTRIBUTE = "impersonate.entity.attribute", TAGGING_VERSION_2 = "tagging.version2", CLIENT_PREFIX = "client.prefix", STATIC_PREFIX = "static.prefix",
      CONTACT_PREFIX = "contact.prefix", RUNTIME_CONTACT_CATEGORY = "runtime.contact.category", MODEL = "model",
      PARENT_INFO = "parentinfo", PARENT_ATTRIBUTE = "parentattribute", SESSION_NAME = "sessionname",
      DEFAULT_SESSION_NAME = "GenericOneToManyMgmtSession", MANY_TO_MANY = "manytomany",
      MASTER_PARENT_COLLECTION = "master.collection.parent.attribute", MASTER_COLLECTION = "master.collection.attribute",
      EDITONLY = "editonly", SUMMARY_DISPLAY = "summarydisplay", SUMMARY_DISPLAY_ENTITY = "summarydisplay.entity", SUMMARY_DISPLAY_CONTACT = "summarydisplay.contact",
      SUMMARY_DISPLAY_DEPRECIATED = "iscolumn", SUMMARY_DISPLAY_PASSTHROUGH = "summarydisplay.passthrough";

    /// <summary>
    /// Static initializers run in textual order, so these lists only work because every key they
    /// use is declared above. A key declared below would be null inside the list.
    /// </summary>
    public static readonly List<string> SUMMARY_DISPLAY_KEYS = new List<string> { SUMMARY_DISPLAY, SUMMARY_DISPLAY_ENTITY, SUMMARY_DISPLAY_CONTACT, SUMMARY_DISPLAY_DEPRECIATED};

    /// <summary>
    /// Nine tagging keys, all declared above for the same reason.
    /// </summary>
    public static readonly String[] TAGGING_TAG_PROPERTIES = { SIBLING_PREFIX, INHERITED_PREFIX_START, INHERITED_PREFIX, PASSTHROUGH_PREFIX, TAGGING_VERSION_2, CLIENT_PREFIX, STATIC_PREFIX, CONTACT_PREFIX, RUNTIME_CONTACT_CATEGORY };

    public static readonly OneToManyReplacementAlignment DEFAULT_ORDINAL_ALIGNMENT = OneToManyReplacementAlignment.None;

    public static readonly String 
      LIST_POSITION = "list.position",
      MERGE_ATTRIBUTES = "merge.attributes",
      EXTENDS_ENTITY = "extends.entity",
      ENTITY_COLLECTION = "entity.collection";
  }

  public class OneToManyListPositionComparer : IComparer<IDataDrivenOneToManyInfo>
  {
    #region IComparer<IDataDrivenOneToManyInfo> Members

    /// <summary>
    /// Sorts in ascending order of the integer position. Only a boxed Int32 counts as a position;
    /// any other value or a missing attribute makes the pair fall back to comparing IDs. For
    /// example, positions 2 and 1 return a positive number, so x sorts after y.
    /// </summary>
    public int Compare(IDataDrivenOneToManyInfo x, IDataDrivenOneToManyInfo y)
    {
      // ascending order of position
      var xPos = EntityUtil.GetAttribute(OneToManyConstants.LIST_POSITION, x);
      var yPos = EntityUtil.GetAttribute(OneToManyConstants.LIST_POSITION, y);
      // If x has no integer position, the pair is ordered by ID, even when y has one.
      if (xPos == null || !(xPos.Value is Int32))
      {
        return x.ID.CompareTo(y.ID);
      }
      else if (yPos == null || !(xPos.Value is Int32) || !(yPos.Value is Int32))
      {
        return x.ID.CompareTo(y.ID);
      }
      else return ((Int32)xPos.Value).CompareTo((Int32)yPos.Value);
    }

    #endregion
  }
}
