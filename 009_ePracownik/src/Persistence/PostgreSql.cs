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
    public static bool IsChosen(IConfiguration config) =>
        string.Equals(config["DatabaseProvider"], "PostgreSQL", StringComparison.OrdinalIgnoreCase);

    internal static void ConfigureDbContext(DbContextOptionsBuilder options, string? connectionString)
    {
        // DateTime values of any Kind are written to "timestamp without time zone" as they are,
        // as on SQL Server's datetime2.
        AppContext.SetSwitch("Npgsql.EnableLegacyTimestampBehavior", true);
        options.UseNpgsql(
            connectionString,
            npgsqlOptions =>
            {
                npgsqlOptions.CommandTimeout(6000);
            }).UseExceptionProcessor().ConfigureWarnings(w =>
        {
            w.Ignore(RelationalEventId.MultipleCollectionIncludeWarning);
            w.Ignore(CoreEventId.RowLimitingOperationWithoutOrderByWarning);
        });
    }

    /// <summary>
    /// Rewrites the SQL Server-only text of the model: bracketed names in index filters and
    /// nvarchar column types.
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

            foreach (var property in entity.GetDeclaredProperties())
            {
                var type = property.GetColumnType();
                if (type != null && type.StartsWith("nvarchar", StringComparison.OrdinalIgnoreCase))
                    property.SetColumnType(type.EndsWith("(max)", StringComparison.OrdinalIgnoreCase) ? "text" : type.Substring(1));
            }
        }
    }
}
