namespace CMS.Ui.Case.TreeView
{
    /// <summary>
    /// Marks the user data of a "My Projects" root node, so the viewers show the root's menu.
    /// </summary>
    public interface IMyProjectsRoot
    {
    }
}
