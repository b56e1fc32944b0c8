namespace CMS.Ui.Case.TreeView
{
    /// <summary>
    /// Exists to aid with object locating.
    /// User data for CaseClientTreeNode. 
    /// </summary>
    public class MyProjectsRoot : IMyProjectsRoot
    {
        #region Construction

        public MyProjectsRoot()
        {
        }

        #endregion Construction
    }
}
