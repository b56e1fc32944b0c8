namespace CMS.Ui.Tag
{
    /// <summary>
    /// The values available to determine whether changing a node label
    /// will Update properties of the node to be consistent with the label
    /// or not.
    /// </summary>
    public enum NodeUpdate
    {
        /// <summary>
        /// Changing the label or text of the node is independent
        /// of possible properties of the node, such as TagName.
        /// </summary>
        Independent,

        /// <summary>
        /// Changing the Text of the node causes the TagName property
        /// to be updated to be consistent with the node's label.
        /// </summary>
        LinkedToTagName,

        /// <summary>
        /// Changing the Text of the node causes a TagInfo property
        /// to be updated to be consistent with the node's label.
        /// </summary>
        LinkedToTagInfo
    }
}
