using System.Linq;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using MatterDecorator = LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedMatter;

namespace LANBEREX.SmartClient.Accounting.BusinessEntities
{
    /// <summary>
    /// Simple class to wrap a Matter with Account Summary.
    /// </summary>
    [DataContract]
    public class SummarisedFormattedMatter : MatterDecorator
    {
        public SummarisedFormattedMatter(Matter inner)
            : base(inner)
        {
        }

        /// <summary>
        /// The summary is optional. The one-argument constructor leaves it null.
        /// </summary>
        public SummarisedFormattedMatter(Matter inner, UIMatterAccountSummary summary)
            : base(inner)
        {
            this.summary = summary;
        }

        /// <summary>
        /// The summary is serialised with the matter, so it travels with it.
        /// </summary>
        [DataMember]
        private UIMatterAccountSummary summary;
        
        public UIMatterAccountSummary MatterAccountSummary
        {
            get { return this.summary; }
            set { this.summary = value; }
        }

        /// <summary>
        /// Returns a summary of notifications on this Matter, if any.
        /// </summary>
        public virtual string NotificationSummary
        {
            get
            {
                // The list is empty when the matter has no notifications. The display names are
                // joined with commas.
                return string.Join(", ", MatterNotifications
                    .Select(mn => EnumUtils.GetDisplayName<NotificationNames>(mn.NotificationName))
                    .ToArray());
            }
        }

        /// <summary>
        /// Checks whether both matters have the same MatterID.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // Only the exact same runtime type can be equal, so a plain FormattedMatter never
            // equals this type.
            if (obj == null || GetType() != obj.GetType()) return false;

            SummarisedFormattedMatter other = (SummarisedFormattedMatter)obj;
            // Equality uses MatterID alone. Two instances with different summaries still count as
            // the same matter.
            return other.MatterID == this.MatterID;
        }
 
        /// <summary>
        /// Returns the hashcode of the Matter.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // The hash code is kept consistent with Equals by hashing only MatterID.
            return MatterID.GetHashCode();
        }
    }
}
