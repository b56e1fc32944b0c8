/*
 * Settings editor that initialises from args, validates and yields an IDistributorConfig.
 */
using System.Collections.Generic;


namespace LANBEREX.SmartClient.Infrastructure.Interface.Services
{
	public interface IDistributorConfigUI
	{
		void InitView(IDictionary<string, object> args);

		bool Validate();

		IDistributorConfig GetConfig();
	}
}
