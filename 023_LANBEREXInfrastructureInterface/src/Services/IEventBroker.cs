/*
 * Fires events by topic name, registers objects, and exposes an Enabled switch.
 */
using System;

namespace LANBEREX.Infrastructure.Interface.Services
{
	public interface IEventBroker
	{
		void Fire(object sender, string topicName, System.EventArgs args);

		void Register(object o);

		bool Enabled { get; set; }
		
	}
}
