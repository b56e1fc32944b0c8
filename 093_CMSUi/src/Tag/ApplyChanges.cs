/*
 * Choice between applying a change to all targets or doing nothing.
 */
namespace CMS.Ui.Tag
{
    public enum ApplyChanges
    {
        ApplyToAll,
        DoNothing
    }
}
