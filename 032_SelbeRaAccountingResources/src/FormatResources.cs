namespace SelbeRa.Accounting.Resources {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class FormatResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal FormatResources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SelbeRa.Accounting.Resources.FormatResources", typeof(FormatResources).Assembly);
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
            set {
                resourceCulture = value;
            }
        }
        
        public static string Currency0DebitCredit {
            get {
                return ResourceManager.GetString("Currency0DebitCredit", resourceCulture);
            }
        }
        
        public static string CurrencyCreditPositive {
            get {
                return ResourceManager.GetString("CurrencyCreditPositive", resourceCulture);
            }
        }
        
        public static string CurrencyDebitCredit {
            get {
                return ResourceManager.GetString("CurrencyDebitCredit", resourceCulture);
            }
        }
        
        public static string CurrencyDebitNegative {
            get {
                return ResourceManager.GetString("CurrencyDebitNegative", resourceCulture);
            }
        }
        
        public static string CurrencyDebitPositive {
            get {
                return ResourceManager.GetString("CurrencyDebitPositive", resourceCulture);
            }
        }
        
        public static string CurrencyInverted {
            get {
                return ResourceManager.GetString("CurrencyInverted", resourceCulture);
            }
        }
        
        public static string Numeric0CreditPositive {
            get {
                return ResourceManager.GetString("Numeric0CreditPositive", resourceCulture);
            }
        }
        
        public static string Numeric0DebitCredit {
            get {
                return ResourceManager.GetString("Numeric0DebitCredit", resourceCulture);
            }
        }
        
        public static string Numeric0DebitPositive {
            get {
                return ResourceManager.GetString("Numeric0DebitPositive", resourceCulture);
            }
        }
        
        public static string NumericInverted {
            get {
                return ResourceManager.GetString("NumericInverted", resourceCulture);
            }
        }
    }
}
