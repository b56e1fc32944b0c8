/*
 * Exposes one lazily created shared instance holding two delegates for extra matter listing
 * columns: GetHeaders yields column names, and GetValues yields string-keyed dictionaries of
 * values. Both delegates stay null until assigned.
 */
using System;
using System.Collections.Generic;

namespace IxmeVex.Accounting.Ireland.Interface.Services
{
	public class IrishMatterListingReportFieldsPlugin
	{
		private static IrishMatterListingReportFieldsPlugin instance;

		private IrishMatterListingReportFieldsPlugin()
		{ }

		public static IrishMatterListingReportFieldsPlugin Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new IrishMatterListingReportFieldsPlugin();
				}

				return instance;
			}
		}

		public Func<List<string>> GetHeaders { get; set; }
		public Func<Dictionary<string, Dictionary<string, object>>> GetValues { get; set; }
	}
}
