/*
 * Wraps one LedgerEntryData for report binding. Most properties pass inner fields through
 * unchanged. SupplierReference and Reason are renamed views of SupplierRef and Description.
 * Description builds a single readable line from the client, matter, supplier, reference and
 * reason fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports;

namespace LANBEREX.SmartClient.Accounting.BusinessEntities.Reports
{
    public class FormattedLedgerEntryData : Decorator<LedgerEntryData>
    {
        public DateTime EntryDate
        {
            get
            {
                return base.Inner.EntryDate;
            }
        }

        public FormattedLedgerEntryData(LedgerEntryData inner) : base(inner) { }
        
        public string MatterNumber
        {
            get
            {
                return base.Inner.MatterNumber;
            }
        }
        
        public string MatterDetails
        {
            get
            {
                return base.Inner.MatterDetails;
            }
        }
        
        public string ClientName
        {
            get
            {
                return base.Inner.ClientName;
            }
        }
        
        public string SupplierName
        {
            get
            {
                return base.Inner.SupplierName;
            }
        }

        public string InvoiceNumber
        {
            get
            {
                return base.Inner.InvoiceNumber;
            }
        }
        
        public bool IsDebit
        {
            get
            {
                return base.Inner.IsDebit;
            }
        }
        
        public decimal Amount
        {
            get
            {
                return base.Inner.Amount;
            }
        }

        public string SupplierReference
        {
            get
            {
                // Reads the inner SupplierRef field.
                return base.Inner.SupplierRef;
            }
        }

        public string Reason
        {
            get
            {
                // Reads the inner Description field. The Description property below builds its own
                // text and does not return this value directly.
                return base.Inner.Description;
            }
        }
        
        public string Description
        {
            get
            {
                // Labelled parts are collected in a fixed order: client, matter, supplier,
                // reference, reason. A part is added only when its key field is non-empty.
                var descParts = new List<string>();
                
                if (!string.IsNullOrEmpty(ClientName))
                {
                    descParts.Add("Client: " + ClientName);
                }
                
                if (!string.IsNullOrEmpty(MatterNumber))
                {
                    // Only MatterNumber is checked. A null MatterDetails formats as empty, leaving
                    // "Matter [M1] " with a trailing space.
                    descParts.Add(string.Format("Matter [{0}] {1}", MatterNumber, MatterDetails));
                }
                
                if (!string.IsNullOrEmpty(SupplierName))
                {
                    descParts.Add("Supplier: " + SupplierName);
                }
                
                if (!string.IsNullOrEmpty(SupplierReference))
                {
                    descParts.Add("Ref: " + SupplierReference);
                }
                
                if (!string.IsNullOrEmpty(Reason))
                {
                    descParts.Add("Reason: " + Reason);
                }
                
                // Example: client "Smith", matter "M1" with details "Sale", and reason "Fee" give
                // "Client: Smith; Matter [M1] Sale; Reason: Fee". When every part is empty, the
                // result is an empty string.
                return string.Join("; ", descParts.ToArray());
            }
        }
    }
}
