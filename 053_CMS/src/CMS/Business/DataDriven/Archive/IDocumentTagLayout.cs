/*
 * Describes a document's tag layout as a list of nodes; the node kinds are section, tag and tag
 * structure, each with a display name given as a Description attribute.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace CMS.Business.DataDriven.Archive
{
    public enum DocumentTagLayoutNodeType
    {
        [Description("Section")]
        Section,
        [Description("Tag")]
        Tag,
        [Description("Tag Structure")]
        TagStructure
    }


    public interface IDocumentTagLayout
    {
        int DocumentId { get; }

        List<IDocumentTagLayoutNode> Layouts { get; }
    }
}
