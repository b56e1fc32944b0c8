namespace CMS.Business.FreeImageAPI
{
    /// <summary>
    /// For image rescale, lists scale filter types.
    /// </summary>
    public enum FI_FILTER : int
    {
        /// <summary>
        /// Box, pulse, Fourier window, 1st order (constant)
        /// </summary>
        FILTER_BOX,

        /// <summary>
        /// Mitchell &amp; Netravali's two-param cubic filter
        /// </summary>
        FILTER_BICUBIC,

        /// <summary>
        /// Bilinear filter
        /// </summary>
        FILTER_BILINEAR,

        /// <summary>
        /// 4th order (cubic) B-spline,
        /// </summary>
        FILTER_BSPLINE,

        /// <summary>
        /// Catmull-Rom spline, Overhauser spline
        /// </summary>
        FILTER_CATMULLROM,

        /// <summary>
        /// Lanczos3 filter
        /// </summary>
        FILTER_LANCZOS3
    }
}
