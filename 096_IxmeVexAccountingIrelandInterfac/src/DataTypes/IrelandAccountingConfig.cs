using System.Runtime.Serialization;

namespace IxmeVex.Accounting.Ireland.Interface.DataTypes
{
    /// <summary>
    /// Accounting config class
    /// </summary>
    [DataContract]
    public class IrelandAccountingConfig
    {
        /// <summary>
        /// Should enable barrister mode
        /// </summary>
        [DataMember]
        public bool EnableBarristerMode { get; set; }


        /// <summary>
        /// Should Tax column be visible
        /// </summary>
        [DataMember]
        public bool EnableTaxColumn { get; set; }
    }
}
