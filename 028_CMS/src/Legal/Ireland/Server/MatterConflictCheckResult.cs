/*
 * Holds four strings, a matter's name and reference and a client's name and reference, with no
 * logic; [Serializable] allows its serialization.
 */
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Config;
using CMS.Data;
using CMS.Security;
using System;

namespace CMS.Legal.Ireland.Server
{
    [Serializable]
    public class MatterConflictCheckResult
    {
        public string MatterName { get; set; }

        public string MatterReference { get; set; }

        public string ClientName { get; set; }

        public string ClientReference { get; set; }
    }

}
