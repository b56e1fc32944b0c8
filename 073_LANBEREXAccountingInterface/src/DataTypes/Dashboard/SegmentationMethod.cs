namespace LANBEREX.Accounting.Interface.DataTypes.Dashboard
{
    /// <summary>
    /// Represents the segmentation method.
    /// </summary>
    public enum SegmentationMethod
    {
        /// <summary>
        /// Segment by matter category.
        /// </summary>
        MatterCategory,
        /// <summary>
        /// Segment by department.
        /// </summary>
        Department,
    }
}
