namespace CMS.Business.RTF.Word
{
    /// <summary>
    /// Describes the way to align the content of an element in Word.
    /// </summary>
    public enum WordTextAlign
    {
        /// <summary>
        /// Align the content of an element to the left.
        /// </summary>
        Left,
        /// <summary>
        /// Align the content of an element to the center.
        /// </summary>
        Center,
        /// <summary>
        /// Align the content of an element to the right.
        /// </summary>
        Right,
        /// <summary>
        /// Aligns the content of an element so that the right and left sides of the content align with the margins of the box.
        /// </summary>
        Justified,
    }
}
