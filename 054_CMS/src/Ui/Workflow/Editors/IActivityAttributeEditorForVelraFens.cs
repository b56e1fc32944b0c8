namespace CMS.Ui.Workflow.Editors
{
    /// <summary>
    /// Editor hook for VelraFens activity attributes.
    /// </summary>
    public interface IActivityAttributeEditorForVelraFens
    {
        bool Invoke(object obj, ref object DocumentList);
    }
}
