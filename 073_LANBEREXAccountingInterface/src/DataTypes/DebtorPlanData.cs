#region Using Directives

using LANBEREX.Infrastructure.Domain;
using System.Collections.Generic;
using System.Runtime.Serialization;

#endregion

namespace LANBEREX.Accounting.Interface.DataTypes
{
    /// <summary>
    /// Contains the debtor plan and debtor plan stage information.
    /// </summary>
    [DataContract]
    public class DebtorPlanData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DebtorPlanData"/> class.
        /// </summary>
        public DebtorPlanData()
            : base()
        {
            Initialise();
        }

        /// <summary>
        /// Initialises the instance.
        /// </summary>
        private void Initialise()
        {
            // Stages starts empty rather than null; a deserialized message may still replace it.
            Stages = new List<DebtorPlanStage>();
        }
        /// <summary>
        /// Initialises the instance.
        /// </summary>
        /// <param name="sc">The sc.</param>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext sc)
        {
            // The data contract serializer does not run the constructor, so without this Stages
            // would stay null when the message carries no stages.
            Initialise();
        }


        /// <summary>
        /// Gets or sets the debtor plan.
        /// </summary>
        [DataMember]
        public DebtorPlan DebtorPlan { get; set; }

        /// <summary>
        /// Gets or sets the debtor plan stages.
        /// </summary>
        [DataMember]
        public IList<DebtorPlanStage> Stages { get; set; }
    }
}
