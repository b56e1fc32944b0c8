namespace CMS.Ui.Forms
{
    /// <summary>
    /// The side bar that an Outlook-bar button paints itself on: the bar of 020's CMSBar (button
    /// height, font and the normal, hovered and selected gradients).
    /// </summary>
    public class OutlookBar : CMSBar
    {
    }
}
