/*
 * Carries one user-list entry as a serializable object with settable properties: id, order, type,
 * category, name, comment and tag.
 */
using System;

namespace CMS.Business.Userlist {
    [Serializable]
    public class UserListEntry : IUserListEntry {
        /// <summary>
        /// -1 marks an unset id and order. Type, name and category start as null, while comment and
        /// tag start as empty strings.
        /// </summary>
        private int _id = -1;
        private int _order = -1;
        private string _type = null;
        private string _name = null;
        private string _category = null;
        private string _comment = string.Empty;
        private string _tag = string.Empty;

        public UserListEntry() {
        }

        /// <summary>
        /// The parameters take category before name, which differs from the field and property
        /// order, so positional callers must match this order.
        /// </summary>
        public UserListEntry(int id, int order, string type, string category, string name, string comment, string tag) {
            this._id = id;
            this._order = order;
            this._type = type;
            this._category = category;
            this._name = name;
            this._comment = comment;
            this._tag = tag;
        }

        public int ID { get => _id; set => _id = value; }

        public int Order { get => _order; set => _order = value; }

        public string Type { get => _type; set => _type = value; }

        public string Name { get => _name; set => _name = value; }

        public string Category { get => _category; set => _category = value; }

        public string Comment { get => _comment; set => _comment = value; }

        public string Tag { get => _tag; set => _tag = value; }
    }
}
