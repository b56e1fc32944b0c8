namespace CMS.Business.FreeImageAPI
{
    /// <summary>
    /// Lists the supported color quantization algorithms.
    /// </summary>
    public enum FI_QUANTIZE : int
    {
        /// <summary>
        /// WuQuant color quantization algorithm
        /// </summary>
        FIQ_WUQUANT,

        /// <summary>
        /// NeuQuant neural-net color quantization algorithm
        /// </summary>
        FIQ_NNQUANT,
    }
}
