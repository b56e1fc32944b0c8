/*
 * Declares a late-bound COM view of a WordPerfect scripting object: four enums supply numeric
 * argument codes and IWPPerfectScript exposes the operations, each dispatched by DispId through
 * IDispatch. The methods cover opening a file, moving to the top, selecting all, searching and
 * replacing text, reading the selection, saving and closing. The interface holds no state of its
 * own; whatever state the operations share lives in the COM object. Each type carries
 * TypeIdentifier, so the runtime can treat it as equivalent to a type with the same scope and
 * identifier from another assembly.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime;

namespace WordPerfect
{
/// <summary>
/// Value passed to Close: 0 is No_Close_Save and 1 is Yes_Close_Save.
/// </summary>
[TypeIdentifier("c0e30006-0004-0900-0000-c0e1c0e1c0e1", "WordPerfect._Close_Save_enum")]
public enum _Close_Save_enum
{
   No_Close_Save,
   Yes_Close_Save
}

/// <summary>
/// Members after an explicit value count up from it, so WordPerfect_50 through WordPerfect_6_7_8
/// take 2 to 4, making WordPerfect_60 and WordPerfect_90 aliases of 4; likewise CompoundFile and
/// WordPerfect_7 share 6. Because names share values, Enum.ToString on 4 or 6 can return any of the
/// aliased names.
/// </summary>
[TypeIdentifier("c0e30006-0004-0900-0000-c0e1c0e1c0e1", "WordPerfect._FileOpen_Format_enum")]
public enum _FileOpen_Format_enum
{
   WordPerfect_42_FileOpen_Format = 1,
   WordPerfect_50_FileOpen_Format,
   WordPerfect_51_FileOpen_Format,
   WordPerfect_6_7_8_FileOpen_Format,
   WordPerfect_60_FileOpen_Format = 4,
   WordPerfect_90_FileOpen_Format = 4,
   WordPerfect_CompoundFile_FileOpen_Format = 6,
   WordPerfect_7_FileOpen_Format = 6,
   WordStar_33_FileOpen_Format = 30,
   WordStar_331_FileOpen_Format,
   WordStar_34_FileOpen_Format,
   WordStar_40_FileOpen_Format,
   WordStar_50_FileOpen_Format,
   WordStar_55_FileOpen_Format,
   WordStar_60_FileOpen_Format,
   WordStar2000_10_FileOpen_Format = 40,
   WordStar2000_20_FileOpen_Format,
   WordStar2000_30_FileOpen_Format,
   MicroSoftWord_40_FileOpen_Format = 52,
   MicroSoftWord_50_FileOpen_Format,
   MicroSoftWord_55_FileOpen_Format,
   WordForWindows_10_FileOpen_Format = 60,
   WordForWindows_11_FileOpen_Format,
   WordForWindows_1A_FileOpen_Format,
   WordForWindows_20_FileOpen_Format,
   WordForWindows_20a_FileOpen_Format,
   WordForWindows_20b_FileOpen_Format,
   WordForWindows_20c_FileOpen_Format,
   WordForWindows_60_FileOpen_Format,
   RFT_FileOpen_Format = 80,
   FFT_FileOpen_Format,
   DisplayWrite_40_FileOpen_Format,
   DisplayWrite_42_FileOpen_Format,
   DisplayWrite_50_FileOpen_Format,
   MultiMate_33_FileOpen_Format = 100,
   MultiMateAdvantage_36_FileOpen_Format,
   MultiMateAdvantageII_10_FileOpen_Format,
   MultiMate_40_FileOpen_Format,
   OfficeWriter_60_FileOpen_Format = 120,
   OfficeWriter_61_FileOpen_Format,
   OfficeWriter_611_FileOpen_Format,
   OfficeWriter_62_FileOpen_Format,
   RTF_FileOpen_Format = 150,
   ASCIIStandard_FileOpen_Format = 160,
   ANSIText_Windows_FileOpen_Format,
   DelimitedText_FileOpen_Format = 163,
   ASCIIStripped_FileOpen_Format = 165,
   Kermit_7bit_Transfer_FileOpen_Format = 173,
   NavyDIF_FileOpen_Format = 175,
   XyWriteIIIPlus_355_FileOpen_Format = 190,
   XyWriteIIIPlus_356_FileOpen_Format,
   AmiPro_12_FileOpen_Format = 201,
   AmiPro_12A_FileOpen_Format,
   AmiPro_12B_FileOpen_Format,
   AmiPro_20_FileOpen_Format,
   AmiPro_30_FileOpen_Format = 205,
   WindowsWrite_FileOpen_Format = 210,
   XML_UTF16Big_FileOpen_Format = 222,
   XML_UTF16Lit_FileOpen_Format,
   XML_UTF8_FileOpen_Format,
   HTML_FileOpen_Format = 226,
   SGML_FileOpen_Format,
   WordPerfect_5xA_FileOpen_Format = 370,
   WordForWindows_12_FileOpen_Format,
   WordForWindows_50_FileOpen_Format,
   AreAHangol_FileOpen_Format = 375,
   Hana_FileOpen_Format,
   WPS_Chinese_FileOpen_Format,
   WaiSing_251_FileOpen_Format = 380,
   RTFJ_FileOpen_Format = 391,
   Ichitaro_3x_FileOpen_Format,
   Ichitaro_4x_FileOpen_Format,
   Ichitaro_5x_FileOpen_Format,
   P1EXE_FileOpen_Format,
   Aruga_23_FileOpen_Format,
   Matu_4_FileOpen_Format,
   Matu_5_FileOpen_Format,
   Matu_6_FileOpen_Format,
   ANSIDelimitedTextWindows_FileOpen_Format = 406,
   ANSIGenericWordProcessor_Windows_FileOpen_Format,
   Excel_40_FileOpen_Format = 807
}

[TypeIdentifier("c0e30006-0004-0900-0000-c0e1c0e1c0e1", "WordPerfect._ReplaceAll_SearchMode_enum")]
public enum _ReplaceAll_SearchMode_enum
{
   Regular_ReplaceAll_SearchMode,
   Extended_ReplaceAll_SearchMode
}

[TypeIdentifier("c0e30006-0004-0900-0000-c0e1c0e1c0e1", "WordPerfect._SearchCaseSensitive_State_enum")]
public enum _SearchCaseSensitive_State_enum
{
   No_SearchCaseSensitive_State,
   Yes_SearchCaseSensitive_State
}

/// <summary>
/// ComImport with InterfaceIsIDispatch means the interface has no managed implementation; calls on
/// a COM object cast to it go through IDispatch::Invoke.
/// </summary>
[ComImport]
[Guid("C0E20006-0004-1000-0001-C0E1C0E1C0E1")]
[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
[TypeIdentifier]
public interface IWPPerfectScript
{
   /// <summary>
   /// InternalCall marks each member as having no managed body; the DispId, not the method name,
   /// identifies the operation sent to the COM object.
   /// </summary>
   [DispId(33080)]
   [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
   void SelectAll();

   /// <summary>
   /// Omitting SearchMode passes 0, which is Regular_ReplaceAll_SearchMode.
   /// </summary>
   [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
   [DispId(560)]
   void ReplaceAll([Optional] _ReplaceAll_SearchMode_enum SearchMode);

   [DispId(549)]
   [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
   void SearchString([MarshalAs(UnmanagedType.BStr)] string StrgToLookFor);

   [DispId(33116)]
   [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
   void SaveAll();

   /// <summary>
   /// If a C# caller omits Save, default(_Close_Save_enum), which is 0 or No_Close_Save, is passed.
   /// </summary>
   [DispId(33113)]
   [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
   void Close([Optional] _Close_Save_enum Save);

   [DispId(550)]
   [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
   void ReplaceString([MarshalAs(UnmanagedType.BStr)] string RplcStrg);

   [DispId(33262)]
   [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
   void PosDocVeryTop();

   [DispId(562)]
   [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
   void SearchCaseSensitive(_SearchCaseSensitive_State_enum State);

   /// <summary>
   /// The result comes back as a BSTR and is converted to a managed string.
   /// </summary>
   [DispId(16665)]
   [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
   [return: MarshalAs(UnmanagedType.BStr)]
   string envSelectedText();

   /// <summary>
   /// Omitting Format passes 0, which matches no named member of _FileOpen_Format_enum.
   /// </summary>
   [DispId(33420)]
   [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
   void FileOpen([MarshalAs(UnmanagedType.BStr)] string Filename, [Optional] _FileOpen_Format_enum Format);
}

}
