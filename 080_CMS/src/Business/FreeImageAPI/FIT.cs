namespace CMS.Business.FreeImageAPI
{
    /// <summary>
    /// Lists all FreeImage known types.
    /// </summary>
    public enum FIT : int
    {
        /// <summary>
        /// unknown type
        /// </summary>
        FIT_UNKNOWN = 0,

        /// <summary>
        /// standard image : 1-, 4-, 8-, 16-, 24-, 32-bit standard image
        /// </summary>
        FIT_BITMAP = 1,

        /// <summary>
        /// array of unsigned shorts: unsigned 16-bit image
        /// </summary>
        FIT_UINT16 = 2,

        /// <summary>
        /// array of signed shorts: signed 16-bit image
        /// </summary>
        FIT_INT16 = 3,

        /// <summary>
        /// array of unsigned longs: unsigned 32-bit image
        /// </summary>
        FIT_UINT32 = 4,

        /// <summary>
        /// array of signed longs: signed 32-bit image
        /// </summary>
        FIT_INT32 = 5,

        /// <summary>
        /// array of floats: floating point (32-bit) image
        /// </summary>
        FIT_FLOAT = 6,

        /// <summary>
        /// array of doubles: double precision floating point (64-bit) image
        /// </summary>
        FIT_DOUBLE = 7,

        /// <summary>
        /// array COMPLEX structures with 2 doubles : complex number image (64-bit)
        /// </summary>
        FIT_COMPLEX = 8
    }
}
