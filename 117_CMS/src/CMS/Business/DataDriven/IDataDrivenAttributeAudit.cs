/*
 * Read-only record of one attribute value at a version, with its user and date; only Comment is
 * writable.
 */
using System;
using CMS.Business.User;

namespace CMS.Business.DataDriven
{
    public interface IDataDrivenAttributeAudit
    {
        int ID { get; }
        int InfoId { get; }
        string ModelId { get; }
        string AttributeName { get; }
        IUserInfo User { get; }
        int Version { get; }
        DateTime Date { get; }
        string Comment { set; get; }
        object Value { get; }
    }


}
