/*
 * Builds case profile entries from the data-driven model cache rather than from plugin classes.
 * The plugin passes only the loader type to its base and empty values for everything else. On
 * every read of Profiles, the loader walks the cached models and keeps the ones that are case
 * models. It copies each one's profile, category, instance and booklet title into a fresh proxy,
 * so callers get plain serializable data objects.
 */
using System;
using System.Collections;

using CMS.Business.Person;
using CMS.Business.Plugin;

namespace CMS.Business.DataDriven.Case
{
	public class DataDrivenCaseProfilePlugin : ACaseProfilePlugin
	{
		/// <summary>
		/// The base gets the loader type, an empty profile array and four empty strings; this class
		/// sets no profile data of its own.
		/// </summary>
		public DataDrivenCaseProfilePlugin() : base(typeof(DataDrivenCaseProfileLoader), new string[0], String.Empty, String.Empty, String.Empty, String.Empty)
		{ }
	}

	public class DataDrivenCaseProfileLoader : IDataDrivenCaseProfileLoader
	{
		public ICaseProfilePlugin[] Profiles
		{
			get
			{
				ArrayList profiles = new ArrayList();
			
				// The proxies are rebuilt from the cache on each read of Profiles, so two reads
				// give two separate arrays. Models that are not IDataDrivenCaseModel are skipped.
				foreach(DataDrivenModel ddCaseModel in DDMdlCache.Instance.GetModels(true).Values)
				{
					if(!(ddCaseModel is IDataDrivenCaseModel))
						continue;
					
					DataDrivenCaseProfileProxy proxy = new DataDrivenCaseProfileProxy();
					proxy.Profile = ddCaseModel.Profile;
					proxy.Category = ddCaseModel.Category;
					proxy.Instance = ddCaseModel.Instance;
					proxy.BookletTitle = ddCaseModel.BookletTitle;
					proxy.PrecedentRepository = ddCaseModel.Category;
					profiles.Add(proxy);
				}

				// Passing the element type makes ToArray return a typed ICaseProfilePlugin array.
				// With no case models in the cache, the result is an empty array, not null.
				return (ICaseProfilePlugin[])profiles.ToArray(typeof(ICaseProfilePlugin));
			}
		}
	}
	
	[Serializable]
	public class DataDrivenCaseProfileProxy : ICaseProfilePlugin
	{
		private string[] profiles = null;
		public string[] Profile
		{
			get
			{
				return this.profiles;
			}
			set
			{
				this.profiles = value;
			}
		}

		private string category = string.Empty;
		public string Category
		{
			get
			{
				return this.category;
			}
			set
			{
				this.category = value;
			}
		}

		private string instance = string.Empty;
		public string Instance
		{
			get
			{
				return this.instance;
			}
			set
			{
				this.instance = value;
			}
		}

		private string bookletTitle = string.Empty;
		public string BookletTitle
		{
			get
			{
				return this.bookletTitle;
			}
			set
			{
				this.bookletTitle = value;
			}
		}

		private string precedentRepository = string.Empty;
		public string PrecedentRepository
		{
			get
			{
				return this.precedentRepository;
			}
			set
			{
				this.precedentRepository = value;
			}
		}

		/// <summary>
		/// The proxy has no plugin type behind it, so this getter always returns null.
		/// </summary>
		public Type PluginInstance
		{
			get
			{
				return null;
			}
		}

		public DataDrivenCaseProfileProxy()
		{ }
	}
}
