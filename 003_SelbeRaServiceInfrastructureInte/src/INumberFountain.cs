using System.ServiceModel;

namespace SelbeRa.Service.Infrastructure.Interface
{
	/// <summary>
	/// Each numberType is its own sequence with its own format and counter.
	/// </summary>
	[ServiceContract]
	public interface INumberFountain
	{
		/// <summary>
		/// Set the next number in the sequence.
		/// You can use {0} in the string to have the counter embedded
		/// eg format "I-{0:00000}" produces the number I-00001, I-00002 ....
		/// Default format is "F-{0:00000}"
		/// </summary>
		/// <param name="numberType"></param>
		/// <param name="format">{0} is replaced with the counter</param>
		/// <param name="lastUsed">Set to 0 to start from the beginning</param>
		[OperationContract]
		void SetNextNumber(string numberType, long lastUsed, string format);

		/// <summary>
		/// Delete the sequence
		/// </summary>
		/// <param name="numberType"></param>
		[OperationContract]
		void DeleteSequence(string numberType);

		/// <summary>
		/// Takes the next number and advances the sequence; with format "I-{0:00000}" and lastUsed
		/// 41 the next call returns I-00042.
		/// </summary>
		[OperationContract]
		string GetNextNumber(string numberType);

		/// <summary>
		/// Record the number as USED - useful for the demo agent when we specify account numbers
		/// If the supplied number does not match the 'GetNextNumber' format then it is ignorred and the next number in the sequence is issued
		/// </summary>
		/// <param name="numberType"></param>
		/// <param name="number"></param>
		/// <returns></returns>
		[OperationContract]
		string UseNumber(string numberType, string number);

		/// <summary>
		/// Returns the next number in the list without taking it
		/// </summary>
		/// <param name="numberType"></param>
		/// <returns></returns>
		[OperationContract]
		string PeekNextNumber(string numberType);
	}
}
