/*
 * Lists CDD outcomes with display text in Description; the values run from 0 to 3 in declaration
 * order.
 */
using System.ComponentModel;

namespace DueDiligence.Jalravel.Interface.DataTypes
{
    public enum TCDDOutcome
    {
        [Description("Complete")]
        Complete,
        [Description("Incomplete")]
        Incomplete,
        [Description("Delayed")]
        Delayed,
        [Description("Undefined")]
        Undefined
    }
}
