/*
 * Describes the Jalravel permission as four create/read/update/delete flags on top of a named
 * principal permission. It carries those flags through both data contract serialization and the
 * SecurityElement XML form. Both constructors start every flag at true. FromXml lets the base read
 * its part and then overwrites all four flags from attributes, while ToXml adds the same four
 * attributes to the base element, so the two methods round-trip.
 */
using System;
using System.Runtime.Serialization;
using System.Security;
using LANBEREX.Infrastructure.Security;

namespace IxmeVex.Jalravel.Interface.Security
{
    /// <summary>
    /// Security permission associated with the Jalravel part of the system.
    /// This is very basic. Could be expanded to have separate codes for different permissions.
    /// The Permission Name is P:Jalravel
    /// </summary>
    [Serializable]
    [DataContract]
    public sealed class JalravelPermission : BDPrincipalPermission
    {
        #region Constants

        // ReSharper disable InconsistentNaming
        private const string CreateAttribute = "Create";
        private const string ReadAttribute = "Read";
        private const string UpdateAttribute = "Update";
        private const string DeleteAttribute = "Delete";
        // ReSharper restore InconsistentNaming
        #endregion

        #region constructor
        public JalravelPermission() : base("P:Jalravel")
        {
            Initialise();
        }

        /// <summary>
        /// Passes a fresh default-named instance to the base along with the supplied name; building
        /// that nested instance also runs Initialise.
        /// </summary>
        public JalravelPermission(string permissionName) : base(permissionName, new JalravelPermission())
        {
            Initialise();
        }
        #endregion

        #region private methods

        private void Initialise()
        {
            Create = true;
            Read = true;
            Update = true;
            Delete = true;
        }
        #endregion

        #region Properties
        [DataMember]
        public bool Create { get; set; }

        [DataMember]
        public bool Read { get; set; }

        [DataMember]
        public bool Update { get; set; }

        [DataMember]
        public bool Delete { get; set; }
        #endregion

        #region overrides
        /// <summary>
        /// Read the properties from the security element
        /// </summary>
        /// <param name="e">Security element</param>/
        public override void FromXml(SecurityElement e)
        {
            // The base reads first, so these four assignments have the final say on the flags.
            base.FromXml(e);
            bool create;
            // TryParse leaves the out value false when the attribute is missing or is not a
            // boolean, so a missing attribute gives false rather than the true a new instance
            // starts with.
            bool.TryParse(e.Attribute(CreateAttribute), out create);

            bool read;
            bool.TryParse(e.Attribute(ReadAttribute), out read);

            bool update;
            bool.TryParse(e.Attribute(UpdateAttribute), out update);

            bool delete;
            bool.TryParse(e.Attribute(DeleteAttribute), out delete);

            Create = create;
            Read = read;
            Update = update;
            Delete = delete;
        }

        /// <summary>
        /// Create an xml element from the permission
        /// </summary>
        /// <returns></returns>
        public override SecurityElement ToXml()
        {
            var result = base.ToXml();
            // bool.ToString writes "True" or "False", which bool.TryParse accepts, so FromXml
            // restores the same values.
            result.AddAttribute(CreateAttribute, Create.ToString());
            result.AddAttribute(ReadAttribute, Read.ToString());
            result.AddAttribute(UpdateAttribute, Update.ToString());
            result.AddAttribute(DeleteAttribute, Delete.ToString());
            return result;
        }
        #endregion
    }
}
