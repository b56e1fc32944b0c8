namespace LANBEREX.SmartClient.Infrastructure.Interface
{
    /// <summary>
    /// ProgressMessage has value 0, so it is the default value.
    /// </summary>
    public enum StatusMessageType
    {
        ProgressMessage,
        InformationMessage,
        FailureMessage,
        LogonMessage,
        Information = InformationMessage,
        Info = InformationMessage,
        Normal = InformationMessage,
        DisplayText = InformationMessage,
        Error = FailureMessage,
        Warning,
        Success,
        // no message: 107's bank transaction import shows it to clear its progress message
        None = 5
    }
}
