/*
 * Describes a stored booklet definition, which can derive its content list by applying a case
 * profile for a given data-driven info descriptor.
 */
using System.Collections.Generic;
using CMS.Business.DataDriven;

namespace CMS.Business.Booklet
{
    public interface IBooklet
    {
        int ID { get; set; }
        int InfoId { get; set; }
        string Name { get; set; }
        string Description { get; set; }
        int SeperatorSheetId { get; set; }

        List<IBookletContent> ApplyCaseProfile(IDDInfoDescriptor infoDes);
    }
}
