// Stand-in for Enterprise Library's Exception Handling block
// (Microsoft.Practices.EnterpriseLibrary.ExceptionHandling): runs an exception through the policy
// that the "exceptionHandling" section names:
//   <exceptionHandling><exceptionPolicies><add name="Default Policy"><exceptionTypes>
//     <add type="System.Exception, mscorlib" postHandlingAction="None|NotifyRethrow|ThrowNewException">
//       <exceptionHandlers><add type="...LoggingExceptionHandler|WrapHandler|ReplaceHandler" .../>
// A logging handler (logCategory, title, formatterType) writes the formatted exception to the
// program's trace listeners under its category; a wrap or replace handler (wrapExceptionType or
// replaceExceptionType, exceptionMessage) hands a new exception to the next handler.
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;

namespace Microsoft.Practices.EnterpriseLibrary.ExceptionHandling
{
    public static class ExceptionPolicy
    {
        /// <summary>
        /// Handles the exception by the entry of the policy for its type or the nearest base type.
        /// Returns true when the caller should rethrow (NotifyRethrow, or no entry for the type),
        /// false for None; throws the handlers' last exception for ThrowNewException.
        /// </summary>
        public static bool HandleException(Exception exceptionToHandle, string policyName)
        {
            XmlElement settings = ConfigurationSourceFactory.Create().GetSection("exceptionHandling") as XmlElement;
            XmlElement policy = settings == null ? null : Children(settings, "exceptionPolicies/add").FirstOrDefault(p => p.GetAttribute("name") == policyName);
            if (policy == null)
            {
                throw new ConfigurationErrorsException("No exception policy named '" + policyName + "' is configured.");
            }
            XmlElement entry = null;
            for (Type type = exceptionToHandle.GetType(); type != null && entry == null; type = type.BaseType)
            {
                entry = Children(policy, "exceptionTypes/add").FirstOrDefault(e => Type.GetType(e.GetAttribute("type"), true) == type);
            }
            if (entry == null)
            {
                return true;
            }
            Exception handled = exceptionToHandle;
            foreach (XmlElement handler in Children(entry, "exceptionHandlers/add"))
            {
                handled = Handle(handler, handled);
            }
            switch (entry.GetAttribute("postHandlingAction"))
            {
                case "None":
                    return false;
                case "ThrowNewException":
                    throw handled;
                default:
                    return true;
            }
        }

        private static XmlElement[] Children(XmlElement parent, string path)
        {
            return parent.SelectNodes(path).OfType<XmlElement>().ToArray();
        }

        private static Exception Handle(XmlElement handler, Exception exception)
        {
            string typeName = handler.GetAttribute("type").Split(',')[0];
            switch (typeName.Substring(typeName.LastIndexOf('.') + 1))
            {
                case "LoggingExceptionHandler":
                    StringWriter writer = new StringWriter();
                    string formatterType = handler.GetAttribute("formatterType");
                    Type formatter = formatterType.Length == 0 ? typeof(TextExceptionFormatter) : Type.GetType(formatterType, true);
                    ((TextExceptionFormatter)Activator.CreateInstance(formatter, writer, exception)).Format();
                    string category = handler.GetAttribute("logCategory");
                    Trace.WriteLine(handler.GetAttribute("title") + Environment.NewLine + writer, category.Length == 0 ? "ExceptionHandling" : category);
                    return exception;
                case "WrapHandler":
                    return (Exception)Activator.CreateInstance(Type.GetType(handler.GetAttribute("wrapExceptionType"), true), handler.GetAttribute("exceptionMessage"), exception);
                case "ReplaceHandler":
                    return (Exception)Activator.CreateInstance(Type.GetType(handler.GetAttribute("replaceExceptionType"), true), handler.GetAttribute("exceptionMessage"));
                default:
                    throw new ConfigurationErrorsException("Unknown exception handler '" + handler.GetAttribute("type") + "'.");
            }
        }
    }

    /// <summary>Writes an exception and its inner exceptions as text.</summary>
    public class TextExceptionFormatter
    {
        private readonly TextWriter writer;
        private readonly Exception exception;

        public TextExceptionFormatter(TextWriter writer, Exception exception)
        {
            this.writer = writer;
            this.exception = exception;
        }

        public void Format()
        {
            WriteException(exception, null);
        }

        /// <summary>Writes one exception, then its inner exception with this one as the outer.</summary>
        protected virtual void WriteException(Exception exceptionToFormat, Exception outerException)
        {
            if (outerException != null)
            {
                writer.WriteLine("Inner Exception");
            }
            writer.WriteLine("Type : " + exceptionToFormat.GetType().FullName);
            writer.WriteLine("Message : " + exceptionToFormat.Message);
            writer.WriteLine("Stack Trace : " + exceptionToFormat.StackTrace);
            if (exceptionToFormat.InnerException != null)
            {
                WriteException(exceptionToFormat.InnerException, exceptionToFormat);
            }
        }
    }
}
