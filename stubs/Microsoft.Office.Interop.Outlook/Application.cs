// Stand-in for Microsoft.Office.Interop.Outlook (Outlook's interop types). Outlook is a host that is not
// here, so this is a plain stand-in with no COM: the types and members the code calls, and an application
// class that cannot start, as on a machine without Outlook installed (class not registered). Everything
// else is reached only through a running Outlook.
using System;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook
{
    public interface _Application
    {
        NameSpace GetNamespace(string type);

        object CreateItem(OlItemType itemType);

        object CreateItemFromTemplate(string templatePath, object inFolder);

        void Quit();
    }

    /// <summary>Outlook's application; <c>new Application()</c> creates an <see cref="ApplicationClass"/>.</summary>
    [ComImport, Guid("3F8E6D2A-58C1-4B3E-9C0B-7A4D21E5B6F1"), CoClass(typeof(ApplicationClass))]
    public interface Application : _Application
    {
    }

    /// <summary>Starting Outlook fails here: it is not installed.</summary>
    public class ApplicationClass : Application
    {
        private const int ClassNotRegistered = unchecked((int)0x80040154);

        public ApplicationClass()
        {
            throw NotInstalled();
        }

        public NameSpace GetNamespace(string type)
        {
            throw NotInstalled();
        }

        public object CreateItem(OlItemType itemType)
        {
            throw NotInstalled();
        }

        public object CreateItemFromTemplate(string templatePath, object inFolder)
        {
            throw NotInstalled();
        }

        public void Quit()
        {
            throw NotInstalled();
        }

        private static COMException NotInstalled()
        {
            return new COMException("Outlook is not installed on this machine (class not registered).", ClassNotRegistered);
        }
    }
}
