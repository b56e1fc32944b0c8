namespace CMS.Ui.Forms
{
    /// <summary>
    /// Marks the options panel of a diary section (the panel a diary button's CreateOptionsPanel gives).
    /// </summary>
    public interface IDiaryOptionsView
    {
    }
}
