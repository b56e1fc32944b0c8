/*
 * One log entry: ID, date, message text and a tag.
 */
using System;
namespace CMS.Logging.DB
{
    public interface IOELogMessage
    {
        int ID { get; set; }
        DateTime Date { get; set; }
        String Message { get; set; }
        string Tag { get; set; }
    }
}
