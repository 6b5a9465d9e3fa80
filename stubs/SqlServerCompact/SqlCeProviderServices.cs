// Stand-in for SQL Server Compact 4.0's EF6 provider (System.Data.Entity.SqlServerCompact), which is
// neither served nor runs on Linux: the plug-in's code-based SQL Server Compact setup hands on to
// SQLite's EF6 provider, and the database file is a SQLite file.
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Infrastructure.DependencyResolution;
using System.Data.Entity.Migrations.Model;
using System.Data.Entity.Migrations.Sql;
using System.Data.SQLite;
using System.Data.SQLite.EF6;
using System.IO;
using System.Linq;

namespace System.Data.Entity.SqlServerCompact
{
    public sealed class SqlCeProviderServices : DbProviderServices
    {
        public const string ProviderInvariantName = "System.Data.SqlServerCe.4.0";
        /// <summary>
        /// BinaryGUID=True stores Guids as 16-byte blobs, as query parameters carry them; otherwise a
        /// Guid lookup never matches.
        /// </summary>
        private const string ManifestToken = "DateTimeFormat=ISO8601;DateTimeKind=Unspecified;BinaryGUID=True";

        public static readonly SqlCeProviderServices Instance = new SqlCeProviderServices();

        private readonly DbProviderServices _sqlite =
            (DbProviderServices)((IServiceProvider)new SQLiteProviderFactory()).GetService(typeof(DbProviderServices));

        private SqlCeProviderServices()
        {
            AddDependencyResolver(new SingletonDependencyResolver<DbProviderFactory>(SQLiteFactory.Instance, ProviderInvariantName));
            AddDependencyResolver(new SingletonDependencyResolver<IProviderInvariantName>(new InvariantName(), SQLiteFactory.Instance));
            AddDependencyResolver(new SingletonDependencyResolver<IDbProviderFactoryResolver>(new FactoryResolver()));
            AddDependencyResolver(new SingletonDependencyResolver<IDbConnectionFactory>(new SqlCeConnectionFactory(ProviderInvariantName)));
            AddDependencyResolver(new SingletonDependencyResolver<IManifestTokenResolver>(new TokenResolver()));
            AddDependencyResolver(new SingletonDependencyResolver<Func<MigrationSqlGenerator>>(
                () => new SqliteMigrationSqlGenerator(_sqlite), ProviderInvariantName));
        }

        /// <summary>
        /// The same fixed token is given for every connection, whereas the SQL Server Compact
        /// provider answers with its version token, 4.0.
        /// </summary>
        protected override string GetDbProviderManifestToken(DbConnection connection) => ManifestToken;

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken) => _sqlite.GetProviderManifest(manifestToken);

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree) =>
            _sqlite.CreateCommandDefinition(providerManifest, commandTree);

        protected override bool DbDatabaseExists(DbConnection connection, int? commandTimeout, Lazy<StoreItemCollection> storeItemCollection) =>
            File.Exists(DataSource(connection));

        /// <summary>
        /// Only an empty SQLite file is made and storeItemCollection is ignored, whereas the SQL
        /// Server Compact provider also creates the model's tables in the new database.
        /// </summary>
        protected override void DbCreateDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection) =>
            SQLiteConnection.CreateFile(DataSource(connection));

        protected override void DbDeleteDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection) =>
            File.Delete(DataSource(connection));

        private static string DataSource(DbConnection connection) => new SQLiteConnectionStringBuilder(connection.ConnectionString).DataSource;

        private sealed class InvariantName : IProviderInvariantName
        {
            public string Name => ProviderInvariantName;
        }

        private sealed class FactoryResolver : IDbProviderFactoryResolver
        {
            public DbProviderFactory ResolveProviderFactory(DbConnection connection) =>
                connection is SQLiteConnection ? SQLiteFactory.Instance : DbProviderFactories.GetFactory(connection);
        }

        private sealed class TokenResolver : IManifestTokenResolver
        {
            public string ResolveManifestToken(DbConnection connection) => ManifestToken;
        }
    }

    /// <summary>
    /// The SQLite statements for the migrations the plug-in has: tables with their identity key and
    /// foreign keys, indexes, and the migration history rows.
    /// </summary>
    internal sealed class SqliteMigrationSqlGenerator : MigrationSqlGenerator
    {
        private readonly DbProviderServices _sqlite;

        public SqliteMigrationSqlGenerator(DbProviderServices sqlite) => _sqlite = sqlite;

        public override IEnumerable<MigrationStatement> Generate(IEnumerable<MigrationOperation> migrationOperations, string providerManifestToken)
        {
            ProviderManifest = _sqlite.GetProviderManifest(providerManifestToken);
            var operations = migrationOperations.ToList();
            // SQLite cannot add a constraint to an existing table, so foreign keys go inside CREATE TABLE.
            var foreignKeys = operations.OfType<AddForeignKeyOperation>().ToList();
            foreach (var operation in operations)
            {
                switch (operation)
                {
                    case CreateTableOperation table:
                        yield return Statement(CreateTable(table, foreignKeys.Where(k => k.DependentTable == table.Name)));
                        break;
                    case CreateIndexOperation index:
                        yield return Statement(string.Format("CREATE {0}INDEX {1} ON {2} ({3})", index.IsUnique ? "UNIQUE " : "",
                            Quote(index.Name + "_" + Name(index.Table)), Quote(Name(index.Table)), string.Join(", ", index.Columns.Select(Quote))));
                        break;
                    case HistoryOperation history:
                        foreach (var tree in history.CommandTrees)
                            yield return Statement(Inline(_sqlite.CreateCommandDefinition(ProviderManifest, tree).CreateCommand()));
                        break;
                    case AddForeignKeyOperation _:
                        break;
                    default:
                        // Any other operation, such as dropping a table or adding a column, throws
                        // here, whereas SQL Server Compact's migration generator writes SQL for
                        // it.
                        throw new NotSupportedException(operation.GetType().Name);
                }
            }
        }

        private string CreateTable(CreateTableOperation table, IEnumerable<AddForeignKeyOperation> foreignKeys)
        {
            var lines = table.Columns.Select(c => Quote(c.Name) + " " + (c.IsIdentity
                ? "INTEGER PRIMARY KEY AUTOINCREMENT"
                : (c.StoreType ?? ProviderManifest.GetStoreType(c.TypeUsage).EdmType.Name) + (c.IsNullable == false ? " NOT NULL" : ""))).ToList();
            if (!table.Columns.Any(c => c.IsIdentity))
                lines.Add("PRIMARY KEY (" + string.Join(", ", table.PrimaryKey.Columns.Select(Quote)) + ")");
            lines.AddRange(foreignKeys.Select(k => string.Format("FOREIGN KEY ({0}) REFERENCES {1} ({2}){3}",
                string.Join(", ", k.DependentColumns.Select(Quote)), Quote(Name(k.PrincipalTable)),
                string.Join(", ", k.PrincipalColumns.Select(Quote)), k.CascadeDelete ? " ON DELETE CASCADE" : "")));
            return "CREATE TABLE " + Quote(Name(table.Name)) + " (" + string.Join(", ", lines) + ")";
        }

        /// <summary>A history command with its parameter values written into the SQL text.</summary>
        private static string Inline(DbCommand command)
        {
            var sql = command.CommandText;
            foreach (var parameter in command.Parameters.Cast<DbParameter>().OrderByDescending(p => p.ParameterName.Length))
            {
                var value = parameter.Value is byte[] bytes
                    ? "X'" + BitConverter.ToString(bytes).Replace("-", "") + "'"
                    : "'" + Convert.ToString(parameter.Value).Replace("'", "''") + "'";
                sql = sql.Replace(parameter.ParameterName.StartsWith("@") ? parameter.ParameterName : "@" + parameter.ParameterName, value);
            }
            return sql;
        }

        /// <summary>SQLite has no schemas: "dbo.Receipts" is the table Receipts.</summary>
        private static string Name(string name) => name.StartsWith("dbo.") ? name.Substring(4) : name;

        private static string Quote(string name) => "[" + name + "]";

        private static MigrationStatement Statement(string sql) => new MigrationStatement { Sql = sql };
    }
}
