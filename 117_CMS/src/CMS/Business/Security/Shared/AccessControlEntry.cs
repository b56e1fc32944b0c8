/*
 * Records which of the four CRUD permissions one user role holds, as bits set from permission
 * names when it is built and not changed afterwards. It then answers whether a requested set of
 * permissions is fully granted. Names are matched to the CrudTypes constants ignoring case.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace CMS.Business.Security.Shared
{
    /// <summary>
    /// The create, read, update and delete permissions of a user role
    /// </summary>
    [Serializable]
    public class AccessControlEntry
    {
        private const int CreateBit = 0;
        private const int ReadBit = 1;
        private const int UpdateBit = 2;
        private const int DeleteBit = 3;

        /// <summary>
        /// BitArray(new int[4]) holds 128 bits, all false at first; only bits 0 to 3 are used, one
        /// per permission.
        /// </summary>
        private BitArray _permisions = new BitArray(new int[4]);

        public int UserRoleId { get; private set; }

        /// <summary>
        /// Unknown names are ignored and a repeated name sets the same bit again; a null list
        /// throws when enumerated. Example: ["read", "Update", "audit"] sets bits 1 and 2 only.
        /// </summary>
        public AccessControlEntry(int userRoleId, IList<string> crudType)
        {
            UserRoleId = userRoleId;
            foreach (string type in crudType)
            {
                if (string.Compare(type, CrudTypes.CREATE, true) == 0)
                {
                    _permisions.Set(CreateBit, true);
                }
                else if (string.Compare(type, CrudTypes.READ, true) == 0)
                {
                    _permisions.Set(ReadBit, true);
                }
                else if (string.Compare(type, CrudTypes.UPDATE, true) == 0)
                {
                    _permisions.Set(UpdateBit, true);
                }
                else if (string.Compare(type, CrudTypes.DELETE, true) == 0)
                {
                    _permisions.Set(DeleteBit, true);
                }
            }
        }

        /// <summary>
        /// True when every requested permission is granted
        /// </summary>
        public bool HasPermission(IList<string> crudType)
        {
            // An empty request returns true, while one unknown name fails the whole request.
            // Example: with only READ granted, ["read"] gives true and ["READ", "DELETE"] gives
            // false at DELETE.
            foreach (string type in crudType)
            {
                bool granted;
                if (string.Compare(type, CrudTypes.CREATE, true) == 0)
                {
                    granted = _permisions.Get(CreateBit);
                }
                else if (string.Compare(type, CrudTypes.READ, true) == 0)
                {
                    granted = _permisions.Get(ReadBit);
                }
                else if (string.Compare(type, CrudTypes.UPDATE, true) == 0)
                {
                    granted = _permisions.Get(UpdateBit);
                }
                else if (string.Compare(type, CrudTypes.DELETE, true) == 0)
                {
                    granted = _permisions.Get(DeleteBit);
                }
                else
                {
                    granted = false;
                }

                if (!granted)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
