/*
 * Boundary format choices, with Off at zero and three active formats.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    public enum BoundaryEnum : int
    {
        Off = 0,
        PointSequence = 1,
        EdgePairs = 2,
        EdgePairsPointDefs = 3,
    }
}
