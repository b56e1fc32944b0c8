using System;
using System.Reflection;
using System.Resources;

using Word = Microsoft.Office.Interop.Word;

namespace CMS.Business.Doc {
    /// <summary>
    /// This class is responsible for converting the word document into equivalent PDF document.
    /// </summary>
    public class MSOfficeWordToPDFConvertor {
			/// <summary>
			/// Starts a separate Word instance; the finally block always quits it so no hidden Word
			/// process is left behind.
			/// </summary>
			public static void ConvertToPdf(string fileName, string outputFileName) { 
				Word.Application objWord = null;      
				try { 
					// create a word application          
                    objWord = (Word.Application)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("000209FF-0000-0000-C000-000000000046")));
					// the following are default parameters needed to open word
					object inputFile = fileName;
					object missing = System.Reflection.Missing.Value;          
					object readOnly = true;          
					object isVisible = false;          
					object confirmConversion = false;          
					object addToRecentFiles = false;          
					// The file opens read-only and hidden, with repair on and no format-conversion
					// prompt.
					object openAndRepair = true;          
 
					// open the input file   
					Word.Document objectDoc =  objWord.Documents.Open(ref inputFile, ref confirmConversion, ref readOnly, ref addToRecentFiles, ref missing,
                            ref missing, ref missing, ref missing, ref missing, ref missing, ref missing,
                            ref isVisible, ref openAndRepair, ref missing, ref missing, ref missing);
					objectDoc.Activate();
                          	                          
                     // second set of paramters needed to dump the file to a PDF                            
						objectDoc.ExportAsFixedFormat(outputFileName,Word.WdExportFormat.wdExportFormatPDF,false,Word.WdExportOptimizeFor.wdExportOptimizeForPrint,Word.WdExportRange.wdExportAllDocument,0,0,Word.WdExportItem.wdExportDocumentWithMarkup,false,false,Word.WdExportCreateBookmarks.wdExportCreateHeadingBookmarks,true,false,false,ref missing);          
						// close the word files
						Object doNotSaveChanges = Word.WdSaveOptions.wdDoNotSaveChanges;
						objectDoc.Close(ref doNotSaveChanges, ref missing, ref missing);
						objectDoc = null;
					} finally { 
						// cleanup the word objects              
						if (objWord != null) {
							object saveChanges = false;                 
							object missing = Type.Missing;
							objWord.Quit(ref saveChanges, ref missing, ref missing);
							objWord = null;              
						}          
					}
				}
		}
}
