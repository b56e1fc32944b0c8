using System;
using System.Threading;
using System.Collections;
using CMS.Business.Exceptions;
using CMS.Business.Configuration;
using CMS.Business.Util;
using CMS.Business.DataDriven;

namespace CMS.Business.Plugin
{
	/// <summary>
	/// Summary description for CaseProfilePluginManager.
	/// </summary>
	public class CaseProfilePluginSessionSingleton
	{
		/// <summary>
		/// Filled on first access by resolving the name "CaseProfileMgmtSession", which matches
		/// CaseProfilePluginSession.Name. If Resolve returns null, the next access tries again.
		/// </summary>
		private static ICaseProfileMgmtSession instance;

		public static ICaseProfileMgmtSession Instance
		{
			get
			{
				if (instance == null)
				{
					instance = (ICaseProfileMgmtSession)SessionResolver.Resolve(typeof(CaseProfilePluginSession), "CaseProfileMgmtSession");
				}

				return instance;
			}
		}


		private CaseProfilePluginSessionSingleton() {}

	}


	
	/// <summary>
	/// Summary description for CaseProfilePluginSession.
	/// </summary>
	public class CaseProfilePluginSession : AMgmtSession, ICaseProfileMgmtSession
	{
		/// <summary>
		/// Created in ComponentStartupPhase2, so the public methods must not run before then.
		/// </summary>
		private ReaderWriterLock rwLock = null;
		// innerCaseProfilePluginManager contains the list of registered case profile plugins.
		private _CaseProfilePluginSession innerCaseProfilePluginManager = null;

		public CaseProfilePluginSession()
		{
		}

		/// <summary>Gets the name of the session.</summary>
		/// <value>String</value>
		public override string Name 
		{
			get { return "CaseProfileMgmtSession";}
		}

		public override bool ComponentStartupPhase2()
		{
			rwLock = new ReaderWriterLock();
			try
			{
				// -1 waits without a timeout.
				rwLock.AcquireWriterLock(-1);
				innerCaseProfilePluginManager = new _CaseProfilePluginSession();
			}
			finally
			{
				rwLock.ReleaseWriterLock();
			}
			return true;
					
		}

		/// <summary>
		/// Gets list of Case Profile Plugin.
		/// </summary>
		/// <returns>array of ICaseProfilePlugin objects</returns>
		public ICaseProfilePlugin[] GetCaseProfilePlugins()
		{
			try
			{
				// Every accessor takes the writer lock, not a reader lock, so calls into the inner
				// manager run one at a time. Failures are logged and rethrown as CMSException
				// without the inner exception.
				rwLock.AcquireWriterLock(-1);
				return innerCaseProfilePluginManager.GetCaseProfilePlugins();
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				throw new CMSException("Failed to get case profile plugins"); 
			}
			finally
			{
				rwLock.ReleaseWriterLock();
			}
		}


		/// <summary>
		/// Gets a Case profile given the Category and instance because multiple plugins
		///					could be registered to the same category.
		///					Remember that the instance is optional and is null if its not supplied.
		/// </summary>
		public string[] GetCaseProfile(string caseCategory, string caseInstance)
		{
			try
			{
				rwLock.AcquireWriterLock(-1);
				return innerCaseProfilePluginManager.GetCaseProfile( caseCategory, caseInstance);
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				throw new CMSException("Failed to get case profile");
			}
			finally
			{
				rwLock.ReleaseWriterLock();
			}
		}


		/// <summary>
		/// Get Case profile plugin given the Category and instance because multiple plugins
		///					could be registered to the same category.
		///					Remember that the instance is optional and is null if its not supplied.
		/// </summary>
		/// <param name="caseCategory"></param>
		/// <param name="caseInstance"></param>
		/// <returns>Task profile for the given category</returns>
		public ICaseProfilePlugin GetCaseProfilePlugin(string caseCategory, string caseInstance)
		{
			try
			{
				rwLock.AcquireWriterLock(-1);
				return innerCaseProfilePluginManager.GetCaseProfilePlugin( caseCategory, caseInstance);
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				throw new CMSException("Failed to get case profile plugin");
			}
			finally
			{
				rwLock.ReleaseWriterLock();
			}
		}

		/// <summary>
		/// Gets the Title for a Medical Record booklet based om its instance Name. If a booklet does
		/// not exist for the instance will return the instance Name.
		/// </summary>
		/// <param name="caseCategory"></param>
		/// <param name="caseInstance"></param>
		/// <returns>Task profile for the given category</returns>
		public string GetCaseBookletTitle(string caseCategory, string caseInstance)
		{
			try
			{
				rwLock.AcquireWriterLock(-1);
				return innerCaseProfilePluginManager.GetCaseBookletTitle( caseCategory, caseInstance);
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				throw new CMSException("Failed to GetCaseBookletTitle");
			}
			finally
			{
				rwLock.ReleaseWriterLock();
			}
		}


		#region _CaseProfilePluginManager
		/// <summary>
		/// This class provides a Synchronization to the CaseProfilePluginManager.
		/// </summary>
		protected class _CaseProfilePluginSession : ACaseProfilePluginManager
		{
			private PluginManager pluginManager = null;
			/// <summary>
			///  constructor
			///  Registers the case profile plugins.
			/// </summary>
			public _CaseProfilePluginSession()
			{
				// The plugin manager must exist before GetCaseProfilePlugins runs below, since
				// that call scans through it.
				pluginManager = new PluginManager();

				//
				// Build the table of profiles that are handled by the
				// registered plugins.
				//
				ICaseProfilePlugin[] caseProfilePlugins = GetCaseProfilePlugins();
				this.profilePlugins = new Hashtable();
				foreach (ICaseProfilePlugin profile in caseProfilePlugins)
				{
					string profileKey;
					profileKey = MakeCaseKey(profile);
					// Keys come from MakeCaseKey. When two profiles share a key, the first one
					// found is kept and the later ones are dropped with no log entry.
					if (false == profilePlugins.Contains(profileKey))
					{
						profilePlugins.Add(profileKey, profile);
					}
				}
			}
			
			/// <summary>
			/// Gets list of Case Profile Plugin 
			/// </summary>
			/// <returns>array of ICaseProfilePlugin objects</returns>

			public override ICaseProfilePlugin[] GetCaseProfilePlugins()
			{
				// The type and interface flag are set on every call, so each call rescans for
				// plugins and creates dynamic loaders anew.
				pluginManager.PluginType = typeof(ICaseProfilePlugin);
				pluginManager.InterfacePlugin = true;
				ArrayList plugins = pluginManager.GetPlugins();

				ArrayList aList = new ArrayList();
				foreach (ICaseProfilePlugin plugin in plugins)
				{
					if (plugin.PluginInstance == null)
					{
						// not a dynamic plugin - simply add it
						aList.Add(plugin);
					}
					else
					{
						// a dynamic plugin - create it and use the profiles
						IDataDrivenCaseProfileLoader loader = System.Activator.CreateInstance(plugin.PluginInstance) as IDataDrivenCaseProfileLoader;
						// PluginInstance is a type created through its parameterless constructor.
						// If that object is not an IDataDrivenCaseProfileLoader, the plugin itself
						// is kept; otherwise the plugin is replaced by every profile the loader
						// supplies.
						if (loader == null)
						{
							aList.Add(plugin);
						}
						else
						{
							aList.AddRange(loader.Profiles);
						}
					}
				}

				// ToArray with the element type throws if a loader supplied anything that is not
				// an ICaseProfilePlugin.
				return (ICaseProfilePlugin[])aList.ToArray(typeof(ICaseProfilePlugin));
			}	
		}
		#endregion
	}
}
