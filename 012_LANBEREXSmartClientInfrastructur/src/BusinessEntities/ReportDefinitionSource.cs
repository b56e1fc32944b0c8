/*
 * Origin of a report definition. Prototype and Download alias Original and Server, so BuiltIn
 * continues at 3.
 */
namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    public enum ReportDefinitionSource
    {
        Original,
        LocalCustomised,
        Server,
        Prototype = Original,
        Download = Server,
        BuiltIn,
        RuleDefinedLayout,
        StaticFileLayout
    }
}
