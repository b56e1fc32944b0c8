namespace CMS.Business.Util
{
    //! Defines a UID generator.  
    public interface IUidGenerator
    {
        //!  Get a unique identifier.
        /*!   
              return A unique identifier.
        */
        int GetUid();
    }
}
