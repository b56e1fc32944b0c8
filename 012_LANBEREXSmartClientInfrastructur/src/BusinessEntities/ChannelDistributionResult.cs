/*
 * Outcome of distributing through one channel: a success flag and a message, both fixed when the
 * object is built.
 */
namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    public class ChannelDistributionResult
    {
        /// <summary>
        /// The parameterless form means success with a null message.
        /// </summary>
        public ChannelDistributionResult()
        {
            Success = true;
        }

        public ChannelDistributionResult(bool success, string message)
        {
            Success = success;
            Message = message;
        }

        public bool Success { get; private set; }

        public string Message { get; private set; }
    }
}
