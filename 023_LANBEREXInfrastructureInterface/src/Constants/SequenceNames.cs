/*
 * Declares a public class with no members, so it defines no sequence names.
 */
namespace LANBEREX.Infrastructure.Interface.Constants
{
    public class SequenceNames
    {
    }
}
