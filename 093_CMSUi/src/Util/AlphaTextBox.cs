namespace CMS.Ui.Util
{
    /// <summary>
    /// A text box that keeps only the letters a-z and A-Z (AllowTextBox drops every other character).
    /// </summary>
    public class AlphaTextBox : AllowTextBox
    {
        public AlphaTextBox()
        {
            allow = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ".ToCharArray();
        }
    }
}
