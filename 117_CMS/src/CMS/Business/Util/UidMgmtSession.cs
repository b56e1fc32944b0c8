/*
 * Session front end for UidGenerater. Each call returns the next id from a shared generator,
 * either for the default "uid" column or for a named one, which is added to the [uid] table on
 * first use.
 */
namespace CMS.Business.Util
{
    /// <summary>
    /// Provides unique id generation from the server.
    /// </summary>
    public class UidMgmtSession : AMgmtSession
    {
        public override string Name
        {
            get { return "UidMgmtSession"; }
        }
        /// <summary>
        /// Gets the next unique id number.
        /// Uses GetUid() from UIDGenerater.
        /// </summary>
        /// <returns>The unique id number value to be assigned as the primary key
        /// for an ACase object.</returns>
        public int GetUid()
        {
            // Uses the generator for the "uid" key.
            return UidGenerater.Instance.Next;
        }

        /// <summary>
        /// Gets the next column unique id number.
        /// Uses GetUid() from UIDGenerater.
        /// </summary>
        /// <returns>The unique id number value to be assigned as the primary key
        /// for an ACase object.</returns>
        public int GetUid( string uidKey )
        {
            // The key is matched case-insensitively, so "Case" and "case" share one generator and
            // column.
            return UidGenerater.GetInstance(uidKey).Next;
        }
	}
}
