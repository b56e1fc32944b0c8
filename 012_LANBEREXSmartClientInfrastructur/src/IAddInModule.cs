namespace LANBEREX.SmartClient.Infrastructure.Interface
{
    /// <summary>
    /// A module for an add-in host (a process without the client's sign-in and shell): the shell does not load
    /// it, an add-in host loads only these.
    /// </summary>
    public interface IAddInModule
    {
    }
}
