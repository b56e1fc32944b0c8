/*
 * Estimates a dictation file's length in whole seconds. Files whose extension is .dss or .ds2,
 * ignoring case, have a six-character field read from their header. All other files, and any
 * header read that throws, fall back to dividing the file size by a fixed byte rate.
 */
using System;
using System.Text;
using System.IO;

using CMS.Config;
using CMS.Business.Util;

namespace CMS.Business.Dictation
{
	/// <summary>
	/// Gets the length of a dictation file
	/// </summary>
	public class DictationSize
	{
		public static long GetDictationLength(FileInfo fileInfo)
		{
			if (String.Compare(".dss", fileInfo.Extension, true) == 0 || 
			    String.Compare(".ds2", fileInfo.Extension, true) == 0)
			{
				return GetDssDictationLength(fileInfo);
			}
			else
			{
				return GetWavDictationLength(fileInfo);
			}
		}

		public static long GetDssDictationLength(FileInfo fileInfo)
		{

			try
			{
				//-- Create a stream of file information --//
				FileStream fileStream = fileInfo.OpenRead();

				//-- Read in the first 1255 bytes (format of DSS file is in the first 1255 bytes) --//
				byte[] data = new byte[1256];
				// The read stays inside the 1256-byte buffer. A short file leaves the unread bytes
				// as zeros, so the fixed Substring below still has text to read.
				fileStream.Read(data, 0, 1255);

				//-- Parse the bytes into ASCII encoding --//
				ASCIIEncoding encodingData = new ASCIIEncoding();
				string byteToString = encodingData.GetString(data);
				fileStream.Close();

				/*-- Read the recorded length of the file (no milliseconds) --*/
				string maxString = byteToString.Substring(62, 6);

				// When this setting is true, the six characters are parsed as one plain integer
				// instead of as hours, minutes and seconds.
				if (CMSConfigurationSettings.GetConfigBoolean("cms.dictation.dss.useticks", false))
				{
					return Int64.Parse(maxString);
				}

				//-- Calculate the timespans --//
				return ConvertToTicks(maxString);
			}
			catch (Exception)
			{
				// Any failure, from opening the file to parsing, falls back to the size estimate,
				// which uses 6000 bytes per second for .dss.
				return GetWavDictationLength(fileInfo);
			}
		}

		/// <summary>
		/// Reads two-digit hours, minutes and seconds and returns total seconds: "012345" gives
		/// 1*3600 + 23*60 + 45 = 5025. Input that is not six characters, or that has non-numeric
		/// pairs, returns 0; a parse failure is also logged.
		/// </summary>
		private static long ConvertToTicks(string dssLen)
		{
			try
			{
				if (!String.IsNullOrEmpty(dssLen) && dssLen.Length == 6)
				{
					long len = 0;

					string hours = dssLen.Substring(0, 2);
					string mins = dssLen.Substring(2, 2);
					string seconds = dssLen.Substring(4, 2);

					len += Int64.Parse(seconds);
					len += Int64.Parse(mins) * 60;
					len += Int64.Parse(hours) * 3600;
					
					return len;
				}
			}
            catch (Exception ex)
            {
				CMSLogger.Logger.Error("Failed to parse dss length - " + dssLen, ex);
			}

			return 0;
		}

		/// <summary>
		/// Uses 4000 bytes per second, or 6000 for an empty or .dss extension. Sizes under one
		/// second's worth count as one second and division truncates, so a 0-byte file gives 1 and
		/// a 10000-byte .wav gives 2.
		/// </summary>
		public static long GetWavDictationLength(FileInfo fileInfo)
		{
            string extension = fileInfo.Extension;
            long lengthBytes = fileInfo.Length;

            long bytesPerSecond = 4000;

			if (extension == null || extension == String.Empty || String.Compare(extension, ".dss", true) == 0)
			{
				bytesPerSecond = 6000;
			}

            long fileSize = lengthBytes;

            if (fileSize < bytesPerSecond)
            {
                fileSize = bytesPerSecond;
			}

            lengthBytes = fileSize/bytesPerSecond;

			return lengthBytes;
		}
	}
}
