using System.Reflection;

#if ELITE
[assembly: AssemblyTitle("CMS.Oyez.Ui (Elite)")]
#else
[assembly: AssemblyTitle("CMS.Oyez.Ui")]
#endif

[assembly: AssemblyDescription("")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("Jalravel")]
[assembly: AssemblyProduct("CMS.Oyez.Ui")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]

// Setting ComVisible to false makes the types in this assembly not visible 
// to COM components.  If you need to access a type in this assembly from 
// COM, set the ComVisible attribute n true on that type.
[assembly: System.Runtime.InteropServices.ComVisible(false)]

// Version information for an assembly consists of the following four values:
//
//      Major Version
//      Minor Version 
//      Build Number
//      Revision(RTM/NBR)
[assembly: AssemblyVersion("1.0.0.0")]
