namespace LANBEREX.Infrastructure.Domain.Constants { 
	/// <summary>
	/// No explicit values, so members number from zero in order; inserting or reordering changes
	/// stored numbers.
	/// </summary>
	public enum ConfigScopeType { 		
		/// <summary>
		/// The value was stored application wide
		/// </summary>
		GlobalScope, 		
		/// <summary>
		/// The value was stored on this specific server
		/// </summary>
		ServerScope, 		
		/// <summary>
		/// The value was stored on this specific client
		/// </summary>
		ClientScope, 		
		/// <summary>
		/// The value was stored for this user, and can be seen on any machine
		/// where the user logs in
		/// </summary>
		UserScope, 		
		/// <summary>
		/// The value was stored locally for this user (per client)
		/// </summary>
		UserLocalScope, 		
		/// <summary>
		/// The value was stored for this user, and roams with the user
		/// </summary>
		UserRoamingScope,
		Global = GlobalScope,
		Enterprise = GlobalScope,
		OU = ServerScope,
		Organization = ServerScope,
		App = ClientScope,
		User = UserScope,
		IndividualUser = UserScope,
		LocalApplication = UserLocalScope,
		LocalUser = UserRoamingScope,
		System = LocalApplication }
}
