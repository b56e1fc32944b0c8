/*
 * Keeps a bounded list of recently used items and returns it newest first, with cases stored as
 * one ID per line in a text file under the local application data folder. The base constructor
 * calls Load to fill the queue. Each Add moves the item to the newest end, trims the oldest entry
 * past the limit and calls Persist. The case subclass reloads only descriptors the current user
 * may access and is reached through one lazily created instance.
 */
using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Business.Security.Shared;
using CMS.Business.Util;
using CMS.Security;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CMS.Ui.Forms
{
    public abstract class RecentlyUsedInfoManager<T>
    {
        /// <summary>
        /// The head holds the oldest entry and the tail the newest. Persist writes in this order,
        /// so Load re-enqueues entries in the order they were saved.
        /// </summary>
        protected ConcurrentQueue<T> queue = new ConcurrentQueue<T>();

        protected abstract void Load();
        
        protected abstract void Persist();

        protected int maximumSize = 0;
        protected string key = string.Empty;

        public RecentlyUsedInfoManager(int maximumSize, string key)
        {
            this.maximumSize = maximumSize;
            this.key = key;

            // Load runs before the derived constructor body, so it can rely only on the fields set
            // above.
            Load();
        }

        public void Add(T item)
        {
            // An equal entry already in the queue is filtered out with the default comparer, so
            // adding it again moves it to the newest end instead of duplicating it.
            if (queue.Contains(item))
                queue = new ConcurrentQueue<T>(queue.Where(x => !EqualityComparer<T>.Default.Equals(x, item)));

            queue.Enqueue(item);

            // Only one item is dropped per call, so with a limit of 20 the 21st add removes the
            // oldest.
            if (queue.Count > maximumSize)
                queue.TryDequeue(out T result);

            Persist();
        }

        public List<T> Get()
        {
            // The queue is reversed so the most recent entry comes first.
            var list = queue.Reverse().ToList();
            return list;
        }
    }

    

    public class CaseRecentlyUsedSingleton
    {
        private static CaseRecentlyUsedSingleton instance;

        public CaseRecentlyUsedManager Manager { get; private set; }

        public static CaseRecentlyUsedSingleton Instance
        {
            get
            {
                if(instance == null)
                {
                    instance = new CaseRecentlyUsedSingleton();
                }

                return instance;
            }
        }

        private CaseRecentlyUsedSingleton()
        {
            Manager = new CaseRecentlyUsedManager();
        }
    }

    public class CaseRecentlyUsedManager : RecentlyUsedInfoManager<ICaseInfoDescriptor>
    {
        public CaseRecentlyUsedManager() : base(20, "cases")
        {

        }

        protected override void Load()
        {
            try
            {
                var sessionMgmt = (IACLSecurityMgmtSession)SessionResolver.Resolve(typeof(IACLSecurityMgmtSession), "ACLSecurityMgmtSession");
                var logonContext = UserLogonContextHelper.LogonContext;
                
                var file = this.MakeFileLocation();
                var data = File.ReadAllLines(file);

                foreach (var line in data)
                {
                    if (string.IsNullOrEmpty(line))
                        continue;

                    // Blank lines and lines that are not integers are skipped, so a line such as
                    // "abc" drops only that entry.
                    if (!int.TryParse(line, out var id))
                        continue;

                    var descriptor = DDCaseMgmtSession.Session.GetCaseDescriptorById(id);

                    // Cases the current user has no permission for are left out of the queue.
                    if (!sessionMgmt.HasPermission(logonContext.UserId, descriptor))
                        continue;

                    if (descriptor != null)
                        queue.Enqueue(descriptor);
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        protected override void Persist()
        {
            try
            {
                var ids = new List<string>();
                queue.ToList().ForEach(x => ids.Add(x.ID.ToString()));

                var file = MakeFileLocation();
                // The file is written only if it exists, which MakeFileLocation ensures unless
                // creating it failed.
                if (System.IO.File.Exists(file))
                {
                    System.IO.File.WriteAllLines(file, ids);
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        private string MakeFileLocation()
        {
            var folderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"Jalravel\TalneVia\Client");
            var finalPath = Path.Combine(folderPath, $"recentlyused-{key}.txt");

            // On first use this creates the folder and an empty file; if that fails, the empty
            // string is returned.
            if (!File.Exists(finalPath))
            {
                try
                {
                    System.IO.Directory.CreateDirectory(Path.GetDirectoryName(finalPath));
                    File.Create(finalPath).Dispose();
                }
                catch (Exception)
                {
                    return string.Empty;
                }
            }

            return finalPath;
        }
    }



}
