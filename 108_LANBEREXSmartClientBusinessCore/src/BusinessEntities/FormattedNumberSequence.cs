/*
 * Wraps a NumberSequence and adds a preview of the next number, rendered with the sequence's
 * format string. The preview is refreshed whenever the format changes.
 */
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.BusinessCore.BusinessEntities
{
    public class FormattedNumberSequence : NumberSequenceDecorator
    {
        #region Object Lifecycle

        public FormattedNumberSequence( NumberSequence inner )
            : base(inner)
        {
        }

        #endregion

        #region Public Properties

        public override string Format
        {
            get { return base.Format; }
            set
            {
                base.Format = value;
                NotifyPropertyChanged("NextNumberExample");
            }
        }

        public virtual string NextNumberExample
        {
            // Formats the value that comes after the current one. For example, Value 41 with
            // Format "0000" gives "0042".
            get { return (Value + 1).ToString(Format); }
        }

        #endregion
    }
}
