/*
 * Model identifiers for data-driven entities. Three are read from the library's known-entity names
 * as static readonly fields, so unlike the literal constants they cannot serve as switch labels or
 * attribute arguments.
 */
using CMS.Business.DataDriven;

namespace IxmeVex.Jalravel.Interface.Constants
{
    public class ModelIDs
    {
        public static readonly string Entity = KnownDataDrivenEntities.ENTITY;
        public static readonly string Document = KnownDataDrivenEntities.DOCUMENT;
        public static readonly string Client = KnownDataDrivenEntities.CLIENT;

        public const string Address = "EntityAddress";
        public const string Division = "Division";
        public const string Firm = "oe.firm";
        public const string User = "oe.user";
        public const string Party = "Party";
        public const string EntityContext = "EntityContext";
    }


}
