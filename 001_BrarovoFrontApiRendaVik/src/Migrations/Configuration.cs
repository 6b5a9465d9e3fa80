/*
 * Configures migrations for PluginDbContext so that its schema changes only through explicit
 * migrations.
 */
namespace Brarovo.Front.Api.RendaVik.Migrations
{
    using System.Data.Entity.Migrations;
    using Service.Storages;

    internal sealed class Configuration : DbMigrationsConfiguration<PluginDbContext>
    {
        public Configuration()
        {
            AutomaticMigrationsEnabled = false;
            // Migration history rows are matched by this key, so changing it leaves migrations
            // that were already applied unrecognized.
            ContextKey = "Brarovo.Front.Api.RendaVik.Service.Storages.PluginDbContext";
        }

        protected override void Seed(PluginDbContext context)
        {
        }
    }
}
