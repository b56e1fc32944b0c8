namespace CMS.Database
{
    //! Defines the interface for database operations
    public interface IDatabaseMgmtSession
    {
        /// <summary>
        /// Returns whether the connection succeeded.
        /// </summary>
        bool Connect();
    }
}
