namespace CMS.Business.Util
{
    //! This is used to mark an info object with UI context information.
    public interface IInfoPreview
    {
        //! Indicates that the VersionControl type should display a snapshot
        bool IsPreview { get; set; }
    }
}
