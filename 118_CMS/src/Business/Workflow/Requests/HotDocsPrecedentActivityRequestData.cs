/*
 * Holds the template path and folder of a HotDocs precedent request, plus a single shared factory
 * that writes them as one string joined by a separator character and reads them back. Serialize
 * and Deserialize must keep the same layout of template, separator and folder.
 */
using System;


using CMS.Business.Util;

namespace CMS.Business.Workflow.Requests
{
	[Serializable]
	public class HotDocsPrecedentActivityRequestData
	{
		string template = String.Empty; // hotdocs precdent package path

		public string Template
		{
			get { return template; }
			set { template = value; }
		}

		string folder = String.Empty;
		public string Folder
		{
			get { return folder; }
			set { folder = value; }
		}

		public HotDocsPrecedentActivityRequestData()
		{

		}

		public HotDocsPrecedentActivityRequestData(string template,  string folder)
		{
			Template = template;
			Folder = folder;
		}

	}



	[Serializable]
	public class ActivityRequestDataHotDocsPrecedentFactory : IActivityRequestDataFactory
	{
		const string dataformat = "{0}{1}{2}";

		private const char separator = '¿';

		static ActivityRequestDataHotDocsPrecedentFactory instance = new ActivityRequestDataHotDocsPrecedentFactory ();

		public static ActivityRequestDataHotDocsPrecedentFactory Instance
		{
			get { return instance; }
		}

		private ActivityRequestDataHotDocsPrecedentFactory () { }

		/// <summary>
		/// Deserializes the data object from a string
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		public object Deserialize (string data)
		{
			HotDocsPrecedentActivityRequestData requestData = new HotDocsPrecedentActivityRequestData ();
			// Splits at the first separator, so "a.hdpkg¿Out" gives Template "a.hdpkg" and Folder
			// "Out". The input must contain the separator, because otherwise IndexOf returns -1
			// and Substring throws.
			requestData.Template = data.Substring (0, data.IndexOf (separator));
			requestData.Folder = data.Substring (data.IndexOf (separator) + 1, data.Length - (data.IndexOf (separator) + 1));

			return requestData;
		}

		/// <summary>
		/// Returns a string representing the serialization of the data object 
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		public string Serialize (object data)
		{
			HotDocsPrecedentActivityRequestData template = data as HotDocsPrecedentActivityRequestData;
			if (template == null)
			{
				// A null value or an object of any other type serializes to an empty string
				// instead of throwing.
				return String.Empty;
			}
			return String.Format (dataformat, template.Template, separator, template.Folder);
		}
	}
}
