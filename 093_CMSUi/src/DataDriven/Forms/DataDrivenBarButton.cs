namespace CMS.Ui.DataDriven.Forms
{
    /// <summary>
    /// One entry of a DataDrivenBarPanel's side bar: its caption, the object it stands for (Tag) and
    /// the panel shown while it is selected.
    /// </summary>
    public class DataDrivenBarButton
    {
        public string Text { get; set; }

        public object Tag { get; set; }

        public DataDrivenPanel UiControl { get; set; }
    }
}
