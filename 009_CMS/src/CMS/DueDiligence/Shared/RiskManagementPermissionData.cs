namespace CMS.DueDiligence.Shared
{
    using System;

    /// <summary>
    /// Class to hold permission data.
    /// </summary>
    [Serializable]
    public class RiskManagementPermissionData
    {
        /// <summary>
        /// Property for matter risk manegement permission
        /// </summary>
        public bool ModifyDefaultMRA { get; set; }
    }
}
