/*
 * Process-wide singleton that relays change notices: Update raises SourceObjectChanged with the
 * changed info object and the list of changed names.
 */
using System;

namespace CMS.Business.DataDriven
{
	#region SourceObjectRegistry

	public class SourceObjectRegistry
	{
		#region Singleton

		private SourceObjectRegistry() {}


		static SourceObjectRegistry instance = new SourceObjectRegistry();

		public static SourceObjectRegistry Instance {
			get { return instance; }
		}

		#endregion

		/// <summary>
		/// NonSerialized on the backing field keeps subscribers out of serialized state.
		/// </summary>
		[field: NonSerialized] public event SourceObjectEventHandler SourceObjectChanged;

		/// <summary>
		/// Updates the specified modified.
		/// </summary>
		/// <param name="info">The info.</param>
		/// <param name="changed">The modified.</param>
		public void Update( IDataDrivenInfo info, System.Collections.Generic.List<string> changed)
		{
			// With no subscribers Update does nothing.
			if ( SourceObjectChanged != null )
				SourceObjectChanged( info, changed );
		}

	}

	#endregion
}
