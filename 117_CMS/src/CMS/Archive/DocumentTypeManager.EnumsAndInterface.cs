namespace CMS.Archive
{
    /// <summary>
    /// Document types which are supported by Ralrodex.
    /// </summary>
    public enum DocumentExtension
    {
        RTF,
        DOC,    // Word Document 97-2003
        DOT,    // Word Template 97-2003
        DOCX,   // Word Document 2007-2013
        DOTX,   // Word Template 2007-2013
        XLS,    // Excel Spreadsheet 97-2003
        XLSX,   // Excel Spreadsheet 2007-2013
        XLT,    // Excel Template 97-2003
        XLTX,   // Excel Template 2007-2013
        TIF,
        TIFF,
        PDF,
        DOCM,   // Word macro-enabled document
        XLSB,   // Excel binary workbook
        XLSM,   // Excel macro-enabled workbook
        HTML, M2, DAT, INI, TEXT, WEBARCHIVE, PDFLINKED, DOCUMENT, // matched by their own name, as the others
        Word,   // the Word formats above
        MICROSOFTOFFICE, // the Word and Excel formats above
        IMAGE   // TIF and TIFF
    }
    
    
    /// <summary>
    /// Document actions which can be requested by Ralrodex.
    /// </summary>
    public enum DocumentAction
    {
        ConvertToPdf,
        AddToBooklet,
        ImportAsPrecedent
    }


    interface IDocumentTypeManager
    {
        bool IsActionSupported(DocumentAction action, DocumentExtension extension);

        bool IsActionSupported(DocumentAction action, string fileName);
    }


}
