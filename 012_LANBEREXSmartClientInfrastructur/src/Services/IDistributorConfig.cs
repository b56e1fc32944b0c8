/*
 * Channel settings that can be saved to a string, the form that IDistributor.CreateConfig takes
 * back.
 */
namespace LANBEREX.SmartClient.Infrastructure.Interface.Services
{
	public interface IDistributorConfig
	{
		string SaveToString();
	}
}
