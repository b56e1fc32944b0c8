using System;
using System.Collections.Generic;
using CMS.Business.DataDriven;

namespace CMS.Business.Id.Generation
{
    /// <summary>
    /// An abstract class that any id generator plugin must
    /// implement to combine identification formatting with
    /// management of the the id formatting fields.
    /// </summary>
    public abstract class AIdGenerator : IIdGenerator
    {
        #region Member Variables

        /// <summary>
        /// ID starts empty and the others start null. The remote session keys generators by ID, so
        /// a plugin must set a unique, non-null ID before loading; a duplicate or null ID makes
        /// startup throw.
        /// </summary>
        protected string _id = string.Empty;
        protected string _type = null;
        protected string _name = null;
        private string _description = null;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public AIdGenerator()
        {
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Id Generator unique identifier.
        /// </summary>
        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Id Generator unique type identifier.
        /// </summary>
        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Id Generator name.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Id Generator description.
        /// </summary>
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }
        #endregion

        #region IIdGenerator Methods

        /// <summary>
        /// Get the next Id. This operation does not change underlying data.
        /// </summary>
        public abstract int PeekNextId(string tag);

        /// <summary>
        /// Get the next Id.
        /// </summary>
        /// <returns>Next id</returns>
        public abstract int GetNextId(string tag);

        /// <summary>
        /// Format the Id using the given tag dictionary.
        /// </summary>
        public abstract string Format(IDDInfoDescriptor ddDes, Dictionary<string, string> tagToValueDict);

        /// <summary>
        /// Get a list of user defined tags.
        /// </summary>
        public abstract List<string> GetUserDefinedTags();

        /// <summary>
        /// Does this generator support the object and typ of object.
        /// </summary>
        public abstract bool Supports(IDDInfoDescriptor associatedDes, Type namedType);

        /// <summary>
        /// Format the Id using the given tag dictionary and any variables in pending state.
        /// </summary>
        public abstract string CommitFormat(IDDInfoDescriptor ddDes, Dictionary<string, string> tagToValueDict);

        /// <summary>
        /// Reached through the remote session by generator id. Any exception thrown here is logged
        /// there and replaced by a CMSException.
        /// </summary>
        public abstract void PostCommit(IDDInfoDescriptor namedInfoDes);

        #endregion
    }
}
