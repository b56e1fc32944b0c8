namespace CMS.Business.DataDriven
{
	/// <summary>
	/// Defines aptitude to receive "Schema Changed" notifications.
	/// </summary>
	public interface ISchemaChangedHook
	{
		/// <summary>
		/// Receives "Schema Changed" notifications.
		/// </summary>
		/// <param name="modelId">Id of model which schema changed.</param>
		/// <param name="userId">User sending the notification.</param>
		void NotifySchemaChanged(string modelId, int userId);
	}
}
