using System;
using System.Reflection;
using System.Collections.Generic;
using Aspose.BarCode;
using Aspose.BarCodeRecognition;
using CMS.Business.Doc;
using CMS.Config;
using CMS.Business.Util;

namespace CMS.Business.Archive
{
	/// <summary>
	/// Crreate new barcodes or return all barcodes found in a document
	/// </summary>
	public class BarcodeFactory
	{
		/// <summary>
		/// One shared instance; the class has no state.
		/// </summary>
		public static BarcodeFactory Instance
		{
			get { return instance; }
		}

		private static BarcodeFactory instance = new BarcodeFactory();

		private BarcodeFactory()
		{
		}

		/// <summary>
		/// Returns the barcode file stream of a new barcode
		/// </summary>
		/// <param name="barcodeData"></param>
		/// <returns>The physical file path of the new generated barcode</returns>
		public string NewBarcode(string barcodeData)
		{
            BarCodeBuilder builder = new BarCodeBuilder();
			// The symbology name comes from "barcode.symbology" and defaults to "Code128".
			// Enum.Parse is case-sensitive and throws ArgumentException for an unknown name, which
			// is not caught here.
			builder.SymbologyType = (Symbology) Enum.Parse(typeof (Symbology), CMSConfigurationSettings.GetConfigString("barcode.symbology", "Code128"));
			builder.CodeText = barcodeData;
			builder.CaptionAbove.Text = "Jalravel";
			builder.CaptionBelow.Text = "IxmeVex";

			// Written to the temp folder under a name taken from the current ticks. The method
			// never deletes the file, so the caller owns it.
			string imagePath = FileSystemLayer.CombinePaths(FileSystemLayer.GetTempPath(), string.Format("{0}.tif", DateTime.Now.Ticks));
			builder.Save(imagePath, System.Drawing.Imaging.ImageFormat.Png);

			CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name +
			                       " - Created temp file '" + imagePath + "'");
			return imagePath;
		}

		/// <summary>
		/// Returns the mapped values of all barcodes found in an image
		/// </summary>
		/// <param name="barcodeFile"></param>
		/// <returns>A list of barcode dependent mapped values</returns>
		public List<string> ReadBarcodes(string barcodeFile)
		{
			List<string> barcodeValues = new List<string>();
			try
			{
				BarCodeReader reader = new BarCodeReader(barcodeFile);
				while (reader.Read())
				{
					barcodeValues.Add(reader.GetCodeText());
				}
				reader.Close();
				return barcodeValues;
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e);
				return null;
			}
		}

	}
}
