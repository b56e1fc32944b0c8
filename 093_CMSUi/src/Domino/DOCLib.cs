/*
 * Declares a small COM interop surface for a document database library: an embedding-kind enum and
 * interfaces for a session, a document, a plain item and a rich-text item. Each interface is bound
 * to its COM counterpart through its Guid attribute. Members are reached by the listed dispatch
 * IDs, and string arguments and results are marshaled as BSTRs. A session hands out a
 * NotesDatabase. A document creates rich-text items and replaces item values, then is saved. A
 * rich-text item embeds objects using the EMBED_TYPE values.
 */
namespace Domino
{
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// These numeric values are passed unchanged across the COM boundary, so they must keep
    /// matching the library's own constants.
    /// </summary>
    [TypeIdentifier("29131520-2eed-1069-bf5d-00dd011186b7", "Domino.EMBED_TYPE")]
    public enum EMBED_TYPE
    {
        EMBED_OBJECTLINK = 0x5ac,
        EMBED_OBJECT = 0x5ad,
        EMBED_ATTACHMENT = 0x5ae
    }

    /// <summary>
    /// DefaultMember names UniversalID, which also carries DispId 0, so a late-bound default read
    /// of a document returns its universal ID.
    /// </summary>
    [ComImport, DefaultMember("UniversalID"), Guid("29131567-2EED-1069-BF5D-00DD011186B7"), TypeIdentifier]
    public interface IDocument
    {
        /// <summary>
        /// Read-only; only a getter is declared.
        /// </summary>
        [DispId(0x60020019)]
        string NotesURL { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x60020019), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0)]
        string UniversalID { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0), MethodImpl(MethodImplOptions.InternalCall)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(0), MethodImpl(MethodImplOptions.InternalCall)] set; }
        [return: MarshalAs(UnmanagedType.Interface)] [DispId(0x6002002e), MethodImpl(MethodImplOptions.InternalCall)]
        NotesRichTextItem CreateRichTextItem([In, MarshalAs(UnmanagedType.BStr)] string pName);
        /// <summary>
        /// Value is marshaled as a VARIANT, so any COM-compatible value can be passed; the result
        /// is the created or replaced item.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)] [DispId(0x6002003a), MethodImpl(MethodImplOptions.InternalCall)]
        NotesItem ReplaceItemValue([In, MarshalAs(UnmanagedType.BStr)] string pName, [MarshalAs(UnmanagedType.Struct), In] object Value);
        /// <summary>
        /// The first two flags must always be supplied, and bMarkread defaults to false when
        /// omitted.
        /// </summary>
        [DispId(0x6002003b), MethodImpl(MethodImplOptions.InternalCall)]
        bool Save([In] bool bForce, [In] bool bMakeresponse, [In] bool bMarkread = false);
    }

    [ComImport, Guid("2913156B-2EED-1069-BF5D-00DD011186B7"), DefaultMember("Name"), TypeIdentifier]
    public interface IItem
    {
        [DispId(0)]
        string Name { [MethodImpl(MethodImplOptions.InternalCall), DispId(0)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    }

    /// <summary>
    /// Name is declared again here with new, because a ComImport interface takes its slots only
    /// from the members it declares itself.
    /// </summary>
    [ComImport, Guid("29131574-2EED-1069-BF5D-00DD011186B7"), DefaultMember("Name"), TypeIdentifier]
    public interface IRichTextItem : IItem
    {
        [DispId(0)]
        new string Name { [MethodImpl(MethodImplOptions.InternalCall), DispId(0)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// pName is optional; lType selects link, object or attachment embedding through
        /// EMBED_TYPE.
        /// </summary>
        [DispId(0x60030009), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)]
        NotesEmbeddedObject EmbedObject([In] EMBED_TYPE lType, [In, MarshalAs(UnmanagedType.BStr)] string pClass, [In, MarshalAs(UnmanagedType.BStr)] string pSource, [In, MarshalAs(UnmanagedType.BStr)] string pName = "");
    }

    /// <summary>
    /// UserName carries DispId 0 and is the default member, so a late-bound default read of a
    /// session yields the user name.
    /// </summary>
    [ComImport, DefaultMember("UserName"), Guid("29131578-2EED-1069-BF5D-00DD011186B7"), TypeIdentifier]
    public interface ISession
    {
        [DispId(0)]
        string UserName { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0), MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// bCreateonfail defaults to true when the caller omits it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020021)]
        NotesDatabase GetDatabase([In, MarshalAs(UnmanagedType.BStr)] string pServer, [In, MarshalAs(UnmanagedType.BStr)] string pFile, [In] bool bCreateonfail = true);
        /// <summary>
        /// Declared void without PreserveSig, so a failing HRESULT surfaces as a COMException and
        /// not as a return value.
        /// </summary>
        [DispId(0x60020025), MethodImpl(MethodImplOptions.InternalCall)]
        void Initialize([In, MarshalAs(UnmanagedType.BStr)] string pPassword = "");
    }
}
