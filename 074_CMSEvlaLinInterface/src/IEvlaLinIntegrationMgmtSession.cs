/*
 * Session contract through which the integration raises finished-task notifications, reads
 * configuration settings by name, logs timed service calls with their error state, and asks for
 * the service's running status.
 */
using CMS.Business.Notification;

namespace CMS.EvlaLin.Interface
{
    /// <summary>
    /// The optional parameters of LogOperationCall are compiled into each caller, so a call that
    /// omits them logs a zero duration, thrown as false and a null message.
    /// </summary>
    public interface IEvlaLinIntegrationMgmtSession
    {
        /// <summary>
        /// Notify that a task was finished
        /// </summary>
        /// <param name="args"></param>
        void Notify(ObjectEventArgs args);
        /// <summary>
        /// Takes a setting name and returns its value as a string.
        /// </summary>
        string GetConfigSetting(string configName);

        /// <summary>
        /// Logged a web service call operation at the Jalravel Integration Service End.
        /// </summary>
        /// <param name="callerUserName">Callers username. You can pass null or empty values but they will be associated with a user named "Unknown User" in Jalravel's records.</param>
        /// <param name="activityName">The name of the activity/action originally performed (i.e. Schema Sync)</param>
        /// <param name="durationInMs">Amount of time consummated by the activity in milliseconds</param>
        /// <param name="thrown">Indicates if there's an error</param>
        /// <param name="errorMessage">The error message</param>
        void LogOperationCall(string callerUserName, string activityName, int durationInMs = 0, bool thrown = false, string errorMessage = null);

        /// <summary>
        /// A method that returns the jalravel integration service' status if it's in running state or not.
        /// </summary>
        /// <returns></returns>
        string GetServiceStatus();
    }
}
