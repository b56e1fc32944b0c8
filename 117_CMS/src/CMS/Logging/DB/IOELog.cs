namespace CMS.Logging.DB
{
    public interface IOELog
    {
        /// <summary>
        /// Name identifies the log in the session methods that take a log name.
        /// </summary>
        string Name { get;} // name of the log, eg: IncidentsAndClaims
        string DBTable { get; } // table that will be used in the database, eg: oeIncidentsAndClaimsLogs
        string Category { get; } // category of the logs, eg: Client, Incident, etc...
    }
}
