/*
 * Registry and driver for distribution channels. Distributors are registered by type and listed,
 * and CanDistribute asks whether a type can be sent. CreateUI builds the view that yields the
 * chosen distributors with their configs. DistributeItems sends items over those channels as a
 * Task and reports through DistributionCallbacks.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using LANBEREX.SmartClient.Infrastructure.Interface.Views;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;

using Microsoft.Practices.CompositeUI;


namespace LANBEREX.SmartClient.Infrastructure.Interface.Services
{
	public interface IDistributionService
	{
		IDistributionView CreateUI(WorkItem workItem);

		void UpdateUI(IDictionary<string, object> args);

		bool CanDistribute<TDistributable>();

		bool CanDistribute(Type type);

		void RegisterDistributor<TDistributor>() where TDistributor : IDistributor;

		IList<IDistributor> GetDistributors();

		Task DistributeItems(IEnumerable<IDistributableItem> distributables, IDictionary<IDistributor, IDistributorConfig> channels, DistributionCallbacks callbacks);
	}
}
