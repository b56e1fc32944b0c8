/*
 * Lists the states of invoice creation, from pending through in progress to failed or created,
 * with explicit values 0 to 3.
 */
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.SmartClient.Accounting.Constants
{
    public enum InvoiceProcessStatusTypes
    {
        [EnumInfo("Pending Creation")]
        PendingCreation = 0,

        [EnumInfo("Creating...")]
        Creating = 1,

        [EnumInfo("Creation Failed")]
        CreateFailed = 2,
    
        [EnumInfo("Created")]
        Created = 3
    }
}
