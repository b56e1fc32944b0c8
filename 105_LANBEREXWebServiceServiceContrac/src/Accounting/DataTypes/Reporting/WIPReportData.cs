namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting
{
    /// <summary>
    /// Data structure holding the WIP Report
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class WIPReportData
    {
        /// <summary>
        /// Gets/sets the rows
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public WIPReportDataRow[] Rows 
        { 
            // The wire element takes the property name, since DataMember sets no Name, so renaming
            // a property breaks existing clients. Rows stays null when the element is absent from
            // a message, so readers must not assume an array, even an empty one.
            get; 
            set;
        }

        /// <summary>
        /// Gets/sets if matters with no time/cost entries are included
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public bool IncludeAllActiveMatters 
        { 
            // When a message leaves out a flag, this property keeps the default false, because
            // DataMember here is not IsRequired. Omitting a flag therefore means the same as
            // sending false.
            get; 
            set; 
        }

        /// <summary>
        /// Gets/sets the report period start
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string ActivityPeriodStart 
        { 
            // Dates are carried as plain strings and nothing here parses or checks them. Sender
            // and receiver must agree on the format themselves.
            get;
            set;
        }

        /// <summary>
        /// Gets/sets the reporting period end
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string ActivityPeriodEnd 
        { 
            // Nothing here ties this value to ActivityPeriodStart, so an end before the start
            // still deserializes without error.
            get; 
            set; 
        }

        /// <summary>
        /// Gets/sets the billing statuses (comma separated list)
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string BillingStatuses 
        { 
            // This is one string holding a comma separated list, not an array. Splitting and
            // trimming it is left to the code that reads it, and an empty string and null both
            // pass through unchanged.
            get; 
            set; 
        }

        /// <summary>
        /// Gets/sets the client name
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string ClientName 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Gets/sets the employee name
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string EmployeeName
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Gets/sets the responsible person name
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string ResponsiblePersonName 
        { 
            get;
            set;
        }

        /// <summary>
        /// Gets/sets the acting person name
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string ActingPersonName 
        { 
            get; 
            set;
        }

        /// <summary>
        /// Gets/sets the client partner name 
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string ClientPartnerName 
        { 
            get;
            set;
        }

        /// <summary>
        /// Gets/sets matter details (matter no, title or description)
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string MatterDetails 
        { 
            // One text value covers matter number, title or description, so the receiver cannot
            // tell which of them was meant.
            get; 
            set; 
        }

        /// <summary>
        /// Gets/sets the category name
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string MatterCategory 
        { 
            get;
            set;
        }

        /// <summary>
        /// Gets/sets if matter comments are included
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public bool IncludeMatterComments 
        { 
            get;
            set; 
        }

        /// <summary>
        /// Gets/sets if detailed listing is included
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public bool IncludeDetailedListing 
        { 
            get;
            set;
        }

        /// <summary>
        /// Gets/sets if the report is reporting on billing amount instead of cost
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public bool ReportOnBillingAmount 
        { 
            // This switches the report between billing amount and cost. Readers of Rows need it to
            // know which figure the amounts hold.
            get;
            set;
        }

        /// <summary>
        /// Gets/set if unbilled WIP is calculated
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public bool CalculateMatterUnbilledWIP 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Gets/sets the delete entry setting
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public bool IncludeDeletedEntries 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Gets/sets the division
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string DivisionName 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Gets/sets the entry status
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string EntryStatusName 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Gets/sets the entry type
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string EntryTypeName 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Gets/sets the billed period start date
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string BilledPeriodStart 
        { 
            // The billed and created ranges are separate string pairs from the activity period.
            // Each is carried as it was given, and none is checked against another.
            get; 
            set;
        }

        /// <summary>
        /// Gets/sets the billed period end date
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string BilledPeriodEnd 
        { 
            get; 
            set;
        }

        /// <summary>
        /// Gets/sets the create period start date
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string CreatedOnPeriodStart 
        { 
            get; 
            set;
        }

        /// <summary>
        /// Gets/sets the created period end date
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string CreatedOnPeriodEnd 
        { 
            get; 
            set;
        }

        /// <summary>
        /// Gets/sets the created by name
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string CreatedByName 
        { 
            get;
            set; 
        } 

        /// <summary>
        /// Gets/sets the task types
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string TaskTypes 
        { 
            // Unlike BillingStatuses, no separator is stated for this value, so it is passed on
            // exactly as given.
            get; 
            set; 
        }

        /// <summary>
        /// Gets/sets the client label names (comma separated)
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string ClientLabelNames { get; set; }
    }
}
