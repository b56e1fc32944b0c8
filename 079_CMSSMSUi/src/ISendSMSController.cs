namespace CMS.SMS.Ui
{
    /// <summary>
    /// Drives an ISendSMSView: it binds itself to the view when it is made.
    /// </summary>
    public interface ISendSMSController
    {
    }
}
