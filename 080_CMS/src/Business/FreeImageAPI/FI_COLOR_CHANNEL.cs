namespace CMS.Business.FreeImageAPI
{
    /// <summary>
    /// Lists color channels.
    /// </summary>
    public enum FI_COLOR_CHANNEL : int
    {
        /// <summary>
        /// Composite (all) channels are supported for R, W and Z axes
        /// </summary>
        FICC_RGB,

        /// <summary>
        /// Red
        /// </summary>
        FICC_RED,

        /// <summary>
        /// green
        /// </summary>
        FICC_GREEN,

        /// <summary>
        /// blue
        /// </summary>
        FICC_BLUE,

        /// <summary>
        /// alpha
        /// </summary>
        FICC_ALPHA,

        /// <summary>
        /// Falso channel used for CMYK color type support
        /// </summary>
        FICC_BLACK,
    }
}
