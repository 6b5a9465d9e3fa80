/*
 * Entity Framework context over a SQL Server Compact file that holds receipts and their
 * transactions. Each new instance builds its connection string from the host's data storage
 * directory and creates the storage subfolder when it is missing. It also registers migration to
 * the latest version and creates the database if it does not exist. The subfolder and the .sdf
 * file are both named after this assembly, giving a path of the form storage/Name/Name.sdf.
 */
using System.Data.Entity;
using System.IO;
using System.Reflection;
using Brarovo.Front.Api.RendaVik.Migrations;

namespace Brarovo.Front.Api.RendaVik.Service.Storages
{
    [DbConfigurationType(typeof(DBContextConfig))]
    internal class PluginDbContext : DbContext
    {
        private const string ConnectionStringFormat = "Persist Security Info = False; Data Source = {0}; File Mode = 'Read Write'; Max Database Size = 2048; SSCE:Default Lock Timeout=300000; Flush interval = 1";
        private static string _storageFolderPath;

        private static string ConnectionString => string.Format(ConnectionStringFormat, DatabaseFileFullPath);
        private static string DatabaseFileFullPath => Path.Combine(StorageFolderPath, DbFileName);

        private static string StorageFolderPath
        {
            get
            {
                if (string.IsNullOrEmpty(_storageFolderPath))
                {
                    _storageFolderPath = Path.Combine(RootFolderName, SubFolderName);
                }

                // Runs on every access, not only when the path is first cached, so a folder
                // deleted later is recreated; an existing folder is left as it is.
                Directory.CreateDirectory(_storageFolderPath);
                return _storageFolderPath;
            }
        }

        private static string SubFolderName => typeof(PluginDbContext).Assembly.GetName().Name;
        private static string DbFileName => $"{Assembly.GetExecutingAssembly().GetName().Name}.sdf";
        private static string RootFolderName => PluginContext.Integration.GetDataStorageDirectoryPath();

        public DbSet<Receipt> Receipts { get; set; }
        public DbSet<Transaction> Transactions { get; set; }

        public PluginDbContext() : base(ConnectionString)
        {
            Database.SetInitializer(new MigrateDatabaseToLatestVersion<PluginDbContext, Configuration>());
            Database.CreateIfNotExists();
        }
    }
}
