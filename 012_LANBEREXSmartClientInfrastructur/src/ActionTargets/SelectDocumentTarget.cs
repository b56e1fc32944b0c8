/*
 * Payload describing a document to select: matter and client IDs that stay null when unset, plus
 * file name, safe file name and storage ID strings.
 */
using System;


namespace LANBEREX.SmartClient.Infrastructure.Interface.ActionTargets
{
    public class SelectDocumentTarget
    {
        public Nullable<long> MatterID { get; set; }

        public Nullable<long> ClientID { get; set; }

        public string FileName { get; set; }

        public string SafeFileName { get; set; }

        public string StorageID { get; set; }
    }
}
