/*
 * Event arguments holding a list of Event objects; the constructor and the deserializing callback
 * both call Initialise, because deserialization can skip the constructor.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace SelbeRa.Service.Infrastructure.Interface
{
	public class PublishEventsEventArgs : EventArgs
	{
		public PublishEventsEventArgs()
		{
			Initialise();
		}

		[DataMember]
		public IList<Event> Events
		{
			get;
			private set;
		}

		[OnDeserializing]
		private void OnDeserializing(StreamingContext sc)
		{
			Initialise();
		}

		private void Initialise()
		{
			if (Events != null)
			{
				// An existing Events collection is copied into a new List instead of being kept.
				Events = new List<Event>(Events);
				return;
			}
			Events = new List<Event>();
		}
	}
}
