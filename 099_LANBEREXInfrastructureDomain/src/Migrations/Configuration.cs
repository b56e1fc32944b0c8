/*
 * Sets up migrations for EvlaLinDataContext: schema changes come only from explicit migration
 * classes, commands may run up to three minutes, and seeding adds nothing.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System.Data.Entity;
    using System.Data.Entity.Migrations;

    public sealed class Configuration : DbMigrationsConfiguration<EvlaLinDataContext>
    {
        public Configuration()
        {
            AutomaticMigrationsEnabled = false;
            this.CommandTimeout = 180; // in seconds
        }

        protected override void Seed(EvlaLinDataContext context)
        {
        }
    }
}
