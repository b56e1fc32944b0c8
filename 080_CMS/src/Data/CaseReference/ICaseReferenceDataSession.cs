namespace CMS.Data.CaseReference
{
	public interface ICaseReferenceDataSession
	{
     /// <summary>
     /// Read-only property, so callers cannot set the next reference.
     /// </summary>
     int NextCaseReference { get; }
	}//End of ICaseReferenceDataSession
}//End of namespace
