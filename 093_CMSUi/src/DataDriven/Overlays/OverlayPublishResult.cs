/*
 * Carries a publish outcome as a success flag plus a message.
 */
namespace CMS.Ui.DataDriven.Overlays
{
  public class OverlayPublishResult
  {
    public bool Success { get; set; }
    public string Message { get; set; }
  }
}
