using System;
using System.IO;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

namespace LANBEREX.SmartClient.Infrastructure.Library.EntLib
{
    /// <summary>
    /// Flattens EventTopicException tree.
    /// </summary>
    public class EventTopicExceptionFormatter : TextExceptionFormatter
    {
        public EventTopicExceptionFormatter(TextWriter writer, Exception exception) : base(writer, exception){}

        /// <summary>
        /// For an EventTopicException, writes nothing of its own: output comes only from the exceptions wrapped in it,
        /// each written at top level with no outer exception. Other exceptions are written as usual.
        /// </summary>
        protected override void WriteException(Exception exceptionToFormat, Exception outerException)
        {
            EventTopicException ex = exceptionToFormat as EventTopicException;
            if (ex != null)
            {
                foreach (Exception exception in ex.Exceptions)
                {
                    base.WriteException(exception, null);
                }
            }
            else
            {
                base.WriteException(exceptionToFormat, outerException);
            }
        }
    }
}
