using CMS.Business.DataDriven;
using CMS.Business.Util;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System;

namespace CMS.Aus.Library.DataTypes
{
    /// <summary>
    /// EntityContact is a db representation of a contact detail of a Person or Organisation
    /// </summary>
    public class EntityContact
    {
        /// <summary>
        /// Every property reads and writes through this record; nothing is cached here.
        /// </summary>
        private IDataDrivenOneToManyInfo _inner;
        public EntityContact(IDataDrivenOneToManyInfo inner)
        {
            this._inner = inner;
        }
        public IDataDrivenOneToManyInfo Target
        {
            get { return _inner; }
        }
        /// <summary>
        /// from Attribute - ID (Above key is same as attribute ID we are taking both to follow naming convention)
        /// </summary>
        public int ID
        {
            get
            {
                // Throws if the stored ID is null or not a boxed int.
                return (int)_inner["ID"].Value;
            }

            set
            {
                _inner["ID"].Value = value;
            }
        }

        /// <summary>
        /// from Attribute - FKID
        /// </summary>
        public int? FKID
        {
            get
            {
                // Null comes back as null; any boxed type other than int throws.
                return (int?)_inner["FKID"].Value;
            }

            set
            {
                _inner["FKID"].Value = value;
            }
        }

         /// <summary>
        /// from Attribute - Contact Type
        /// </summary>
        public string ContactType
        {
            get
            {
                return (string)_inner["Contact Type"].Value;
            }

            set
            {
                _inner["Contact Type"].Value = value;
            }
        }

         /// <summary>
        /// from Attribute - Contact Number/Address
        /// </summary>
        public string ContactNumberAddress
        {
            get
            {
                // The key contains a slash and spaces, so it must match the schema string exactly.
                return (string)_inner["Contact Number/Address"].Value;
            }

            set
            {
                _inner["Contact Number/Address"].Value = value;
            }
        }



    }

    #region binding lists
    //added for binding List

    public class EntityContactList : DecoratedBindingList<IDataDrivenOneToManyInfo, EntityContact>
    {
        /// <summary>
        /// Wraps each source record in a new EntityContact as it is read.
        /// </summary>
        private static Func<IDataDrivenOneToManyInfo, EntityContact> fromFn = delegate (IDataDrivenOneToManyInfo ddinfo)
        {
            {
                return new EntityContact(ddinfo);
            }
        };

        /// <summary>
        /// Unwraps the contact to its record when it is stored in the source list.
        /// </summary>
        private static Func<EntityContact, IDataDrivenOneToManyInfo> toFn = delegate (EntityContact cai)
        {
            {
                return cai.Target;
            }
        };

        public EntityContactList(IList<IDataDrivenOneToManyInfo> source) : base(source, fromFn, toFn)
        {
        }
    }
    #endregion binding lists
}
