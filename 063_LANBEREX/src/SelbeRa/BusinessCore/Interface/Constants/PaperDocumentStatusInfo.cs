using System;
using LANBEREX.Infrastructure.Interface;

namespace SelbeRa.BusinessCore.Interface.Constants
{
    /// <summary>
    /// Required for enum conversion in the domain specific layer
    /// either here or any of the subclasses will do mainly to find
    /// the right assembly to search for the type coded attribute.
    /// </summary>
    public class PaperDocumentStatusInfo : EnumInfo
    {
        /// <summary>
        /// Hides the base Value so callers get the status as a nullable short instead of the raw
        /// stored value.
        /// </summary>
        public new short? Value
        {
            get
            {
                // An unset status stays null rather than being cast, so the cast below never sees
                // a null.
                if (InternalValue == null)
                { return null; }
                // The stored value is cast to PaperDocumentStatus first, so it must hold that enum
                // type or the unboxing cast throws.
                return (short?)((PaperDocumentStatus)InternalValue);
            }
        }
    }

    /// <summary>
    /// Document type codes are plain strings, and the EnumInfo attribute on each constant carries
    /// its display text.
    /// </summary>
    public class PaperDocumentType
    {
        [EnumInfo("General Document")]
        public const String General = "General";
        [EnumInfo("Title Certificate")]
        public const String TitleCertificate = "TitleCertificate";
        [EnumInfo("Transit Money")]
        public const String TransitMoney = "TransitMoney";
    }

    /// <summary>
    /// Exposes the stored value as the string code, one of the PaperDocumentType constants.
    /// </summary>
    public class DocumentTypeInfo : EnumInfo
    {
        public new String Value
        {
            get
            {
                return (String)InternalValue;
            }
        }
    }

}
