/*
 * Server component with two startup phases, a shutdown, a reset and info reporting. Each lifecycle
 * call reports success as a bool.
 */
using System.Collections.Generic;

namespace CMS.Business.Process
	{
	public interface IComponent
		{
		string								Name { get; }
		bool								ComponentStartupPhase1();
		bool								ComponentStartupPhase2();
		bool								ComponentShutdown();

		bool								ComponentReset();

		Dictionary<string, string>			GetComponentInfo();

		void								RegisterProcessStarted();
		}
	}
