/*
 * Client contract that joins the data-driven, info and property interfaces and adds a reference, a
 * closed flag and a replacement alias. It also exposes a read-only short address and email list
 * and a method returning phone details as text.
 */
using System.Collections.Generic;

using CMS.Business.DataDriven;
using CMS.Business.Util;

namespace CMS.Business.Client
{
    public interface IClientInfo : IDataDrivenInfo, IInfo, IInfoProperties
    {
        #region Additional Persistent Properties

        string Reference
        {
            get;
            set;
        }

        string ShortAddress
        {
            get;
        }

        List<string> Emails
        {
            get;
        }

        bool Closed
        {
            get;
            set;
        }

        string ReplacementAlias
        {
            get;
            set;
        }

        #endregion

        #region Additional Methods

        string ToPhoneString();

        #endregion
    }
}
