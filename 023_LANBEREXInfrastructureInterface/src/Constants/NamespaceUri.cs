/*
 * XML namespace URIs for data contracts. A contract's namespace is part of its serialized names,
 * so changing a value breaks existing peers.
 */
namespace LANBEREX.Infrastructure.Interface.Constants
{
    // Namespaces for service call contracts
    public class NamespaceUri
    {
        public const string Temp = "http://tempuri.org/";
        public const string V327 = "http://schemas.vendor.example/services/2.1.0/";
        public const string V329 = "http://schemas.vendor.example/services/3.2.9/";
    }
}
