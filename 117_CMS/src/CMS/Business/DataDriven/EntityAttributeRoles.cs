namespace CMS.Business.DataDriven
{
    /// <summary>
    /// Class EntityAttributeRoles Summary.
    /// </summary>
    public static class EntityAttributeRoles
    {
        /// <summary>
        /// Attribute role naming the entity id.
        /// </summary>
        public static string ID = "ID";
    }
}
