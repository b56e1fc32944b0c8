/*
 * Contract that returns a profile catalog string for a set of roles and has a settable Url.
 */
namespace LANBEREX.SmartClient.Infrastructure.Library.Services
{
    public interface IProfileCatalogService
    {
		string GetProfileCatalog(string[] roles);
		string Url { get; set; }
    }
}
