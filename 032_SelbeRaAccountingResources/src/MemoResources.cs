/*
 * Gives typed access to memo strings kept as embedded resources in this assembly. Every property
 * passes its own key to one shared ResourceManager, which is created the first time any property
 * is read. The lookup uses the static Culture value, so one assignment changes the result of every
 * property that is read afterwards. The class holds no instance state, so callers read only its
 * static members.
 */
namespace SelbeRa.Accounting.Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class MemoResources {
        
        /// <summary>
        /// Stays null until ResourceManager is first read, and every later lookup reuses the stored
        /// manager.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Null by default, and GetString then uses the current thread's UI culture, so leaving
        /// Culture unset makes lookups follow the user interface language.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// Internal and empty: no member needs an instance, so outside code never creates one.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal MemoResources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                // Builds the manager lazily, so the resources are not touched until a memo string
                // is first requested.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must match the name of the embedded resource, including its
                    // namespace, or lookups fail with MissingManifestResourceException instead of
                    // returning text.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SelbeRa.Accounting.Resources.MemoResources", typeof(MemoResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            // A static setting: a value set here applies to lookups from every caller in the
            // process, not only the caller that set it.
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        /// Each property's key is a string literal equal to its name, so renaming a resource entry
        /// means changing both the property and the literal.
        /// </summary>
        public static string CancelInvoice {
            get {
                // GetString returns null when the key has no entry in the chosen culture or its
                // fallbacks, and callers get that null unchanged.
                return ResourceManager.GetString("CancelInvoice", resourceCulture);
            }
        }
        
        public static string InterestPaid {
            get {
                return ResourceManager.GetString("InterestPaid", resourceCulture);
            }
        }
        
        public static string InvoiceFinalised {
            get {
                return ResourceManager.GetString("InvoiceFinalised", resourceCulture);
            }
        }
        
        public static string InvoiceInterestDebtorBalance {
            get {
                return ResourceManager.GetString("InvoiceInterestDebtorBalance", resourceCulture);
            }
        }
        
        public static string InvoiceInterestDisbursement {
            get {
                return ResourceManager.GetString("InvoiceInterestDisbursement", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is kept exactly as written, because GetString matches keys as they are stored in
        /// the resource file.
        /// </summary>
        public static string InvoiceInterestFeesCostRecov {
            get {
                return ResourceManager.GetString("InvoiceInterestFeesCostRecov", resourceCulture);
            }
        }
        
        public static string InvoiceInterestLedgerBalance {
            get {
                return ResourceManager.GetString("InvoiceInterestLedgerBalance", resourceCulture);
            }
        }
        
        public static string InvoiceInterestLineItem {
            get {
                return ResourceManager.GetString("InvoiceInterestLineItem", resourceCulture);
            }
        }
        
        public static string OfficePayment {
            get {
                return ResourceManager.GetString("OfficePayment", resourceCulture);
            }
        }
        
        public static string OfficeReceipt {
            get {
                return ResourceManager.GetString("OfficeReceipt", resourceCulture);
            }
        }
        
        public static string OfficeToTrustTransfer {
            get {
                return ResourceManager.GetString("OfficeToTrustTransfer", resourceCulture);
            }
        }
        
        public static string ReceiptForDisbursement {
            get {
                return ResourceManager.GetString("ReceiptForDisbursement", resourceCulture);
            }
        }
        
        public static string ReceiptForInvoice {
            get {
                return ResourceManager.GetString("ReceiptForInvoice", resourceCulture);
            }
        }
        
        public static string ReceiptForMatterCredit {
            get {
                return ResourceManager.GetString("ReceiptForMatterCredit", resourceCulture);
            }
        }
        
        public static string ThirdPartyPaymentTo {
            get {
                return ResourceManager.GetString("ThirdPartyPaymentTo", resourceCulture);
            }
        }
        
        public static string TrustPayment {
            get {
                return ResourceManager.GetString("TrustPayment", resourceCulture);
            }
        }
        
        public static string TrustReceipt {
            get {
                return ResourceManager.GetString("TrustReceipt", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads the same manager and culture as the plain transfer key that follows, so both
        /// strings always come from the same culture.
        /// </summary>
        public static string TrustToOfficeInterestTransfer {
            get {
                return ResourceManager.GetString("TrustToOfficeInterestTransfer", resourceCulture);
            }
        }
        
        public static string TrustToOfficeTransfer {
            get {
                return ResourceManager.GetString("TrustToOfficeTransfer", resourceCulture);
            }
        }
        
        public static string UnlinkReceiptFromDisbursement {
            get {
                return ResourceManager.GetString("UnlinkReceiptFromDisbursement", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is the last lookup in the class, and new memo keys need a matching property in this
        /// form before code can reach them by name.
        /// </summary>
        public static string UnlinkReceiptFromInvoice {
            get {
                return ResourceManager.GetString("UnlinkReceiptFromInvoice", resourceCulture);
            }
        }
    }
}
