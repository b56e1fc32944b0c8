/*
 * Holds a disbursement split as a total amount and a list of parts, each with an amount, a
 * description and a read-only flag. Both classes only carry data: nothing here sums the parts,
 * compares them with TotalAmount or fills OutOfBalance, so the code that fills them keeps those
 * three values in step.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Accounting.Interface.EventArgs;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Configuration;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Library.DataTypes;
using LANBEREX.Infrastructure.Library.Threading;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Reports;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using SelbeRa.Accounting.Resources;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.WinForms;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public class DisbursementSplitInfo
    {
        public DisbursementSplitInfo()
        {
            // Parts starts as an empty list so parts can be added straight away; the public setter
            // can still replace it with another list or with null.
            Parts = new List<UIDisbursementSplit>();
        }
        public IList<UIDisbursementSplit> Parts { get; set; }
        public Decimal TotalAmount { get; set; }
        /// <summary>
        /// OutOfBalance holds the difference between TotalAmount and the sum of the parts. Nothing
        /// in this file computes it.
        /// </summary>
        public Decimal OutOfBalance { get; set; }
    }

    public class UIDisbursementSplit
    {
        /// <summary>
        /// ReadOnly is only a flag here; nothing in this class stops Amount or Description from
        /// changing when it is set.
        /// </summary>
        public bool ReadOnly { get; set; }
        public decimal Amount { get; set; }
        public String Description { get; set; }
    }
}
