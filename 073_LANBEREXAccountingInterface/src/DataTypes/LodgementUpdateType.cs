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
        Delete
    }
}
