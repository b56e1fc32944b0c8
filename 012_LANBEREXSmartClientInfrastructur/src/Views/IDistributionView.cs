/*
 * Distribution UI that returns each selected distributor paired with its config.
 */
using System.Collections.Generic;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;


namespace LANBEREX.SmartClient.Infrastructure.Interface.Views
{
	public interface IDistributionView
	{
		IDictionary<IDistributor, IDistributorConfig> GetSelectedDistributors();
	}
}
