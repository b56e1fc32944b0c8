namespace CMS.Oyez.Shared
{
    /// <summary>
    /// One form of the Oyez catalogue: the form name Oyez opens it by, its description, its
    /// library (group) and subgroup.
    /// </summary>
    public class OyezFormsPrecedent
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string Group { get; set; }
        public string FormName { get; set; }
        public string SubGroup { get; set; }

        public OyezFormsPrecedent(string name, string description, string group, string formName, string subGroup)
        {
            this.Name = name;
            this.Description = description;
            this.Group = group;
            this.FormName = formName;
            this.SubGroup = subGroup;
        }
    }
}
