/*
 * Registers the SQL Server Compact 4.0 provider so Entity Framework can open the plugin's .sdf
 * database.
 */
using System.Data.Entity;
using System.Data.Entity.SqlServerCompact;

namespace Brarovo.Front.Api.RendaVik.Service.Storages
{
    internal class DBContextConfig : DbConfiguration
    {
        public DBContextConfig()
        {
            SetProviderServices("System.Data.SqlServerCe.4.0", SqlCeProviderServices.Instance);
        }
    }
}
