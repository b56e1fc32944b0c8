namespace CMS.Data.ClientReference
{
	public interface IClientReferenceDataSession
	{
     /// <summary>
     /// Read-only property; this contract offers no way to set the value.
     /// </summary>
     int NextClientReference { get; }
	}//End of IClientReferenceDataSession
}//End of namespace
