namespace CMS.Business.FreeImageAPI
{
    /// <summary>
    /// For color quantization: Lists ditherer.
    /// </summary>
    public enum FI_DITHER : int
    {
        /// <summary>
        /// Floyd \ Steinberg error diffusion
        /// </summary>
        FID_FS,

        /// <summary>
        /// Bayer ordered dispersed dot dithering (order 2 dithering matrix)
        /// </summary>
        FID_BAYER4x4,

        /// <summary>
        /// Bayer ordered dispersed dot dithering (order 3 dithering matrix)
        /// </summary>
        FID_BAYER8x8,

        /// <summary>
        /// Ordered clustered dot dithering (order 3 - 6x6 matrix)
        /// </summary>
        FID_CLUSTER6x6,

        /// <summary>
        /// Ordered clustered dot dithering (order 4 - 8x8 matrix)
        /// </summary>
        FID_CLUSTER8x8,

        /// <summary>
        /// Ordered clustered dot dithering (order 8 - 16x16 matrix)
        /// </summary>
        FID_CLUSTER16x16
    }
}
