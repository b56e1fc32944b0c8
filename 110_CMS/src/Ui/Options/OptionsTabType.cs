namespace CMS.Ui.Options
{
    /// <summary>
    /// The kinds of options tab; the Options window shows the tabs in this order, and tabs of one
    /// kind by name.
    /// </summary>
    public enum OptionsTabType
    {
        General,
        GENERAL,
        GeneralType,
        USER,
        Options,
        Disk,
        BookletOptions,
        Advanced,
        ALL_USERS,
        Integration,
        PLUGIN,
        MACHINECONFIGSECTION,
        System,
        SystemOptionsTab,
        Admin,
        SuperUser
    }
}
