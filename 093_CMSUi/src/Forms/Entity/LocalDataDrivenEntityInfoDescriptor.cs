/*
 * A descriptor built from a data-driven info object that also holds the child rows shown under it.
 * The constructor copies the descriptor attributes and then walks the PARTIES collection. Each
 * party entry with exactly one linked "Party" item becomes an InnerEntityGridRow.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace CMS.Ui.Forms.Entity;

public class LocalDataDrivenEntityInfoDescriptor : CMS.Business.DataDriven.DataDrivenEntityInfoDescriptor
{
    private CMS.Business.DataDriven.IDataDrivenInfo info = null;
    private BindingList<IEntityGridRow> children = new BindingList<IEntityGridRow>();

    public BindingList<IEntityGridRow> Children
    {
        get { return children; }
        set { children = value; }
    }

    public CMS.Business.DataDriven.DataDrivenEntityInfoDescriptor Descriptor
    {
        get
        {
            // Builds a new plain descriptor from the stored info on every access, so callers never
            // get this object or its Children.
            return new CMS.Business.DataDriven.DataDrivenEntityInfoDescriptor(info);
        }
    }

    public LocalDataDrivenEntityInfoDescriptor(CMS.Business.DataDriven.IDataDrivenInfo info)
        : base(info.ModelId, info.ID, info.Name)
    {
        this.info = info;
        base.Attributes = CMS.Business.DataDriven.EntityUtil.GetDescriptorAttributes(info);

        var att = CMS.Business.DataDriven.EntityUtil.GetAttribute(CMS.Business.DataDriven.KnownEntityAttributeRoles.PARTIES, info);
        var list = new BindingList<IEntityGridRow>();
        // Children stays empty when the PARTIES attribute is missing, is not a one-to-many
        // collection, or has no entries.
        if (att != null && att.Value is CMS.Business.DataDriven.OneToManyCollection && (att.Value as CMS.Business.DataDriven.OneToManyCollection).Count != 0)
        {
            foreach (CMS.Business.DataDriven.IDataDrivenInfo subInfo in (List<CMS.Business.DataDriven.IDataDrivenOneToManyInfo>)(att.Value as CMS.Business.DataDriven.OneToManyCollection))
            {
                var att2 = CMS.Business.DataDriven.EntityUtil.GetAttribute("Party", subInfo);
                // Entries whose Party collection is missing or holds zero or several items are
                // skipped, so Children can have fewer rows than PARTIES has entries.
                if (att2 != null && att2.Value is CMS.Business.DataDriven.OneToManyCollection && (att2.Value as CMS.Business.DataDriven.OneToManyCollection).Count == 1)
                {
                    var subSubInfo = ((List<CMS.Business.DataDriven.IDataDrivenOneToManyInfo>)(att2.Value as CMS.Business.DataDriven.OneToManyCollection))[0];
                    var descriptorAttributes = CMS.Business.DataDriven.EntityUtil.GetDescriptorAttributes(subSubInfo);
                    list.Add(new InnerEntityGridRow(new CMS.Business.DataDriven.DataDrivenEntityInfoDescriptor(subSubInfo), new List<string>()));
                }
            }
        }
        this.Children = list;
    }
}
