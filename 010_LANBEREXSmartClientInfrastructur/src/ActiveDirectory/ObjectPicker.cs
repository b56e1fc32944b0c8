using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using DevExpress.XtraEditors;

namespace LANBEREX.SmartClient.Infrastructure.Library.ActiveDirectory
{
    /// <summary>
    /// The type of directory objects to list in the Locations box
    /// </summary>
    [Flags] // the attributes are flags, and can be logical-ORed
    public enum Locations
    {
        /// <summary>
        /// No object types are selected
        /// </summary>
        None = 0,

        /// <summary>
        /// Local computer
        /// </summary>
        LocalComputer = 0x00000001,

        /// <summary>
        /// Joined domain
        /// </summary>
        JoinedDomain = 0x00000002,

        /// <summary>
        /// Enterprise domain
        /// </summary>
        EnterpriseDomain = 0x00000004,

        /// <summary>
        /// Global catalog
        /// </summary>
        GlobalCatalog = 0x00000008,

        /// <summary>
        /// External Domain
        /// </summary>
        ExternalDomain = 0x00000010,

        /// <summary>
        /// Workgroup
        /// </summary>
        Workgroup = 0x00000020,

        /// <summary>
        /// Allow selection of UPNs and down-level logon names
        /// </summary>
        UserEntered = 0x00000040,

        Domain = JoinedDomain,

        UsersContainer = JoinedDomain,

        EntireDirectory = EnterpriseDomain,

        ExternallyTrustedDomains = ExternalDomain,


        /// <summary>
        /// All locations are selected.
        /// </summary>
        All = (UserEntered
             | Workgroup
             | ExternalDomain
             | GlobalCatalog
             | EnterpriseDomain
             | JoinedDomain
             | LocalComputer)
    }

    /// <summary>
    /// The type of directory objects to list in the Objects box
    /// </summary>
    [Flags] // the attributes are flags, and can be logical-ORed
    public enum ObjectTypes
    {
        /// <summary>
        /// No object types are selected
        /// </summary>
        None = 0,

        /// <summary>
        /// Users
        /// </summary>
        Users = 0x00000001,

        /// <summary>
        /// Groups
        /// </summary>
        Groups = 0x00000002,

        /// <summary>
        /// Computers
        /// </summary>
        Computers = 0x00000004,

        /// <summary>
        /// Contacts.
        /// </summary>
        Contacts = 0x00000008,

        /// <summary>
        /// Built In Groups.
        /// </summary>
        BuiltInGroups = 0x00000010,

        /// <summary>
        /// Well Known Principals
        /// </summary>
        WellKnownPrincipals = 0x00000020,

        /// <summary>
        /// Service Accounts.
        /// </summary>
        ServiceAccounts = 0x00000040,

        /// <summary>
        /// All objecttypes are selected.
        /// </summary>
        All = (ServiceAccounts
            | WellKnownPrincipals
            | BuiltInGroups
            | Contacts
            | Computers
            | Groups
            | Users)
    }

    /// <summary>
    /// Contains information needed to calculate a scope the user has selected.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)]
    internal struct DSOP_SCOPE_INIT_INFO
    {
        /// <summary>
        /// Must be set to the marshaled size of this structure before the picker reads it.
        /// </summary>
        public uint cbSize;

        /// <summary>
        /// Scope-type bit flags; several locations can be ORed together here.
        /// </summary>
        public uint flType;
        public uint flScope;
        /// <summary>
        /// Embedded by value, so its own layout must match the native filter structure exactly.
        /// </summary>
        public DSOP_FILTER_FLAGS FilterFlags;
        /// <summary>
        /// Explicit LPWStr keeps these strings wide regardless of CharSet.Auto.
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)]
        public string pwzDcName;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string pwzADsPath;
        /// <summary>
        /// Filled in by the picker with the result of initializing this scope, not by the caller.
        /// </summary>
        public uint hr;
    }//struct DSOP_SCOPE_INIT_INFO

    /// <summary>
    /// Represents the information the dialog box returns about one selected object.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)]
    internal struct DS_SELECTION
    {
        /// <summary>
        /// Field order must match the native structure; the strings are marshaled copies of what
        /// the picker returns.
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)]
        public string pwzName;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string pwzADsPath;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string pwzClass;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string pwzUPN;
        /// <summary>
        /// Pointer-sized so the layout holds in both 32-bit and 64-bit processes.
        /// </summary>
        public nint pvarFetchedAttributes;
        public uint flScopeType;
    }//struct DS_SELECTION

    /// <summary>
    /// Specifies one or more paths that can be used to
    /// bind to an object using IADsOpenDSObject.
    /// </summary>
    [Flags()]
    public enum ADsPathsProviders
    {
        /// <summary>
        /// No flags set
        /// </summary>
        Default = 0x0000,

        /// <summary>
        /// Indicates that the WinNT ADsPath of the object is returned in the pwzADsPath member
        /// of the DS_SELECTION structure.
        /// </summary>
        WinNT = 0x0002,

        /// <summary>
        /// Indicates the LDAP ADsPath of the object is returned.
        /// </summary>
        LDAP = 0x0004,

        /// <summary>
        /// Indicates the GC ADsPath of the object is returned.
        /// </summary>
        GC = 0x0008,

        /// <summary>
        /// Indicates that a WinNT path that uses the objects' SID is returned.
        /// </summary>
        SIDPath = 0x0010,

        /// <summary>
        /// Returns builtin paths as builtin\name rather than domainname\name
        /// </summary>
        DownlevelBuiltinPath = 0x0020,

        /// <summary>
        /// Returns builtin paths as builtin\name rather than domainname\name
        /// Renamed to DownlevelBuiltinPath, which is spelled correctly.
        /// </summary>
        [Obsolete("Use DownlevelBuiltinPath instead.")]
        DownlevelBuildinPath = 0x0020
    }//enum ADsPathsProviders

    #region Structures
    /// <summary>
    /// The receiver owns the returned medium and must release it after reading from it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct STGMEDIUM
    {
        public uint tymed;
        public nint hGlobal;
        public nint pUnkForRelease;
    }
    /// <summary>
    /// Describes which clipboard format and medium GetData is asked for.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct FORMATETC
    {
        /// <summary>
        /// Holds a registered clipboard format id, such as the one for
        /// CFSTR_DSOP_DS_SELECTION_LIST.
        /// </summary>
        public int cfFormat;
        public nint ptd;
        public uint dwAspect;
        /// <summary>
        /// -1 requests all of the data rather than a single item.
        /// </summary>
        public int lindex;
        public uint tymed;
    }
    /// <summary>
    /// Values are powers of two and mirror the native aspect codes.
    /// </summary>
    enum DVASPECT
    {
        DVASPECT_CONTENT = 1,
        DVASPECT_THUMBNAIL = 2,
        DVASPECT_ICON = 4,
        DVASPECT_DOCPRINT = 8
    }
    #endregion Structures

    /// <summary>
    /// The interface for the DsObjectPicker object. Encapsulates methods that allow the creation/retrieval of an IDataObject that represent
    /// the set of selected objects, and prompting the user for the set of objects and returning those objects.
    /// </summary>
    [ComImport, Guid("0C87E64E-3B7A-11D2-B9E0-00C04FD8DBF7")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IDsObjectPicker
    {
        /// <summary>
        /// PreserveSig returns the raw HRESULT instead of throwing, so results are compared with
        /// the HRESULT constants.
        /// </summary>
        [PreserveSig()]
        int Initialize(ref DSOP_INIT_INFO pInitInfo);
        /// <summary>
        /// S_FALSE means the user cancelled, so the data object is not to be read.
        /// </summary>
        [PreserveSig()]
        int InvokeDialog(nint HWND, out IDataObject lpDataObject);
    }//interface IDsObjectPicker

    /// <summary>
    /// Provides methods that allow an application to transfer formatted data.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
    Guid("0000010e-0000-0000-C000-000000000046")]
    internal interface IDataObject
    {
        /// <summary>
        /// Declared in vtable order; every slot must stay in place even if unused, or calls land on
        /// the wrong method.
        /// </summary>
        [PreserveSig()]
        int GetData(ref FORMATETC pFormatEtc, ref STGMEDIUM b);
        /// <summary>
        /// Without PreserveSig, a failing HRESULT here is thrown as an exception.
        /// </summary>
        void GetDataHere(ref FORMATETC pFormatEtc, ref STGMEDIUM b);
        [PreserveSig()]
        int QueryGetData(nint a);
        [PreserveSig()]
        int GetCanonicalFormatEtc(nint a, nint b);
        [PreserveSig()]
        int SetData(nint a, nint b, int c);
        [PreserveSig()]
        int EnumFormatEtc(uint a, nint b);
        [PreserveSig()]
        int DAdvise(nint a, uint b, nint c, ref uint d);
        [PreserveSig()]
        int DUnadvise(uint a);
        [PreserveSig()]
        int EnumDAdvise(nint a);
    }//interface IDataObject

    /// <summary>
    /// Gets names in one format to another
    /// </summary>
    [ComImport, Guid("B1B272A3-3625-11D1-A3A4-00C04FB950DC")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    internal interface IADsNameTranslate
    {
        /// <summary>
        /// Bound through IDispatch, so these DispIds, not the declaration order, select the
        /// methods.
        /// </summary>
        [DispId(1)]
        int ChaseReferral {set;}

        /// <summary>
        /// Init or InitEx must run before Set, and Set before Get.
        /// </summary>
        [DispId(2)]
        void Init(int lnSetType, string bstrADsPath);
        
        [DispId(3)]
        void InitEx(int lnSetType, string bstrADsPath, string bstrUserID, string bstrDomain, string bstrPassword);
        
        [DispId(4)]
        void Set(int lnSetType, string bstrADsPath);
        
        [DispId(5)]
        string Get(int lnFormatType);
        
        [DispId(6)]
        void SetEx(int lnFormatType, object pVar);
        
        [DispId(7)]
        object GetEx(int lnFormatType);
    }
}
