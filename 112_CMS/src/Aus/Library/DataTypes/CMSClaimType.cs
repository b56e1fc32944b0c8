/*
 * Wraps a data-driven one-to-many record as a typed Entity for a person or organisation. Each
 * property reads and writes by looking up a named attribute in that record and casting its Value.
 * Address and Contacts are built on first access from the record's "Address" and "Contacts" values
 * and then cached, so each is wrapped once per Entity. EntityList turns a list of raw records into
 * Entity items by giving DecoratedBindingList one function that wraps a record and one that
 * unwraps it through Target.
 */
using CMS.Business.DataDriven;
using CMS.Business.Util;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System;

namespace CMS.Aus.Library.DataTypes
{
    /// <summary>
    /// Entity is a db representation of Persons and Organisations
    /// </summary>
    public class Entity
    {
        /// <summary>
        /// The record behind every property; values are not held locally, so a change made through
        /// this wrapper lands in the record itself.
        /// </summary>
        private IDataDrivenOneToManyInfo _inner;
        public Entity(IDataDrivenOneToManyInfo inner)
        {
            this._inner = inner;
        }
        public IDataDrivenOneToManyInfo Target
        {
            get { return _inner; }
        }

        /// <summary>
        /// Cached wrapper, built on first read; if the record's "Address" value is later replaced,
        /// this property keeps returning the wrapper around the old list.
        /// </summary>
        private EntityAddressList _AddressList = null;
        public EntityAddressList Address
        {
            get
            {
                if (_AddressList == null)
                {
                    // The cast needs the attribute's Value to be an IList of
                    // IDataDrivenOneToManyInfo; the key matches EntityAttributeNames.Address.
                    _AddressList = new EntityAddressList((IList<IDataDrivenOneToManyInfo>)_inner["Address"].Value);
                }
                return _AddressList;
            }
        }
        private EntityContactList _ContactsList = null;
        public EntityContactList Contacts
        {
            get
            {
                if (_ContactsList == null)
                {
                    // Same lazy pattern as Address, keyed by "Contacts", with the same list
                    // requirement on Value.
                    _ContactsList = new EntityContactList((IList<IDataDrivenOneToManyInfo>)_inner["Contacts"].Value);
                }
                return _ContactsList;
            }
        }

        /// <summary>
        /// from Attribute - ID (Above key is same as attribute ID we are taking both to follow naming convention)
        /// </summary>
        public int ID
        {
            get
            {
                // Unboxes straight to int, so a null Value throws here, unlike FKID, which reads
                // through int?.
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
                // A null Value comes back as null instead of throwing.
                return (int?)_inner["FKID"].Value;
            }

            set
            {
                _inner["FKID"].Value = value;
            }
        }

        /// <summary>
        /// from Attribute - DisplayName
        /// </summary>
        public string DisplayName
        {
            get
            {
                return (string)_inner["DisplayName"].Value;
            }

            set
            {
                _inner["DisplayName"].Value = value;
            }
        }

        /// <summary>
        /// from Attribute - Type
        /// </summary>
        public string Type
        {
            get
            {
                return (string)_inner["Type"].Value;
            }

            set
            {
                _inner["Type"].Value = value;
            }
        }

        /// <summary>
        /// from Attribute - First Name
        /// </summary>
        public string FirstName
        {
            get
            {
                // Keys with spaces, such as "First Name", must match the names in
                // EntityAttributeNames exactly.
                return (string)_inner["First Name"].Value;
            }

            set
            {
                _inner["First Name"].Value = value;
            }
        }

        /// <summary>
        /// from Attribute - Middle Name
        /// </summary>
        public string MiddleName
        {
            get
            {
                return (string)_inner["Middle Name"].Value;
            }

            set
            {
                _inner["Middle Name"].Value = value;
            }
        }

        /// <summary>
        /// from Attribute - Last Name
        /// </summary>
        public string LastName
        {
            get
            {
                return (string)_inner["Last Name"].Value;
            }

            set
            {
                _inner["Last Name"].Value = value;
            }
        }

        /// <summary>
        /// from Attribute - Organisation Name
        /// </summary>
        public string OrganisationName
        {
            get
            {
                return (string)_inner["Organisation Name"].Value;
            }

            set
            {
                _inner["Organisation Name"].Value = value;
            }
        }

        /// <summary>
        /// from Attribute - Organisation Number
        /// </summary>
        public string OrganisationNumber
        {
            get
            {
                return (string)_inner["Organisation Number"].Value;
            }

            set
            {
                _inner["Organisation Number"].Value = value;
            }
        }



    }

    #region binding lists
    //added for binding List

    public class EntityList : DecoratedBindingList<IDataDrivenOneToManyInfo, Entity>
    {
        /// <summary>
        /// Each call makes a new Entity, whose Address and Contacts caches start empty.
        /// </summary>
        private static Func<IDataDrivenOneToManyInfo, Entity> fromFn = delegate (IDataDrivenOneToManyInfo ddinfo)
        {
            {
                return new Entity(ddinfo);
            }
        };

        /// <summary>
        /// Turns an Entity back into its underlying record through Target.
        /// </summary>
        private static Func<Entity, IDataDrivenOneToManyInfo> toFn = delegate (Entity cai)
        {
            {
                return cai.Target;
            }
        };

        /// <summary>
        /// The two conversion functions are static, so all EntityList instances share them.
        /// </summary>
        public EntityList(IList<IDataDrivenOneToManyInfo> source) : base(source, fromFn, toFn)
        {
        }
    }
    #endregion binding lists
}
