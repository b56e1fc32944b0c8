/*
 * Collects activity sources from plugins into one registry and merges what they report about an
 * object into a single list. ActivityManager builds that registry once, by creating an instance of
 * each IActivitySource plugin type and keying it by Name without regard to case. Listing works in
 * two steps. GetObjects(IDDInfoDescriptor) asks each visible source that supports the descriptor
 * for ActivityItem entries, sorted newest first. GetObjects(List<ActivityItem>) later sends a
 * chosen subset back to the owning sources by name to build full ActivityInfo objects. Follow-ups
 * come from every source sorted oldest first, and notify classes or follow-ups map back to their
 * source through GetSource.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using CMS.Ui.MenuCommands;
using CMS.Business.FollowUp;
using CMS.Business.User;
using CMS.Business.DataDriven;
using CMS.Business.Plugin;
using System.Linq;
using CMS.Business.Util;

namespace CMS.Ui.Case.Digest
{
	/// <summary>
	/// Contract for each activity plugin: ActivityManager calls Supports and
	/// GetObjects(IDDInfoDescriptor, bool) to list items, GetObjects(List&lt;ActivityItem&gt;) to
	/// expand them, NotifyClass and IsSource to find a source, and GetFollowUps to gather
	/// follow-ups.
	/// </summary>
	public interface IActivitySource
	{

		/// <summary>
		/// A human identifier of this plugin.
		/// </summary>
		string Name
		{
			get;
		}

		/// <summary>
		/// ActivityManager compares this with "oe.caseactivity"; if any visible source has that
		/// value, every source is told so through the flag passed to GetObjects.
		/// </summary>
		string ModelId
		{
			get;
		}

		/// <summary>
		/// Is the activity source visible on the desktop (section tree and reminders)
		/// </summary>
		bool IsVisible
		{
			get;
			set;
		}
		
		/// <summary>
		/// The CSClass of the object
		/// </summary>
		string NotifyClass
		{
			get;
		}

		/// <summary>
		/// Determines if the activity source will support given info descriptor. If yes then a random of the activity source's GetObjects method can be called to get activities on supported object.
		/// </summary>
		/// <param name="infoDes"> info descriptor for checking support </param>
		/// <returns> true if supports object </returns>
		bool Supports( IDDInfoDescriptor infoDes );

		/// <summary>
		/// ActivityManager.GetSource(IFollowUpInfo) returns the first registered source for which
		/// this returns true.
		/// </summary>
		bool IsSource(IInfo info);

		bool HasInfo(IInfo info, int infoID);

		bool Matches(IInfo infoA, IInfo infoB);

		/// <summary>
		/// Returns the timestamp and descriptor of each activity on infoDes, keyed by object id;
		/// the manager turns each entry into an ActivityItem that carries this source's Name.
		/// </summary>
		System.Collections.Generic.Dictionary<int, System.Tuple<DateTime, IDDInfoDescriptor>> GetObjects(IDDInfoDescriptor infoDes, bool isMatterViewActivitiesVisible = false);

        /// <summary>
        /// Receives only the items whose Source matched this source's Name, and returns the full
        /// activities for them.
        /// </summary>
        List<ActivityInfo> GetObjects(List<ActivityItem> ids);

		ActivityInfo MakeActivity( IInfo info, IDDInfoDescriptor infoDescriptor = null );

		string GetSubject( IInfo info );

		string GetMessage( IInfo info );

		Dictionary<string, string> GetDisplayProperties( IInfo info );

		CMSMenuCommand GetNewMenuCommand( IDDInfoDescriptor infoDes );

		ArrayList GetMenuCommands( IInfo info, IDDInfoDescriptor infoDes );

		void OnLaunch( IInfo info, bool readOnly );

		bool SetFollowUp( IFollowUpInfo followUpInfo, IUserInfo userInfo );

		bool RemoveFollowUp( IFollowUpInfo followUpInfo, IUserInfo userInfo );

		/// <summary>
		/// ActivityManager.GetFollowUps calls this on every registered source, visible or not, and
		/// sorts the combined elements as ActivityInfo by Timestamp.
		/// </summary>
		ArrayList GetFollowUps( IUserInfo userInfo, DateTime start, DateTime end );
	}

	/// <summary>
	/// Holds the name, model id and visibility of a source; everything that fetches or acts on
	/// activities is left abstract.
	/// </summary>
	public abstract class AActivitySource : IActivitySource
	{
		protected bool isVisible = true;
		protected string name = string.Empty;
		protected string modelId = string.Empty;

		public AActivitySource( string name, string modelId)
		{
			this.name = name;
			this.modelId = modelId;

			// The starting visibility comes from the config key
			// "cms.activity.<Name>.default.checked" and is true when that key is absent; name is
			// assigned first so the key can use it.
			isVisible = Config.CMSConfigurationSettings.GetConfigBoolean( string.Format( "cms.activity.{0}.default.checked", this.Name ), true );
		}
		
		public bool IsVisible
		{
			get { return this.isVisible; }
			set { this.isVisible = value; }
		}

		public string Name
		{
			get { return this.name; }
			// ActivityManager keys its registry by the Name read at registration, and a later
			// change here does not update that key.
			set { this.name = value; }
		}

		public string ModelId
		{
			get { return this.modelId; }
		}

		public abstract string NotifyClass
		{
			get;
		}

		public abstract bool Supports(IDDInfoDescriptor infoDes);

		public abstract bool IsSource(IInfo info);

		public abstract bool HasInfo(IInfo info, int infoID);

		public abstract bool Matches(IInfo infoA, IInfo infoB);

		public abstract Dictionary<int, Tuple<DateTime, IDDInfoDescriptor>> GetObjects(IDDInfoDescriptor infoDes, bool isMatterViewActivitiesVisible = false);

        public abstract List<ActivityInfo> GetObjects(List<ActivityItem> ids);

        public abstract ActivityInfo MakeActivity(IInfo info, IDDInfoDescriptor infoDescriptor = null);

		public abstract string GetSubject( IInfo info );

		public abstract string GetMessage(IInfo info);

		public abstract Dictionary<string, string> GetDisplayProperties( IInfo info );

		public abstract CMSMenuCommand GetNewMenuCommand( IDDInfoDescriptor infoDes );

		public abstract ArrayList GetMenuCommands( IInfo info, IDDInfoDescriptor infoDes );

		public abstract void OnLaunch( IInfo info, bool readOnly );

		public abstract bool SetFollowUp( IFollowUpInfo followUpInfo, IUserInfo userInfo );

		public abstract bool RemoveFollowUp( IFollowUpInfo followUpInfo, IUserInfo userInfo );

		public abstract ArrayList GetFollowUps( IUserInfo userInfo, DateTime start, DateTime end );
	}

	/// <summary>
	/// One full activity returned by a source; Description and Icon are fixed at construction,
	/// while the other values can be reassigned.
	/// </summary>
	public class ActivityInfo
	{
		private IInfo info = null;
		private string description = string.Empty;
		private DateTime dateTime = DateTimeUtil.MIN_VALUE;
		private IActivitySource source = null;
		private int icon = 0;
		private int ownerId = InfoBase.INVALID_ID;

		public IInfo Info
		{
			get { return this.info; }
            set { this.info = value; }
		}

		public int ID
		{
            // Reads through to Info, so Info must be non-null before ID is used.
            get { return this.info.ID; }
		}

		public string Description
		{
			get { return this.description; }
		}

		public DateTime Timestamp
		{
			get { return this.dateTime; }
			set { this.dateTime = value; }
		}

		public IDDInfoDescriptor SourceInfo
		{
			get;
			set;
		}

		public IActivitySource Source
		{
			get { return this.source; }
			set { this.source = value; }
		}

		public int Icon
		{
			get { return this.icon; }
		}

		public int OwnerId
		{
			get { return this.ownerId; }
			set { this.ownerId = value; }
		}

        /// <summary>
        /// sourceInfo is optional and stays null when it is omitted.
        /// </summary>
        public ActivityInfo( IInfo info, string description, DateTime dateTime, IActivitySource source, int icon, int ownerInfoId, IDDInfoDescriptor sourceInfo = null )
        {
            this.Info = info;
            this.description = description;
            this.Timestamp = dateTime;
            this.Source = source;
            this.icon = icon;
            this.OwnerId = ownerInfoId;
            this.SourceInfo = sourceInfo;
        }
	}

    /// <summary>
    /// Light reference to one activity: the Name of the source that produced it, the object id and
    /// its date; ActivityManager sorts these and later sends them back to their source by Source.
    /// </summary>
    public class ActivityItem
    {
        private string source = string.Empty;
        private int id = InfoBase.INVALID_ID;
        private DateTime date = DateTimeUtil.MIN_VALUE;
        private IDDInfoDescriptor itemInfo = null;

        
        public ActivityItem()
        {
        }


        public ActivityItem( string source, int id, DateTime date )
        {
            this.source = source;
            this.id = id;
            this.date = date;
        }

        /// <summary>
        /// Date is copied from Item1 and the whole tuple is also kept in ActiveItemDescriptor, so a
        /// later change to Date does not alter the tuple; the three-argument constructor leaves
        /// ActiveItemDescriptor null.
        /// </summary>
        public ActivityItem( string source, int id, Tuple<DateTime, IDDInfoDescriptor> activeItemDescriptor )
        {
            this.source = source;
            this.id = id;
            this.date = activeItemDescriptor.Item1;
            this.itemInfo = activeItemDescriptor.Item2;
            this.ActiveItemDescriptor = activeItemDescriptor;
        }

        /// <summary>
        /// Must match a registered source Name, ignoring case, before
        /// ActivityManager.GetObjects(List&lt;ActivityItem&gt;) is called, because its dictionary
        /// lookup throws KeyNotFoundException for an unknown name.
        /// </summary>
        public string Source
        {
            get { return this.source; }
            set { source = value; }
        }

        public int Id
        {
            get { return this.id; }
            set { id = value; }
        }

        public DateTime Date
        {
            get { return this.date; }
            set { date = value; }
        }

        public Tuple<DateTime, IDDInfoDescriptor> ActiveItemDescriptor
        {
            get;
            set;
        }
    }

	/// <summary>
	/// Single shared registry of activity sources; the static field creates it once when the type
	/// is first used, and plugins are loaded at that point.
	/// </summary>
	public class ActivityManager
	{
		private static ActivityManager instance = new ActivityManager();
		/// <summary>
		/// Keys ignore case, so two sources whose names differ only in case share one slot.
		/// </summary>
		private Dictionary<string, IActivitySource> activitySources = new Dictionary<string,IActivitySource>( StringComparer.OrdinalIgnoreCase );

		private ActivityManager()
		{
			PluginManager pluginManager = new PluginManager();
			pluginManager.PluginType = typeof( IActivitySourcePlugin );
			pluginManager.InterfacePlugin = true;
			ArrayList plugins = pluginManager.GetPlugins();
			// Each plugin's PluginInstance type is created with its parameterless constructor, and
			// a later source with the same Name replaces an earlier one.
			foreach( IActivitySourcePlugin sourcePlugin in plugins )
			{
				IActivitySource source = Activator.CreateInstance( sourcePlugin.PluginInstance ) as IActivitySource;
				this.activitySources[source.Name] =source;
			}
		}

		public static ActivityManager Instance
		{
			get { return ActivityManager.instance; }
		}


        public List<ActivityItem> GetObjects( IDDInfoDescriptor infoDes )
        {
            List<ActivityItem> items = new List<ActivityItem>();
            // Computed once before the loop: true when any visible source has model id
            // "oe.caseactivity", whether or not that source supports infoDes.
            bool isMatterViewActivitiesVisible = this.activitySources.Values.Any( x => x.ModelId == "oe.caseactivity" && x.IsVisible );

            foreach( IActivitySource source in this.activitySources.Values )
            {
                // Hidden sources, and sources that do not support the descriptor, add nothing.
                if( !source.IsVisible || !source.Supports(infoDes) )
                {
                    continue;
                }

                Dictionary<int, Tuple<DateTime, IDDInfoDescriptor>> ids = source.GetObjects(infoDes, isMatterViewActivitiesVisible);
                foreach(int id in ids.Keys)
                {
                    items.Add( new ActivityItem(source.Name, id, ids[id] ) );
                }
            }

            // ActivityItemComparer negates the date comparison, so the list runs newest first; an
            // item from two days ago comes before one from five days ago.
            items.Sort(new ActivityItemComparer());
            return items;
        }

        /// <summary>
        /// Groups items by source so that each source is called once with its whole batch; the
        /// result follows the grouping order rather than item order or date, and an empty input
        /// gives an empty list.
        /// </summary>
        public List<ActivityInfo> GetObjects( List<ActivityItem> items )
        {
            Dictionary<IActivitySource, List<ActivityItem>> sourceItems = new Dictionary<IActivitySource,List<ActivityItem>>();
            List<ActivityInfo> activities;

            // Allocated ids to the correct sources
            foreach( ActivityItem item in items )
            {
                if( !sourceItems.ContainsKey(this.activitySources[item.Source]) )
                {
                    sourceItems[this.activitySources[item.Source]] = new List<ActivityItem>();
                }
                sourceItems[this.activitySources[item.Source]].Add( item );
            }

            // Ask the corrcet sources for relevent information
            activities = new List<ActivityInfo>();
            foreach( IActivitySource source in sourceItems.Keys )
            {
                activities.AddRange( source.GetObjects( sourceItems[source] ) );
            }

            return activities;
        }

		/// <summary>
		/// Every source is asked, hidden ones included; ActivityComparer sorts by Timestamp
		/// ascending, so the earliest follow-up comes first.
		/// </summary>
		public ArrayList GetFollowUps( IUserInfo userInfo, DateTime start, DateTime end )
		{
			ArrayList list = new ArrayList();
			foreach( IActivitySource source in this.activitySources.Values )
			{
				list.AddRange( source.GetFollowUps( userInfo, start, end ) );
			}
			list.Sort( new ActivityComparer() );
			return list;
		}

		/// <summary>
		/// Builds a new list of distinct NotifyClass values on each read, removing duplicates with
		/// case-sensitive string equality.
		/// </summary>
		public IList<string> NotifySources
		{
			get
			{
				IList<string> list = new List<string>();
				foreach( IActivitySource source in this.activitySources.Values )
				{
					if( list.Contains( source.NotifyClass ) )
						continue;
					list.Add( source.NotifyClass );
				}
				return list;
			}
		}
		
		/// <summary>
		/// Matches NotifyClass without regard to case; the first match in registry order wins, and
		/// null means no source matched.
		/// </summary>
		public IActivitySource GetSource( string notifyClass )
		{
			foreach( IActivitySource source in this.activitySources.Values )
			{
				if( string.Compare( source.NotifyClass, notifyClass, true ) == 0 )
					return source;
			}
			return null;
		}

		/// <summary>
		/// Returns the first source whose IsSource claims the follow-up, or null if none does.
		/// </summary>
		public IActivitySource GetSource( IFollowUpInfo followUpInfo )
		{
			foreach( IActivitySource source in this.activitySources.Values )
			{
				if ( source.IsSource( followUpInfo ) )
					return source;
			}
			return null;
		}

		/// <summary>
		/// Returns a new list on each read, so callers can change it without affecting the
		/// registry.
		/// </summary>
		public List<IActivitySource> Sources
		{ 
		    get 
		    { 
                return new List<IActivitySource>(this.activitySources.Values) ;
		    } 
        }
    }

	/// <summary>
	/// Orders ActivityInfo by Timestamp ascending; the non-generic overload lets ArrayList.Sort use
	/// it by casting each element with as.
	/// </summary>
	public class ActivityComparer : IComparer, IComparer<ActivityInfo>
	{
		#region IComparer Members

		public int Compare(object x, object y)
		{
			return this.Compare( x as ActivityInfo, y as ActivityInfo );
		}

		#endregion
		#region IComparer<ActivityInfo> Members

		public int Compare(ActivityInfo x, ActivityInfo y)
		{
			return x.Timestamp.CompareTo( y.Timestamp );
		}

		#endregion
	}

    /// <summary>
    /// Sorts by Date descending, the reverse of ActivityComparer, so the newest items come first.
    /// </summary>
    public class ActivityItemComparer : IComparer<ActivityItem>
    {
        #region IComparer<ActivityItem> Members

        public int Compare( ActivityItem x, ActivityItem y )
        {
            return x.Date.CompareTo( y.Date ) * -1;
        }

        #endregion
    }
}
