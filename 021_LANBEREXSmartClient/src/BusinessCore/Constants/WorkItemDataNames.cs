namespace LANBEREX.SmartClient.BusinessCore.Constants
{
    /// <summary>
    /// Holds the keys for data that is stored in work items.
    /// </summary>
    public class WorkItemDataNames
    {
        /// <summary>The name of the data item that holds a reference to selected Matter.</summary>
        public const string Matter = "MatterDetailsWorkItemDataNames:Matter";
    }
}
