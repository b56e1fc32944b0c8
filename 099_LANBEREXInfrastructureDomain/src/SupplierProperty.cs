/*
 * SupplierProperty is a Property subtype that adds no members; its constructor and OnDeserializing
 * hook call an empty Initialise, so all its state comes from the base class.
 */
#region --- Using ---
using System.Runtime.Serialization;

#endregion

namespace LANBEREX.Infrastructure.Domain
{
    /// <summary>
    /// Supplier Property
    /// </summary>
    [DataContract]
    public class SupplierProperty : Property
    {
        #region Constructor
        public SupplierProperty()
        {
            Initialise();
        }


        #region IDeserializationCallback members

        [OnDeserializing()]
        private void OnDeserializing(StreamingContext sc)
        {
            Initialise();
        }

        private void Initialise()
        {
        }

        #endregion

        #endregion
    }
}
