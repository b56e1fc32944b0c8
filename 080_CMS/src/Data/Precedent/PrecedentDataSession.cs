/*
 * Keeps an in-memory list of precedent templates found under the folder named by the
 * cms.precedent.repository setting, and hands out copies of it. The lazily created single instance
 * fills the list in its constructor through Refresh. Refresh asks TagExtractor for tagged files,
 * loads those not already in its working list, reloads entries whose file write time has changed,
 * sorts with PrecedentComparer and then replaces the cache. Refresh and FindAll lock on the
 * instance, so a refresh and a read do not overlap.
 */
using System;
using System.Collections;
using System.IO;

using CMS.Business.Util;
using CMS.Config;

namespace CMS.Data.Precedent
{
	public class PrecedentDataSession
	{
		private static PrecedentDataSession instance;

		public static PrecedentDataSession Instance
		{
			get
			{
				if (instance == null)
					instance = new PrecedentDataSession();
				return instance;
			}
		}

		public string precedentRepositoryRoot = string.Empty;

		/// <summary>
		/// Stays null until a Refresh succeeds; each successful Refresh replaces it with a newly
		/// built, sorted list.
		/// </summary>
		private ArrayList precedentCache = null;

		private PrecedentDataSession()
		{
			lock (this)
			{
				// The setting must be present, because a null value fails at ToLower, so both the
				// constructor and Instance would throw.
				this.precedentRepositoryRoot = CMSConfigurationSettings.AppSettings["cms.precedent.repository"];
				this.precedentRepositoryRoot = this.precedentRepositoryRoot.ToLower();
				this.ValidateDatabase();
			}
		}

		private void ValidateDatabase()
		{
			// load the templates!
			this.Refresh();
		}

		public bool Refresh()
		{
			try
			{
				lock (this)
				{
					// Each pass builds its list in this local and assigns it to precedentCache
					// only at the end, so an exception part way through leaves the previous cache
					// untouched.
					ArrayList cachePrecedents = new ArrayList();

					// first extract the files that have been tagged
					ArrayList precedentsInFileSystem = TagExtractor.GetTaggedFiles(this.precedentRepositoryRoot, false);

					// find all the precedentTemplates that have been removed
					ArrayList toBeRemoved = this.ReconcileRemovedPrecedentTemplates(ref cachePrecedents, precedentsInFileSystem);
					// Entries whose Location matches no tagged file path are dropped;
					// ArrayList.Remove removes the first equal entry.
					foreach (CMS.Business.Precedent.PrecedentTemplateInfo precedentInfo in toBeRemoved)
						cachePrecedents.Remove(precedentInfo);

					// find all the templates that have been created
					ArrayList toBeAdded = this.ReconcileAddedPrecedentTemplates(ref cachePrecedents, precedentsInFileSystem);

					// load all the new files
					foreach (string location in toBeAdded)
					{
						// Files that TagExtractor cannot load are logged as a warning and left out
						// of the cache.
						if (TagExtractor.CanLoad(location) == false)
						{
							// this is a mailmerge template?  Not sure.
							CMSLogger.Logger.Warn("MailMerge detected [" + location + "]");
							continue;
						}

						// load this precedentTemplate and add it to the cache
						CMS.Business.Precedent.PrecedentTemplateInfo newTemplate = TagExtractor.LoadPrecedentTemplate(location, this.precedentRepositoryRoot);
						if (newTemplate != null)
							cachePrecedents.Add(newTemplate);
					}

					// reload all the documents that have been modified
					for (int cacheIndex = 0; cacheIndex < cachePrecedents.Count; cacheIndex++)
					{
						CMS.Business.Precedent.PrecedentTemplateInfo precedentInfo = cachePrecedents[cacheIndex] as CMS.Business.Precedent.PrecedentTemplateInfo;

						// The ticks must match exactly; any difference from the file's current
						// last-write time triggers a reload.
						if (precedentInfo.Timestamp.Ticks == File.GetLastWriteTime(precedentInfo.Location).Ticks)
							continue;

						CMS.Business.Precedent.PrecedentTemplateInfo newTemplate = TagExtractor.LoadPrecedentTemplate(precedentInfo.Location, this.precedentRepositoryRoot);
						// If the reload returns null, the old entry stays at this index, so a file
						// that fails to reload keeps its previous data.
						if (newTemplate != null)
							cachePrecedents[cacheIndex] = newTemplate;
					}

					// sorted by directory and then template name
					this.SortPrecedents(ref cachePrecedents);

					// store the results
					this.precedentCache = cachePrecedents;

					return true;
				}
			}
			catch (Exception eError)
			{
				CMS.Business.Util.CMSLogger.Logger.Error("Failed to refresh precedent cache", eError);

				// Callers get false and precedentCache keeps its earlier value, which is still
				// null if no refresh has ever succeeded.
				return false;
			}
		}

		public ArrayList FindAll()
		{
			try
			{
				lock (this)
				{
					// Monitor locks are re-entrant, so Refresh can take the same lock again while
					// FindAll holds it.
					if (this.precedentCache == null) this.Refresh();

					// Callers receive each entry's Clone() result rather than the cached objects.
					// If the first Refresh failed, precedentCache is still null; the resulting
					// error in PreparePrecedents is caught below and an empty list is returned.
					return this.PreparePrecedents(this.precedentCache);
				}
			}
			catch (Exception eError)
			{
				CMS.Business.Util.CMSLogger.Logger.Error(eError);

				return new ArrayList(0);
			}
		}

		/// <summary>
		/// Collects the cached entries whose Location has no case-insensitive match among the file
		/// paths. If a failure occurs part way through, it is logged and the entries found so far
		/// are returned.
		/// </summary>
		private ArrayList ReconcileRemovedPrecedentTemplates(ref ArrayList cachedPrecedents, ArrayList repositoryPrecedents)
		{
			ArrayList toBeRemoved = new ArrayList();

			try
			{
				foreach (CMS.Business.Precedent.PrecedentTemplateInfo cachedPrecedent in cachedPrecedents)
				{
					if (this.ContainsRepositoryPrecedent(repositoryPrecedents, cachedPrecedent.Location) == true)
						continue;

					toBeRemoved.Add(cachedPrecedent);
				}
			}
			catch (Exception eError)
			{
				CMS.Business.Util.CMSLogger.Logger.Error("An unexpected error occurred while trying to identify Cached Precedents to be removed.", eError);
			}

			return toBeRemoved;
		}

		/// <summary>
		/// Collects the file paths that have no case-insensitive match among the cached Locations,
		/// returning whatever was gathered if an error occurs.
		/// </summary>
		private ArrayList ReconcileAddedPrecedentTemplates(ref ArrayList cachedPrecedents, ArrayList repositoryPrecedents)
		{
			ArrayList toBeAdded = new ArrayList();

			try
			{
				foreach (string repositoryPrecedent in repositoryPrecedents)
				{
					if (this.ContainsCachedPrecedent(cachedPrecedents, repositoryPrecedent) == true)
						continue;

					toBeAdded.Add(repositoryPrecedent);
				}
			}
			catch (Exception eError)
			{
				CMS.Business.Util.CMSLogger.Logger.Error("An unexpected error occurred while attempting to identify templates to be added.", eError);
			}

			return toBeAdded;
		}

		private bool ContainsCachedPrecedent(ArrayList cachedPrecedents, string repositoryPrecedent)
		{
			// Both sides are lower-cased before comparing, so C:\Docs\A.doc and c:\docs\a.doc
			// count as the same file; the scan is linear over the list.
			string precedent = repositoryPrecedent.ToLower();

			foreach (CMS.Business.Precedent.PrecedentTemplateInfo cachedPrecedent in cachedPrecedents)
				if (cachedPrecedent.Location.ToLower().Equals(precedent)) return true;

			return false;
		}

		private bool ContainsRepositoryPrecedent(ArrayList repositoryPrecedents, string cachedPrecedentLocation)
		{
			string cachedPrecedent = cachedPrecedentLocation.ToLower();

			foreach (string repositoryPrecedent in repositoryPrecedents)
				if (repositoryPrecedent.ToLower().Equals(cachedPrecedent)) return true;

			return false;
		}

		private ArrayList PreparePrecedents(ArrayList cachedPrecedents)
		{
			ArrayList precedents = new ArrayList(cachedPrecedents.Count);

			foreach (CMS.Business.Precedent.PrecedentTemplateInfo cachedPrecedent in cachedPrecedents)
			{
				precedents.Add(cachedPrecedent.Clone());
			}

			return precedents;
		}

		private CMS.Business.Precedent.PrecedentTemplateInfo LoadPrecedent(string repositoryPrecedent, string templateName, string repositoryRoot)
		{
			try
			{
				// obtain the criteria for this precedent
				ArrayList tags = this.GetTagsForPrecedent(repositoryPrecedent);

				// directory without the pathname
				string templateDirectory = Path.GetDirectoryName(repositoryPrecedent);
				if (repositoryRoot.Equals(templateDirectory + "\\"))
					templateDirectory = string.Empty;
				else
					templateDirectory = templateDirectory.Replace(repositoryRoot, string.Empty);

				CMS.Business.Precedent.PrecedentTemplateInfo precedentTemplateInfo = new CMS.Business.Precedent.PrecedentTemplateInfo(templateName.GetHashCode(), templateName, repositoryPrecedent, templateDirectory, tags, File.GetLastWriteTime(repositoryPrecedent));

				return precedentTemplateInfo;
			}
			catch (Exception eError)
			{
				CMSLogger.Logger.Error("Failed to load precedent - " + repositoryPrecedent, eError);

				return null;
			}
		}

		private ArrayList GetTagsForPrecedent(string documentName)
		{
			return TagExtractor.Extract(documentName);
		}

		private void SortPrecedents(ref ArrayList cachedPrecedents)
		{
			cachedPrecedents.Sort(new PrecedentComparer());
		}
	}

	/// <summary>
	/// Orders templates that have a directory before those with an empty Directory, then by
	/// Directory, then by Name, using string.CompareTo.
	/// </summary>
	public class PrecedentComparer : IComparer
	{
		public PrecedentComparer()
		{
		}

		public int Compare(object x, object y)
		{
			CMS.Business.Precedent.PrecedentTemplateInfo precedenta = x as CMS.Business.Precedent.PrecedentTemplateInfo;
			CMS.Business.Precedent.PrecedentTemplateInfo precedentb = y as CMS.Business.Precedent.PrecedentTemplateInfo;

			// Example: a template named B with no directory compared with one named A in directory
			// letters returns 1 at the next check, so letters/A sorts first.
			if (precedenta.Directory.Length == 0 && precedentb.Directory.Length == 0)
				return precedenta.Name.CompareTo(precedentb.Name);

			if (precedenta.Directory.Length == 0 && precedentb.Directory.Length != 0)
				return 1;

			if (precedenta.Directory.Length != 0 && precedentb.Directory.Length == 0)
				return -1;

			if (precedenta.Directory.Length != 0 && precedentb.Directory.Length != 0)
			{
				int compared = precedenta.Directory.CompareTo(precedentb.Directory);
				if (compared == 0)
					compared = precedenta.Name.CompareTo(precedentb.Name);

				return compared;
			}

			return 0;
		}
	}
}
