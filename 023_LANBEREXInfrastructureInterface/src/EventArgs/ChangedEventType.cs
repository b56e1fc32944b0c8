namespace LANBEREX.Infrastructure.Interface.EventArgs
{
	/// <summary>
	/// None is the zero value and so is the default for an unset field.
	/// </summary>
	public enum ChangedEventType
	{
		None,
		Created,
		Updated,
		Deleted,
		Reset,
		// Other names the callers give the same changes.
		Added = Created,
		New = Created,
		Insert = Created,
		Modified = Updated,
		Changed = Updated,
		Update = Updated
	}
}
