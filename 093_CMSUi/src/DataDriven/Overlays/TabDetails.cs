/*
 * Names a tab. HasDisplayName is true only when DisplayName differs from Name by ordinal string
 * comparison.
 */
namespace CMS.Ui.DataDriven.Overlays
{
  public class TabDetails
  {
    public string Name { get; set; }
    public string DisplayName { get; set; }

    public bool HasDisplayName
    {
      get { return DisplayName != Name; }
    }
  }
}
