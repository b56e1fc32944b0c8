/*
 * Wraps an Employee for the client UI, adding display names, role and UPN lookups, per-day target
 * editing and billing-grade queries on top of EmployeeDecorator. When the inner employee is
 * decorated or Entity is assigned, the entity is wrapped in a FormattedEntity and the inner
 * employee's entity is kept in step. A background task then resolves the user's Windows SID to a
 * user principal name and raises a UPN change when it is done. The By Day properties parse the
 * comma-separated PerDay strings into DailyTarget objects and write them back when assigned.
 * Equality, hashing and sorting use EmployeeID and ShortName.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Principal;
using System.Threading.Tasks;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Library.ActiveDirectory;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Interface.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Interface.Services;
using System.Drawing;

namespace LANBEREX.SmartClient.BusinessCore.BusinessEntities
{
	[DataContract]
	public class FormattedEmployee : EmployeeDecorator, IResource, IComparable
	{
		#region Constructors

		public FormattedEmployee() : this(new Employee())
		{
		}

		public FormattedEmployee(Employee employee) : base(employee)
		{
		}

		#endregion

		#region Overrides

		/// <summary>
		/// Runs with the inner employee and leaves Entity, roles and the UPN untouched when the
		/// employee has no entity. Assigning Entity here goes through its setter, so the inner
		/// employee's entity is replaced by the wrapper's Inner and the change notifications fire.
		/// </summary>
		protected override void OnDecorate(Employee inner)
		{
			if (inner.Entity != null)
			{
				Entity = new FormattedEntity(inner.Entity);

				if (inner.Entity.User != null)
				{
					// Role names are captured once here from the user's UserRoles; a later Entity
					// assignment does not refresh them.
					roles = inner.Entity.User.UserRoles.Select(ur => ur.Role.RoleName).ToArray();
				}
				else
				{
					// An entity with no user gets an empty array, so RolesSummary yields an empty
					// string.
					roles = new string[]{};
				}

                ResolveSID();
			}
		}

		#endregion

		#region Properties

		public string Initials
		{
			get
			{
				if (Entity == null)
					return null;

				return Entity.Initials;
			}
		}

		[Obsolete("Consider using SortName or FullName instead")]
		public string ShortName
		{
			get { return Entity.ShortName; }
		}

		public string SortName
		{
			get { return Entity.SortName; }
		}

		public string FullName
		{
			get
			{
                if (Entity == null)
					return null;

				return Entity.FullName;
			}
		}

		public string PreferredContact
		{
			get
			{
				if (Entity == null)
					return null;

				return Entity.PrimaryAssociateContact;
			}
		}


		/// <summary>
		/// Serialized wrapper whose Inner is also held by base.Entity; the two are kept in step
		/// only through the Entity setter.
		/// </summary>
		[DataMember] private FormattedEntity entity;

		public FormattedEntity Entity
		{
			get { return entity; }
			set
			{
				// Only a different value triggers the swap, the notifications and a new SID
				// lookup.
				if (entity != value)
				{
					NotifyPropertyChanging("Entity");
					entity = value;
					base.Entity = value == null ? null : value.Inner;
                    NotifyPropertyChanged("Entity");

                    // FullName and ShortName are read through Entity, so bound views are told to
                    // refresh them too.
                    NotifyPropertyChanged("FullName");
                    NotifyPropertyChanged("ShortName");

                    ResolveSID();
				}
			}
		}

        public string UserName
        {
            get
            {
                if (Entity == null || Entity.User == null)
                    return null;

                return Entity.User.UserName;
            }
        }

        public string EmailID
        {
            get
            {
                if (Entity == null || Entity.User == null)
                    return null;

                return Entity.User.EmailID;
            }
        }

        /// <summary>
        /// Filled by the background lookup in ResolveSID; while it is null or empty, UPN falls back
        /// to the raw SID.
        /// </summary>
        string _userPrincipalName = null;

        /// <summary>
        /// Returns the looked-up principal name once the task has finished, and the SID before that
        /// or when the lookup failed or produced nothing.
        /// </summary>
        public string UPN
        {
            get
            {
                if (Entity == null || Entity.User == null)
                    return null;

                if (!string.IsNullOrEmpty(_userPrincipalName))
                    return _userPrincipalName;

                return Entity.User.SID;
            }
        }

        /// <summary>
        /// Clears the previous result first, so a UPN from an earlier entity is never returned. It
        /// then starts the directory lookup on a thread-pool task. Callers are not blocked and
        /// learn of the result only through the UPN change notification.
        /// </summary>
        protected void ResolveSID()
        {
            _userPrincipalName = null;
            var sourceEntity = Entity != null ? Entity.User : null;

            if (sourceEntity != null && !string.IsNullOrEmpty(sourceEntity.SID))
            { 
                System.Threading.Tasks.Task.Factory.StartNew(() =>
                    {
                        // Any failure, including a malformed SID rejected by the
                        // SecurityIdentifier constructor, is swallowed and leaves the field null.
                        try
                        {
                            _userPrincipalName = GetUpnFromSid(sourceEntity.SID);
                        }
                        catch
                        {
                        }
                        finally
                        {
                            // Raised in finally so listeners re-read UPN whether or not the lookup
                            // succeeded; the notification comes from the task's thread, not the
                            // caller's.
                            NotifyPropertyChanged("UPN");
                        }
                    });
            }
        }

        /// <summary>
        /// Looks the SID up in the "WindowsSidToUpn" cache from the work item's ILookUpCacheService
        /// and queries the directory only on a miss. The result is added to the cache, so later
        /// employees with the same SID skip the query. With no work item, service or cache, the
        /// directory is queried every time.
        /// </summary>
        private string GetUpnFromSid(string sid)
        {
            string upn = null;

            ILookUpCacheService lookUp = null;

            if (WorkItem != null)
                lookUp = WorkItem.Services.Get<ILookUpCacheService>();

            ICacheManager<string, string> cacheManager = null;

            if (lookUp != null)
                cacheManager = lookUp.GetCache<string, string>("WindowsSidToUpn");

            if (cacheManager != null && cacheManager.Contains(sid))
            {
                upn = cacheManager.GetData(sid);
            }
            else
            {
                upn = DirectoryUtils.GetUpnFromSid(new SecurityIdentifier(sid));

                if (cacheManager != null)
                {
                    cacheManager.Add(sid, upn);
                }
            }

            return upn;
        }

        /// <summary>
        /// Joins role names with ", ", so roles Admin and Billing give "Admin, Billing".
        /// </summary>
        public string RolesSummary { get { return string.Join(", ", roles.ToArray()); } }

		#endregion

		public override string ToString()
		{
			// Uses ShortName ("Last, First" for individuals); CompareTo sorts by this string, so
			// changing it changes list order.
			return ShortName;
		}
        
        [DataMember] private string[] roles;

		#region Properties

		#region IResource Implementation
		/// <summary>
		/// IResource identity maps straight onto EmployeeID, so setting ResourceID changes the
		/// employee's ID.
		/// </summary>
		public long ResourceID
		{
			get { return EmployeeID; }
			set { EmployeeID = value; }
		}

		public string ResourceName
		{
			get { return FullName; }
			// The setter discards its value; ResourceName always follows FullName.
			set { }
		}

		public int Color { get; set; }

		public Image Image { get; set; }

		#endregion IResource Implementation

		#region Signature

		private Image _signature = null;
		/// <summary>
		/// Downloads the image named by StorageID through IStorageClientService and caches it. It
		/// returns null when StorageID is blank or the download leaves no local file; in that case
		/// a later read tries the download again.
		/// </summary>
		public Image Signature
		{
			get
			{
				// get lazily, when first accessed
				if (string.IsNullOrWhiteSpace(StorageID)) return null;

				if (_signature == null)
				{
					var localFileInfo = WorkItem.Services.Get<IStorageClientService>().Download(new Uri(StorageID), false);
					if (string.IsNullOrWhiteSpace(localFileInfo?.LocalLocation) || !File.Exists(localFileInfo.LocalLocation)) return null;
					_signature = Image.FromFile(localFileInfo.LocalLocation);
				}
				return _signature;
			}
			set
			{
				// The getter checks StorageID first, so an assigned image is returned only while
				// StorageID is non-blank, and assigning null makes the next read download again.
				if (_signature != value)
				{
					_signature = value;
					NotifyPropertyChanged("Signature");
				}
			}
		}

		#endregion Signature

		#region By Day Targets
		/// <summary>
		/// Parsed once from PerDayTargetUnits on first read and then cached. Editing a day on the
		/// returned object changes only this cache; PerDayTargetUnits is rewritten only when the
		/// property itself is assigned.
		/// </summary>
		private DailyTarget<int?> _byDayTargetUnits = null;

		public DailyTarget<int?> ByDayTargetUnits
		{
			get
			{
				if (_byDayTargetUnits != null)
					return _byDayTargetUnits;

				_byDayTargetUnits = new DailyTarget<int?>(PerDayTargetUnits);
				return _byDayTargetUnits;
			}
			set
			{
				_byDayTargetUnits = value;
				// Serializes the seven days back into the comma string, Sunday first.
				PerDayTargetUnits = _byDayTargetUnits.ToString();
			}
		}

		/// <summary>
		/// Same cache-and-write-back pattern as ByDayTargetUnits, over PerDayTargetAmount.
		/// </summary>
		private DailyTarget<decimal?> _byDayTargetAmount = null;

		public DailyTarget<decimal?> ByDayTargetAmount
		{
			get
			{
				if (_byDayTargetAmount != null)
					return _byDayTargetAmount;

				_byDayTargetAmount = new DailyTarget<decimal?>(PerDayTargetAmount);
				return _byDayTargetAmount;
			}
			set
			{
				_byDayTargetAmount = value;
				PerDayTargetAmount = _byDayTargetAmount.ToString();
			}
		}

		/// <summary>
		/// Same pattern over PerDayNonChargeableTargetUnits.
		/// </summary>
		private DailyTarget<int?> _byDayNonChargeableTargetUnits = null;

		public DailyTarget<int?> ByDayNonChargeableTargetUnits
		{
			get
			{
				if (_byDayNonChargeableTargetUnits != null)
					return _byDayNonChargeableTargetUnits;
				_byDayNonChargeableTargetUnits = new DailyTarget<int?>(PerDayNonChargeableTargetUnits);
				return _byDayNonChargeableTargetUnits;
			}
			set
			{
				_byDayNonChargeableTargetUnits = value;
				PerDayNonChargeableTargetUnits = _byDayNonChargeableTargetUnits.ToString();
			}
		}

		/// <summary>
		/// Same pattern over PerDayNonChargeableTargetAmount.
		/// </summary>
		private DailyTarget<decimal?> _byDayNonChargeableTargetAmount = null;

		public DailyTarget<decimal?> ByDayNonChargeableTargetAmount
		{
			get
			{
				if (_byDayNonChargeableTargetAmount != null)
					return _byDayNonChargeableTargetAmount;

				_byDayNonChargeableTargetAmount = new DailyTarget<decimal?>(PerDayNonChargeableTargetAmount);
				return _byDayNonChargeableTargetAmount;
			}
			set
			{
				_byDayNonChargeableTargetAmount = value;
				PerDayNonChargeableTargetAmount = _byDayNonChargeableTargetAmount.ToString();
			}
		}
		#endregion
		#endregion

		#region By Day Targets - Nested class


		/// <summary>
		/// Holds one value per DayOfWeek, parsed from and written back to a comma-separated string
		/// whose positions follow DayOfWeek numbering, Sunday = 0 to Saturday = 6. For int?,
		/// "0,8,8,8,8,8,0" gives Monday to Friday 8 and the weekend 0.
		/// </summary>
		public class DailyTarget<T>
		{
			private Dictionary<DayOfWeek, T> _targets;

			public DailyTarget(string value)
			{
				_targets = ParseByDayTargets<T>(value);
			}

			public T Monday
			{
				get { return _targets[DayOfWeek.Monday]; }
				set { _targets[DayOfWeek.Monday] = value; }
			}

			public T Tuesday
			{
				get { return _targets[DayOfWeek.Tuesday]; }
				set { _targets[DayOfWeek.Tuesday] = value; }
			}

			public T Wednesday
			{
				get { return _targets[DayOfWeek.Wednesday]; }
				set { _targets[DayOfWeek.Wednesday] = value; }
			}

			public T Thursday
			{
				get { return _targets[DayOfWeek.Thursday]; }
				set { _targets[DayOfWeek.Thursday] = value; }
			}

			public T Friday
			{
				get { return _targets[DayOfWeek.Friday]; }
				set { _targets[DayOfWeek.Friday] = value; }
			}

			public T Saturday
			{
				get { return _targets[DayOfWeek.Saturday]; }
				set { _targets[DayOfWeek.Saturday] = value; }
			}

			public T Sunday
			{
				get { return _targets[DayOfWeek.Sunday]; }
				set { _targets[DayOfWeek.Sunday] = value; }
			}

			/// <summary>
			/// Converts position i to the value for (DayOfWeek)i using the TypeDescriptor converter
			/// for T. A blank input leaves seven nulls, so every day gets default(T), which is null
			/// for the nullable types used here.
			/// </summary>
			private Dictionary<DayOfWeek, T> ParseByDayTargets<T>(string value)
			{
				var byDayTargets = new Dictionary<DayOfWeek, T>();

				var byDayTargetList = new string[7];
				if (!string.IsNullOrWhiteSpace(value))
				{
					byDayTargetList = value.Split(',');
				}

				for (var day = 0; day < 7; day++)
				{
					var typeConv = TypeDescriptor.GetConverter(typeof(T));
					if (typeConv != null && byDayTargetList[day] != null)
					{
						// For nullable T an empty slot converts to null; in ",,8,,,," only Tuesday
						// gets 8.
						byDayTargets[(DayOfWeek)day] = (T) typeConv.ConvertFromString(byDayTargetList[day]);
					}
					else
					{
						byDayTargets[(DayOfWeek)day] = default(T);
					}
				}

				return byDayTargets;
			}


			/// <summary>
			/// An unset nullable day prints as an empty string, so a target with only Monday 8
			/// writes ",8,,,,,", and that parses back to the same values.
			/// </summary>
			public override string ToString()
			{
                string[] items = new string[7];

                for (int day = 0; day < 7; day++)
                {
                    items[day] = _targets[(DayOfWeek)day].ToString();
                }

				return string.Join(",", items);
			}

			/// <summary>
			/// Returns the live dictionary, so changes made through it show up in the day
			/// properties and in ToString.
			/// </summary>
			public Dictionary<DayOfWeek, T> ToDictionary()
			{
				return _targets;
			}
		}
		#endregion

		#region Effective Billing Grades
		/// <summary>
		/// Returns Effective Billable Grade ID
		/// </summary>
		public long? EffectiveAsAtBillingGradeId(DateTime date)
		{
			// Picks the non-deleted row with the latest EffectiveFrom whose day is on or before
			// date; date keeps its time, so a row effective today qualifies. With rows from day 10
			// and day 40, asking at day 25 gives the day-10 grade, and asking before day 10 gives
			// null.
			var billingGrades = EmployeeBillingGrades;
			if (billingGrades == null)
				return null;

			return billingGrades.Where(ebg => ebg.EffectiveFrom.Date <= date && ebg.IsDeleted == false)
			                           .OrderByDescending(ebg => ebg.EffectiveFrom)
			                           .FirstOrDefault()
			                           ?.BillingGradeID;
		}

		/// <summary>
		/// Returns the Current Effective Billable Grade ID
		/// </summary>
		public long? CurrentBillingGradeID
		{
			get { return EffectiveAsAtBillingGradeId(DateTime.Now); }
		}

		/// <summary>
		/// Returns the name of the Billing Grade effective at the given date
		/// </summary>
		/// <param name="date">Date the the BillingGrade should be effective from.</param>
		public string EffectiveAsAtBillingGradeString(DateTime date)
		{
			// Resolves the effective ID, then takes the first EmployeeBillingGrades row with that
			// ID and returns its grade name, or null. The ID is recomputed for each row scanned.
			return EmployeeBillingGrades.FirstOrDefault(ebg => ebg.BillingGradeID == EffectiveAsAtBillingGradeId(date))?.BillingGrade?.BillingGradeName;
		}

		public string CurrentBillingGradeString
		{
			get { return EffectiveAsAtBillingGradeString(DateTime.Now); }
		}
		
		#endregion
		#region IComparable Implementation

		/// <summary>
		/// Orders by ToString (ShortName) with culture-sensitive comparison. A null argument sorts
		/// before this instance, and any other type throws ArgumentException.
		/// </summary>
		public int CompareTo(object other)
		{
			if (other == null)
				return 1;

			if (!(other is FormattedEmployee))
				throw new ArgumentException();

			return this.ToString().CompareTo(other.ToString());
		}

		#endregion

		#region Overrides - Equals & GetHashCode

		/// <summary>
		/// Saved employees are equal when their EmployeeIDs match, whatever their other fields; an
		/// employee with ID 0 falls back to base equality.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj == null || GetType() != obj.GetType())
				return false;

			if (EmployeeID == 0)
				return base.Equals(obj);

			return EmployeeID == ((FormattedEmployee) obj).EmployeeID;
		}

		/// <summary>
		/// Mirrors Equals: the ID's hash once saved and the base hash before, so the hash changes
		/// when an ID is assigned.
		/// </summary>
		public override int GetHashCode()
		{
			if (EmployeeID != 0)
				return EmployeeID.GetHashCode();

			return base.GetHashCode();
		}

		#endregion
	}
}
