/*
 * A data-contract subclass of Property for matters that adds no members of its own; its Initialise
 * hook is empty.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Linq.Expressions;

namespace LANBEREX.Infrastructure.Domain
{
	[DataContract]
	public class MatterProperty : Property
	{
		public MatterProperty()
		{
			Initialise();
		}

		[OnDeserializing]
		private void OnDeserializing(StreamingContext sc)
		{
			Initialise();
		}

		private void Initialise()
		{
		}
	}
}
