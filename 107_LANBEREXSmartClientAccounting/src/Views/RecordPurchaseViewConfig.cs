namespace LANBEREX.SmartClient.Accounting.Views
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using System.Windows.Forms;
    using LANBEREX.Infrastructure.Interface.Configuration;

    /// <summary>
    /// Persisted through DataContract serialization, so only members marked DataMember are saved;
    /// renaming them changes the stored names and earlier saved layouts no longer load.
    /// </summary>
    [DataContract]
    internal class RecordPurchaseViewConfig : BaseConfig
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RecordPurchaseViewConfig"/> class.
        /// </summary>
        public RecordPurchaseViewConfig()
        {
            // Starts empty so named layouts can be added without a null check.
            recordPurchaseViewLayouts = new Dictionary<string, byte[]>();
        }

        /// <summary>
        /// Gets or sets the ViewConfig..
        /// </summary>
        /// <value>The ViewConfig.</value>
        [DataMember]
        public byte[] recordPurchaseViewLayout { get; set; }

        /// <summary>
        /// Gets or sets the recordPurchaseViewLayouts.
        /// </summary>
        /// <value>The recordPurchaseViewLayouts.</value>
        [DataMember]
        public Dictionary<string, byte[]> recordPurchaseViewLayouts { get; set; }
    }
}
