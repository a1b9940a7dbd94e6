using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Infrastructure;
using EntityFramework.Exceptions.SqlServer;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Diagnostics;
using Microsoft.Extensions.Configuration;
using Persistence.Database;

namespace Persistence;

/// <summary>
/// PostgreSQL stands in for SQL Server where no SQL Server can be had. It is chosen by the setting
/// "DatabaseProvider": "PostgreSQL"; without it the context runs on SQL Server. On PostgreSQL the
/// schema comes from the model (EnsureCreated) instead of the SQL Server migrations.
/// </summary>
public static class PostgreSql
{
    /// <summary>
    /// DateTime values of any Kind are written to "timestamp without time zone" as they are, as on
    /// SQL Server's datetime2. Npgsql reads this switch once, so it is set before the settings are
    /// read and any connection (Hangfire's included) is opened.
    /// </summary>
    static PostgreSql() => AppContext.SetSwitch("Npgsql.EnableLegacyTimestampBehavior", true);

    public static bool IsChosen(IConfiguration config) =>
        string.Equals(config["DatabaseProvider"], "PostgreSQL", StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// EnsureCreated for a database that other tables may already share: Hangfire keeps its jobs
    /// in the same database, and EnsureCreated creates nothing once any table exists. The model's
    /// tables are created when the first of them is missing.
    /// </summary>
    public static async Task EnsureCreatedAsync(DatabaseFacade database, CancellationToken cancellationToken)
    {
        var creator = database.GetService<IRelationalDatabaseCreator>();
        if (!await creator.ExistsAsync(cancellationToken))
            await creator.CreateAsync(cancellationToken);
        var table = database.GetService<ICurrentDbContext>().Context.Model.GetEntityTypes().Select(e => e.GetTableName()).First(t => t != null);
        var exists = await database.SqlQuery<bool>(
                $"SELECT EXISTS (SELECT 1 FROM information_schema.tables WHERE table_schema = current_schema() AND table_name = {table}) AS \"Value\"")
            .SingleAsync(cancellationToken);
        if (!exists)
            await creator.CreateTablesAsync(cancellationToken);
    }

    internal static void ConfigureDbContext(DbContextOptionsBuilder options, string? connectionString)
    {
        options.UseNpgsql(connectionString, npgsqlOptions => npgsqlOptions.CommandTimeout(6000))
            .UseExceptionProcessor().ConfigureWarnings(w =>
        {
            w.Ignore(RelationalEventId.MultipleCollectionIncludeWarning);
            w.Ignore(CoreEventId.RowLimitingOperationWithoutOrderByWarning);
        });
    }

    /// <summary>
    /// Rewrites the SQL Server-only text of the model: bracketed names in index filters and
    /// nvarchar column types. Foreign key and index names longer than PostgreSQL's 63 characters
    /// get a short name ending in a hash of the full one, as truncation alone makes some collide.
    /// </summary>
    internal static void AdjustModel(ModelBuilder builder)
    {
        foreach (var entity in builder.Model.GetEntityTypes())
        {
            foreach (var index in entity.GetDeclaredIndexes())
            {
                var filter = index.GetFilter();
                if (filter != null)
                    index.SetFilter(filter.Replace('[', '"').Replace(']', '"'));
            }

            foreach (var foreignKey in entity.GetDeclaredForeignKeys())
            {
                var table = foreignKey.DeclaringEntityType.GetTableName();
                var principalTable = foreignKey.PrincipalEntityType.GetTableName();
                if (table == null || principalTable == null || foreignKey.GetConstraintName() is not { Length: >= 63 })
                    continue;
                var columns = foreignKey.Properties.Select(p => p.GetColumnName());
                foreignKey.SetConstraintName(ShortName($"FK_{table}_{principalTable}_{string.Join("_", columns)}"));
            }

            foreach (var index in entity.GetDeclaredIndexes())
            {
                var table = entity.GetTableName();
                if (table == null || index.GetDatabaseName() is not { Length: >= 63 })
                    continue;
                index.SetDatabaseName(ShortName($"IX_{table}_{string.Join("_", index.Properties.Select(p => p.GetColumnName()))}"));
            }

            foreach (var property in entity.GetDeclaredProperties())
            {
                var type = property.GetColumnType();
                if (type != null && type.StartsWith("nvarchar", StringComparison.OrdinalIgnoreCase))
                    property.SetColumnType(type.EndsWith("(max)", StringComparison.OrdinalIgnoreCase) ? "text" : type.Substring(1));
            }
        }
    }

    private static string ShortName(string name) =>
        name[..50] + "_" + Convert.ToHexString(System.Security.Cryptography.SHA256.HashData(System.Text.Encoding.UTF8.GetBytes(name)))[..12];
}
