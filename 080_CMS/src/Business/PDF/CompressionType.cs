/*
 * Lists compression kinds with explicit values that are not contiguous: 6 is unused and PackBits
 * is 32773.
 */
namespace CMS.Business.PDF
{
    public enum CompressionType
    {
        COMPRESSION_NONE = 1,
        COMPRESSION_CCITTRLE = 2,
        COMPRESSION_CCITTFAX3 = 3,
        COMPRESSION_CCITTFAX4 = 4,
        COMPRESSION_LZW = 5,
        COMPRESSION_JPEG = 7,
        COMPRESSION_PACKBITS = 32773
    }
}
