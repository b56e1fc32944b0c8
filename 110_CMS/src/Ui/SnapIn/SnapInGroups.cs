namespace CMS.Ui.SnapIn
{
    /// <summary>
    /// Named values of ISnapIn.Group, the menu section a snap-in stands in (sections follow each
    /// other by number); 1 is the section most snap-ins give.
    /// </summary>
    public enum SnapInGroups
    {
        PropertiesGroup = 1,
    }

    /// <summary>
    /// Named values of ISnapIn.Importance, a snap-in's place within its section.
    /// </summary>
    public enum SnapInImportance
    {
        Normal = 1,
    }
}
