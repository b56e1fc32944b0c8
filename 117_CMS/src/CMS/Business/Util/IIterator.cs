using System.Collections;

namespace CMS.Business.Util
{
    //!  Used to iterate through a set of results.
    public interface IIterator
    {
        //!  Get the next set of results.
        /*!   
              param howMany The amount of results to return.
              return An ArrayList of the next results, or an empty ArrayList if there are no more results.     
        */
        ArrayList GetNext(int howMany);

        //! Finish. Release resources as soon as possible.
        void Release();
    }
}
