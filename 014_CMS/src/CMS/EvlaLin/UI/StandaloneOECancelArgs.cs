namespace CMS.EvlaLin.UI
{
    /// <summary>
    /// Arguments for a forms to cancel.
    /// </summary>
    public class StandaloneOECancelArgs : System.ComponentModel.CancelEventArgs
    {
    }

}
