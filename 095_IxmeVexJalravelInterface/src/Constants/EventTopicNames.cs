namespace IxmeVex.Jalravel.Interface.Constants
{
    public class EventTopicNames
    {
        public const string EnsureSecurityContext = "event://Integration/EnsureSecurityContext";
    }

}
