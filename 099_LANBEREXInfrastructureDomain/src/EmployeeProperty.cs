/*
 * A Property subtype that adds no members; its empty Initialise runs on construction and before
 * deserialization.
 */
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Domain
{
	[DataContract]
	public class EmployeeProperty : Property
	{
		public EmployeeProperty()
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
