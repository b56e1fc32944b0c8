namespace LANBEREX.Accounting.Interface.DataTypes
{
    /// <summary>
    /// Indicates the type of update that has been made.
    /// </summary>
    public enum LodgementUpdateType
    {
        /// <summary>
        /// When the lodgement has been created.
        /// </summary>
        Create,
        /// <summary>
        /// When the lodgement has been updated.
        /// </summary>
        Update,
        /// <summary>
        /// When the lodgement has been progressed.
        /// </summary>
        Progress,
        /// <summary>
        /// When the lodgement has been deleted.
        /// </summary>
        Delete,
        /// <summary>
        /// When the lodgement has been cleared by the bank: 107's bank transaction import lodges a
        /// statement's credit so.
        /// </summary>
        Clear = 4
    }
}
