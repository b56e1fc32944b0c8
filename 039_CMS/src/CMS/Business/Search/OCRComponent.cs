using System;
using CMS.Business.Util;
using CMS.Business.Doc;
using CMS.Business.Exceptions;

using log4net;
using CMS.Business.Search;
using CMS.Config;

namespace CMS.Business.Search
{
	/// <summary>
	/// Helper class to manage the OCR Processes.
	/// Logic:
	/// Always try.  Queues will only be in existence if there's an OCR process relying on 'em!
	/// </summary>
	public class OCRComponent
	{
		private const string CLASS_CONFIG_KEY = "cms.ocr.class";

		private static OCRComponent _instance;

		private IOCRComponent _ocrComponent = null;

		/// <summary>
		/// Loads the implementation named by "cms.ocr.class"; any failure is logged and leaves OCR
		/// unavailable instead of throwing.
		/// </summary>
		private OCRComponent()
		{
			try
			{
				string configOcrComponent = CMSConfigurationSettings.GetConfigString(CLASS_CONFIG_KEY, "CMS.Business.Search.BribeDorOcrComponent,CMSBribeDorServerLibrary");
				if (!string.IsNullOrEmpty(configOcrComponent))
				{
					// Passing true makes a bad type name throw, so it is logged by the catch
					// below.
					Type type = Type.GetType(configOcrComponent, true);
					_ocrComponent = (IOCRComponent)Activator.CreateInstance(type);
				}
			}
			catch (Exception ex)
			{
				CMS.Business.Util.CMSLogger.Logger.Error("Failed to construct OCR component", ex);
			}
		}

		public static OCRComponent Instance
		{
			get
			{
				// Not locked, so two threads starting together can each build an instance.
				if (_instance == null)
				{
					_instance = new OCRComponent();
				}

				return _instance;
			}
		}

		public bool IsOCRAvailable()
		{
			return _ocrComponent != null;
		}

		public IOCRComponent OCR
		{
			get { return _ocrComponent; }
		}
	}
}
