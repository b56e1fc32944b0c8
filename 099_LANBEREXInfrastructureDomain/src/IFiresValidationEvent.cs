namespace LANBEREX.Infrastructure.Domain
{
    /// <summary>
    /// Marks an entity whose validation on save fires
    /// event://LANBEREX.Infrastructure/OnEntityValidated/{type} (see BaseDbContext.ValidateEntity).
    /// </summary>
    public interface IFiresValidationEvent
    {
    }
}
