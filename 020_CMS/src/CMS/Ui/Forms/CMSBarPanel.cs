namespace CMS.Ui.Forms
{
    /// <summary>
    /// The base of the form panel that a bar button (CMSBarButton.CMSBarPanel) stands for.
    /// </summary>
    public class CMSBarPanel : CMSPanel
    {
    }
}
