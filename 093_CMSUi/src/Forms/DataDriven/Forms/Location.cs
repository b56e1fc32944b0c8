namespace CMS.Ui.Forms.DataDriven.Forms
{
    /// <summary>
    /// Where a dragged field is dropped on a designer cell: beside it (Left, Right) or above or below it.
    /// A row takes a drop above or below as Top or Bottom, so those name the same places.
    /// </summary>
    public enum Location
    {
        None,
        Left,
        Right,
        Above,
        Below,
        Top = Above,
        Bottom = Below
    }
}
