using CMS.Config;
using System;
using System.Collections;
using System.Runtime.Remoting;

namespace CMS.Business.Util
{
    /// <summary>
    /// Abstract class for an iterator.  Iterators should not be implemented directly from this class
    /// but should extend this class.
    /// </summary>
    public abstract class IteratorBase : MarshalByRefObject, IIterator
    {
        /// <summary>
        /// A vanailla ArrayList that holds objects to be iterated.
        /// </summary>
        protected ArrayList list = null;
        /// <summary>
        /// A viarable that remembers where the iterator is in the list.
        /// </summary>
        private int cursor = -1;

        /// <summary>
        /// Count total elements in iterator
        /// </summary>
        public int Count
        {
            get
            {
                return list !=null ? list.Count : 0;
            }
        }

        /// <summary>
        /// Base Constructor
        /// </summary>
        public IteratorBase(ArrayList list)
        {
            // The list is held, not copied, and Release clears it, so the caller's list is emptied
            // once iteration finishes.
            this.list = list;
            cursor = 0;
        }

        /// <summary>
        /// Create Remoting Object reference - default behavior copied into CustomRemotingObjRef
        /// </summary>
        public override ObjRef CreateObjRef(Type requestedType)
        {
            // Custom references are the default. Setting cms.remoting.customobjref to false falls
            // back to the standard remoting behaviour.
            if (CMSConfigurationSettings.GetConfigBoolean("cms.remoting.customobjref", true))
            {
                return new CustomRemotingObjRef(this, requestedType);
            }
            else
            {
                return base.CreateObjRef(requestedType);
            }
        }
        /// <summary>
        /// Gets the next howMany items in from the list.
        /// The iterator can only go forward.
        /// when the cursor gets to the end of the list, it releases.
        /// </summary>
        /// <param name="howMany">
        /// an int that is the number of elements to return from the list.
        /// <example> If there are 10 items in the list, and in one iteration 
        /// 7 are taken then 3 are taken - no more items will be taken after that.</example>
        /// </param>
        /// <returns>
        /// an ArrayList of the next howMany items.
        /// If howMany is greater than the number of items in the list, it returns 
        /// the rest of the items in the list.
        /// </returns>
        public ArrayList GetNext(int howMany)
        {
            if (list == null)
            {
                return new ArrayList(0);
            }
            ArrayList retList = null;
            try
            {
                // cursor is never -1 after construction, so this check in practice catches a zero
                // or negative howMany, which returns an empty list.
                if (cursor == -1 || howMany < 1)
                {
                    return new ArrayList();
                }
                int size = howMany;
                // Clamps the batch to what is left. For example, 10 items with cursor 7 and
                // howMany 7 give size 3.
                if ((cursor + howMany) > list.Count)
                {
                    size = (list.Count - cursor);
                }
                retList = new ArrayList();
                for (int i = 0; i < size; i++)
                {
                    retList.Add(list[cursor++]);
                }
                // Reaching the end releases the list, and later calls then return empty through
                // the null check above. An empty source list is released on the first call.
                if (cursor == list.Count)
                {
                    Release();
                }
            }
            catch (Exception ex)
            {
                // After an exception the result is null if it happened before retList was built,
                // otherwise the items copied so far.
                CMSLogger.Logger.Error(ex);
            }
            return retList;
        }

        /// <summary>
        /// Release releases the resources that the iterator is using.
        /// <example> This method takes a list that may be thousends elements
        /// long and sets it to null.</example>
        /// </summary>
        public void Release()
        {
            if (list != null)
            {
                list.Clear();
                list = null;
            }
        }
    }
}
