/*
 * Exposes one document library record as typed properties over the generic data-driven value
 * store, reading and writing each value through GetValue and SetValue under the role names in
 * DocumentLibraryAttributeRoles. The model is looked up by the name "DocumentLibrary" in
 * DDMdlCache at construction and again for ModelId. Loading a row through InfoReader sets ID
 * first, then hands the row to the base class.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using CMS.Business.DataDriven;
using CMS.Business.Security.Shared;
using CMS.Business.User;

namespace CMS.Business.DataDriven.Archive
{
    [Serializable]
    public class DocumentLibraryInfo : ADataDrivenInfo, IDocumentLibraryInfo
    {
        public DocumentLibraryInfo(bool setDefaults = true)
            : base(
                DDMdlCache.Instance.GetModel("DocumentLibrary"),
                setDefaults,
                false)
        {
        }

        public override string ModelId
        {
            get
            {
                return DDMdlCache.Instance.GetModel("DocumentLibrary").ID;
            }
        }


        public override ConcurrentDictionary<string, object> InfoReader
        {
            set
            {
                // The key is the model's SqlName plus ".id", e.g. SqlName doclib gives
                // "doclib.id"; a missing key or a non-int value throws.
                ID = (int)value[string.Format("{0}.{1}", Model.SqlName, "id")];
                base.InfoReader = value;
            }
        }

        public override string Name
        {
            get
            {
                return (string)GetValue(DocumentLibraryAttributeRoles.NAME);
            }
            set
            {
                SetValue(DocumentLibraryAttributeRoles.NAME, value);
            }
        }

        public bool HasTags
        {
            get
            {
                return (bool)GetValue(DocumentLibraryAttributeRoles.HASTAGS);
            }
            set
            {
                SetValue(DocumentLibraryAttributeRoles.HASTAGS, value);
            }
        }

        public bool IsPublic
        {
            get
            {
                return (bool)GetValue(DocumentLibraryAttributeRoles.PUBLIC);
            }
            set
            {
                SetValue(DocumentLibraryAttributeRoles.PUBLIC, value);
            }
        }

        public bool IsFeature
        {
            get
            {
                object value = GetValue(DocumentLibraryAttributeRoles.FEATURE);
                // Unlike HasTags and IsPublic, a missing Feature value reads as false, and other
                // stored types are converted rather than cast.
                return value == null ? false : Convert.ToBoolean(value);
            }
            set
            {
                SetValue(DocumentLibraryAttributeRoles.FEATURE, value);
            }
        }

        public List<UserRoleInfo> Owners
        {
            get
            {
                // A missing or differently typed value yields a new empty list that is not stored,
                // so adding to it leaves the record unchanged.
                return GetValue(DocumentLibraryAttributeRoles.OWNERS) as List<UserRoleInfo> ?? new List<UserRoleInfo>();
            }
            set
            {
                SetValue(DocumentLibraryAttributeRoles.OWNERS, value);
            }
        }
    }
}
