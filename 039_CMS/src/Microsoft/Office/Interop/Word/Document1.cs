/*
 * Declares, for COM interop with Word, the export, open-format and save enums plus a few members
 * of the _Application, _Document and Documents interfaces: names, the open documents, opening a
 * file, activating, exporting to a fixed format, closing and quitting. TypeIdentifier marks each
 * as an embedded type matched to equivalents by GUID and name, and each member's DispId is the
 * dispatch id Word knows it by.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    /// <summary>
    /// Implicit numbering gives 0, 1 and 2; ExportAsFixedFormat's CreateBookmarks defaults to the
    /// first.
    /// </summary>
    [TypeIdentifier("00020905-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Word.WdExportCreateBookmarks")]
    public enum WdExportCreateBookmarks
    {
        wdExportCreateNoBookmarks,
        wdExportCreateHeadingBookmarks,
        wdExportCreateWordBookmarks
    }

    /// <summary>
    /// PDF is fixed at 17, so XPS follows as 18.
    /// </summary>
    [TypeIdentifier("00020905-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Word.WdExportFormat")]
    public enum WdExportFormat
    {
        wdExportFormatPDF = 17,
        wdExportFormatXPS
    }

    /// <summary>
    /// Content is 0 and markup is 7; ExportAsFixedFormat's Item defaults to content.
    /// </summary>
    [TypeIdentifier("00020905-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Word.WdExportItem")]
    public enum WdExportItem
    {
        wdExportDocumentContent,
        wdExportDocumentWithMarkup = 7
    }

    /// <summary>
    /// Print is 0 and on-screen 1; print is the default OptimizeFor.
    /// </summary>
    [TypeIdentifier("00020905-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Word.WdExportOptimizeFor")]
    public enum WdExportOptimizeFor
    {
        wdExportOptimizeForPrint,
        wdExportOptimizeForOnScreen
    }

    /// <summary>
    /// Values run 0 to 3; the default Range is the whole document.
    /// </summary>
    [TypeIdentifier("00020905-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Word.WdExportRange")]
    public enum WdExportRange
    {
        wdExportAllDocument,
        wdExportSelection,
        wdExportCurrentPage,
        wdExportFromTo
    }

    /// <summary>
    /// Numbering resumes after each explicit value: Auto 0 to UnicodeText 5, EncodedText also 5,
    /// AllWord 6 to XMLTemplateMacroEnabled 12, Document97 and Template97 reuse 1 and 2,
    /// AllWordTemplates 13, then the Serialized members and OpenDocumentText 14 to 18. Names
    /// sharing a value are aliases, so turning such a value back into a name can give either.
    /// </summary>
    [TypeIdentifier("00020905-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Word.WdOpenFormat")]
    public enum WdOpenFormat
    {
        wdOpenFormatAuto,
        wdOpenFormatDocument,
        wdOpenFormatTemplate,
        wdOpenFormatRTF,
        wdOpenFormatText,
        wdOpenFormatUnicodeText,
        wdOpenFormatEncodedText = 5,
        wdOpenFormatAllWord,
        wdOpenFormatWebPages,
        wdOpenFormatXML,
        wdOpenFormatXMLDocument,
        wdOpenFormatXMLDocumentMacroEnabled,
        wdOpenFormatXMLTemplate,
        wdOpenFormatXMLTemplateMacroEnabled,
        wdOpenFormatDocument97 = 1,
        wdOpenFormatTemplate97 = 2,
        wdOpenFormatAllWordTemplates = 13,
        wdOpenFormatXMLDocumentSerialized,
        wdOpenFormatXMLDocumentMacroEnabledSerialized,
        wdOpenFormatXMLTemplateSerialized,
        wdOpenFormatXMLTemplateMacroEnabledSerialized,
        wdOpenFormatOpenDocumentText
    }

    /// <summary>
    /// Not saving is 0, saving -1 and prompting -2; these suit the SaveChanges argument of Close or
    /// Quit.
    /// </summary>
    [TypeIdentifier("00020905-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Word.WdSaveOptions")]
    public enum WdSaveOptions
    {
        wdDoNotSaveChanges,
        wdSaveChanges = -1,
        wdPromptToSaveChanges = -2
    }

    /// <summary>
    /// ComImport with this Guid makes the interface a managed view of a COM interface;
    /// DefaultMember and DispId 0 both mark Name as its default member.
    /// </summary>
    [TypeIdentifier]
    [Guid("00020970-0000-0000-C000-000000000046")]
    [DefaultMember("Name")]
    [ComImport]
    public interface _Application
    {
        [DispId(0)]
        string Name
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Returned as a COM interface pointer, marshaled to the Documents interface on which Open
        /// is called.
        /// </summary>
        [DispId(6)]
        Documents Documents
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(6)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Each ref object is marshaled as a VARIANT; an omitted optional one is passed as
        /// Type.Missing so Word applies its own default.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1105)]
        void Quit([In] [Optional] [MarshalAs(UnmanagedType.Struct)] ref object SaveChanges, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] ref object OriginalFormat, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] ref object RouteDocument);
    }

    [TypeIdentifier]
    [Guid("0002096B-0000-0000-C000-000000000046")]
    [DefaultMember("Name")]
    [ComImport]
    public interface _Document
    {
        [DispId(0)]
        string Name
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Shares DispId 1105 with Quit, since dispatch ids only need to be unique within one
        /// interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1105)]
        void Close([In] [Optional] [MarshalAs(UnmanagedType.Struct)] ref object SaveChanges, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] ref object OriginalFormat, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] ref object RouteDocument);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(113)]
        void Activate();

        /// <summary>
        /// Only OutputFileName and ExportFormat are required; a call with a path and
        /// wdExportFormatPDF (17) alone exports the whole document for print, From 1 To 1, content
        /// only, without bookmarks, keeping IRM, tagging structure and bitmapping missing fonts.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(552)]
        void ExportAsFixedFormat([In] [MarshalAs(UnmanagedType.BStr)] string OutputFileName, [In] WdExportFormat ExportFormat, [In] [Optional] [DefaultParameterValue(false)] bool OpenAfterExport, [In] [Optional] [DefaultParameterValue(WdExportOptimizeFor.wdExportOptimizeForPrint)] WdExportOptimizeFor OptimizeFor, [In] [Optional] [DefaultParameterValue(WdExportRange.wdExportAllDocument)] WdExportRange Range, [In] [Optional] [DefaultParameterValue(1)] int From, [In] [Optional] [DefaultParameterValue(1)] int To, [In] [Optional] [DefaultParameterValue(WdExportItem.wdExportDocumentContent)] WdExportItem Item, [In] [Optional] [DefaultParameterValue(false)] bool IncludeDocProps, [In] [Optional] [DefaultParameterValue(true)] bool KeepIRM, [In] [Optional] [DefaultParameterValue(WdExportCreateBookmarks.wdExportCreateNoBookmarks)] WdExportCreateBookmarks CreateBookmarks, [In] [Optional] [DefaultParameterValue(true)] bool DocStructureTags, [In] [Optional] [DefaultParameterValue(true)] bool BitmapMissingFonts, [In] [Optional] [DefaultParameterValue(false)] bool UseISO19005_1, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] ref object FixedFormatExtClassPtr);
    }

    [TypeIdentifier]
    [Guid("0002096C-0000-0000-C000-000000000046")]
    [DefaultMember("Item")]
    [ComImport]
    public interface Documents : IEnumerable
    {
        /// <summary>
        /// Only FileName is required; every argument is a VARIANT passed by ref, and the result is
        /// marshaled as a COM interface pointer to a Document.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(19)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Document Open([In] [MarshalAs(UnmanagedType.Struct)] ref object FileName, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] ref object ConfirmConversions, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] ref object ReadOnly, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] ref object AddToRecentFiles, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] ref object PasswordDocument, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] ref object PasswordTemplate, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] ref object Revert, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] ref object WritePasswordDocument, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] ref object WritePasswordTemplate, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] ref object Format, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] ref object Encoding, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] ref object Visible, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] ref object OpenAndRepair, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] ref object DocumentDirection, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] ref object NoEncodingDialog, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] ref object XMLTransform);
    }
}
