/*
 * Data-contract mail settings: one shared host, port, SSL, domain and authentication block, a list
 * of per-function entries each with its own sender address, user name and password, and subject
 * and body text for remittance advice emails to suppliers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Interface.Configuration
{
    [DataContract]
    public class SMTPConfig
    {

        /// <summary>
        /// Values run from 0 for General in declaration order; LegalMatter and ControlledMoney
        /// carry no EnumInfo label.
        /// </summary>
        public enum Functions
        {
            [EnumInfo("General")]
            General,
            [EnumInfo("Debtor Plans")]
            DebtorPlan,
            [EnumInfo("Statement")]
            Statement,
            [EnumInfo("Invoices")]
            DistributeInvoice,
            [EnumInfo("Purchases")]
            PurchaseLedger,
            [EnumInfo("Web Portal/API")]
            WebPortal,
            LegalMatter,
            ControlledMoney
        }

        /// <summary>
        /// One entry of FunctionsSMTPConfigs, naming its function both as a short number and as
        /// text.
        /// </summary>
        public class FunctionSMTPConfig
        {
            [DataMember]
            public short FunctionEnum { get; set; }
            [DataMember]
            public string Function { get; set; }
            [DataMember]
            public string SmtpFromEmail { get; set; }
            [DataMember]
            public string SmtpUserName { get; set; }
            [DataMember]
            public string SmtpPassword { get; set; }
        }
        [DataMember]
        public List<FunctionSMTPConfig> FunctionsSMTPConfigs { get; set; }
        [DataMember]
        public string SmtpHost { get; set; }
        /// <summary>
        /// Nullable, like the flags below, so a setting never given can be told apart from one set
        /// to a value.
        /// </summary>
        [DataMember]
        public int? SmtpPort { get; set; }
        [DataMember]
        public Boolean? SmtpUseSsl { get; set; }
        [DataMember]
        public string SmtpDomain { get; set; }

        [DataMember]
        public bool? FileBackIfPossible { get; set; }

        [DataMember]
        public bool? SendRemittanceEmailToSupplier { get; set; }
        [DataMember]
        public bool? UseAuthentication { get; set; }
        [DataMember]
        public string RemittanceAdviceSubject { get; set; }
        [DataMember]
        public string RemittanceAdviceBody { get; set; }

    }//class
}//ns
