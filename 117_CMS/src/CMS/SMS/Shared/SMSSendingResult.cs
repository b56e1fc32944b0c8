/*
 * Holds the result of an SMS send, whether it was sent and its result data, set once in the
 * constructor.
 */
namespace CMS.SMS.Shared
{
    public class SMSSendingResult
    {
        public static readonly string Unknown = "Unknown";

        public string ResultData { get; private set; }
        public bool Sent { get; private set; }


        public SMSSendingResult(bool sent, string resultData)
        {
            Sent = sent;
            ResultData = resultData;
        }
    }
}
