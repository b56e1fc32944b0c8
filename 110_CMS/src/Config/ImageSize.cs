namespace CMS.Config
{
    /// <summary>
    /// Sizes of the client's images; a member's name is the suffix of the image resource's key.
    /// </summary>
    public enum ImageSize
    {
        _32x32
    }
}
