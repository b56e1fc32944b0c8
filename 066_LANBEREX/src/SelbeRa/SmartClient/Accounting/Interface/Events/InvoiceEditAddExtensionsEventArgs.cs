/*
 * Event data naming which invoice edit extension type to add; the constructor sets it.
 */
using System;
using SelbeRa.SmartClient.Accounting.Interface;

namespace SelbeRa.SmartClient.Accounting.Interface.Events
{
    public class InvoiceEditAddExtensionsEventArgs : EventArgs
    {
        public InvoiceEditAddExtensionsEventArgs(InvoiceEditExtensionType type)
        {
            this.ExtensionType = type;
        }

        public InvoiceEditExtensionType ExtensionType { get; set; }
    }
}
