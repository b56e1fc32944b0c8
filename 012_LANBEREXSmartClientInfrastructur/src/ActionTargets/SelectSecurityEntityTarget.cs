/*
 * Payload for selecting security entities. The sender sets the filter and mode flags, and the
 * receiver writes its choice back into SelectedEntities. SelectedEntity then reads the first item
 * of that list.
 */
using System.Collections.Generic;
using System.Linq;

using LANBEREX.Infrastructure.Security.Constants;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;


namespace LANBEREX.SmartClient.Infrastructure.Interface.ActionTargets
{
	public class SelectSecurityEntityTarget
	{
		private System.Nullable<LANBEREX.Infrastructure.Security.Constants.SecurityEntityType> entityTypeFilter;
		private bool defaultSearchOnOpen;
	    private bool showInactive;

		/// <summary>
		/// Defaults: the search runs on open, while ACL select mode and inactive display are off.
		/// MultipleSelect is left at its default of false.
		/// </summary>
		public SelectSecurityEntityTarget()
		{
			this.DefaultSearchOnOpen = true;
            this.ACLSelectMode = false;
            this.ShowInactive = false;
		}

		/// <summary>
		/// Null means that no entity type filter is applied.
		/// </summary>
		public System.Nullable<SecurityEntityType> EntityTypeFilter
		{
			get { return this.entityTypeFilter; }
			set { this.entityTypeFilter = value; }
		}

		public bool DefaultSearchOnOpen
		{
			get { return this.defaultSearchOnOpen; }
			set { this.defaultSearchOnOpen = value; }
		}

		public bool MultipleSelect { get; set; }

        public bool ACLSelectMode { get; set; }

		/// <summary>
		/// Receivers of this target can use this property to pass back the selected items, preferably when this property is set to true.
		/// </summary>
		public IList<UISecurityEntity> SelectedEntities { get; set; }

		public bool ShowInactive
		{
			get { return showInactive; }
			set { showInactive = value; }
		}

		/// <summary>
		/// Returns the first of SelectedEntities, or null when that list is null or empty.
		/// </summary>
		public UISecurityEntity SelectedEntity
		{
			get {
					if (this.SelectedEntities != null)
						return this.SelectedEntities.FirstOrDefault();
		    	return null;
		  		}
		}
	}
}
