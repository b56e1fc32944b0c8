using CMS.Business.DataDriven;
using CMS.Business.Util;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System;

namespace CMS.Aus.Library.DataTypes
{
    /// <summary>
    /// EntityAddress is a db representation of an address of a Person or Organisation
    /// </summary>
    public class EntityAddress
    {
        /// <summary>
        /// Values live in the wrapped record only; this class stores none of its own.
        /// </summary>
        private IDataDrivenOneToManyInfo _inner;
        public EntityAddress(IDataDrivenOneToManyInfo inner)
        {
            this._inner = inner;
        }
        /// <summary>
        /// Gives the binding list the record behind this address so edits reach the stored source.
        /// </summary>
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
                // A null or non-int ID makes this unboxing throw.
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
                // Null reads back as null, but a value of another boxed type still throws.
                return (int?)_inner["FKID"].Value;
            }

            set
            {
                _inner["FKID"].Value = value;
            }
        }

         /// <summary>
        /// from Attribute - AddressType
        /// </summary>
        public string AddressType
        {
            get
            {
                // The key is "Address Type" with a space; the property name alone would not find
                // it.
                return (string)_inner["Address Type"].Value;
            }

            set
            {
                _inner["Address Type"].Value = value;
            }
        }

         /// <summary>
        /// from Attribute - AddressLine
        /// </summary>
        public string AddressLine
        {
            get
            {
                return (string)_inner["Address Line"].Value;
            }

            set
            {
                _inner["Address Line"].Value = value;
            }
        }

         /// <summary>
        /// from Attribute - Suburb
        /// </summary>
        public string Suburb
        {
            get
            {
                return (string)_inner["Suburb"].Value;
            }

            set
            {
                _inner["Suburb"].Value = value;
            }
        }

         /// <summary>
        /// from Attribute - State
        /// </summary>
        public string State
        {
            get
            {
                return (string)_inner["State"].Value;
            }

            set
            {
                _inner["State"].Value = value;
            }
        }

         /// <summary>
        /// from Attribute - Post Code
        /// </summary>
        public string PostCode
        {
            get
            {
                // The key is "Post Code" with a space and must match the entity schema text.
                return (string)_inner["Post Code"].Value;
            }

            set
            {
                _inner["Post Code"].Value = value;
            }
        }

         /// <summary>
        /// from Attribute - Country
        /// </summary>
        public string Country
        {
            get
            {
                return (string)_inner["Country"].Value;
            }

            set
            {
                _inner["Country"].Value = value;
            }
        }




    }

    #region binding lists
    //added for binding List

    public class EntityAddressList : DecoratedBindingList<IDataDrivenOneToManyInfo, EntityAddress>
    {
        /// <summary>
        /// Each record is wrapped in a new EntityAddress when it is read from the list.
        /// </summary>
        private static Func<IDataDrivenOneToManyInfo, EntityAddress> fromFn = delegate (IDataDrivenOneToManyInfo ddinfo)
        {
            {
                return new EntityAddress(ddinfo);
            }
        };

        /// <summary>
        /// Gives back the record itself, so adding an address puts its record into the source list.
        /// </summary>
        private static Func<EntityAddress, IDataDrivenOneToManyInfo> toFn = delegate (EntityAddress cai)
        {
            {
                return cai.Target;
            }
        };

        public EntityAddressList(IList<IDataDrivenOneToManyInfo> source) : base(source, fromFn, toFn)
        {
        }
    }
    #endregion binding lists
}
