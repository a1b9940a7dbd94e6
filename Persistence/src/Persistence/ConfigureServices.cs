/*
 * Registers the persistence layer's data-access services. It resolves one connection string and
 * picks a configuration delegate for either PostgreSQL or SQL Server. Outside the "Testing"
 * environment, the same connection and delegate feed both the scoped AppDbContext registration and
 * the IAppDbContextFactory registration. The interceptors are resolved from the requesting scope
 * when each context's options are built.
 */
using Application.Abstractions;
using ChustaSoft.Tools.SecureConfig;
using EntityFramework.Exceptions.SqlServer;
using lanreRex.Translate.EntityFramework;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Diagnostics;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Persistence.Database;
using Persistence.Interceptors;

namespace Persistence;

public static class ConfigureServices
{
    private const string ConnectionStringSecretKey = "<connection-string-secret-key>";

    public static IServiceCollection AddPersistence(
        this IServiceCollection services,
        IHostEnvironment env,
        IConfiguration config)
    {
        var dtos = services.SetUpSecureConfig<ConnectionStringsDto>(config, ConnectionStringSecretKey, "ConnectionStrings");
        // A "Default" entry in plain configuration wins; the secure-config value is only the
        // fallback, and both may be null.
        var connection = config.GetConnectionString("Default") ?? dtos?.Default;
        Action<DbContextOptionsBuilder, string?> configureDbContext =
            PostgreSql.IsChosen(config) ? PostgreSql.ConfigureDbContext : ConfigureDbContext;

        if (!env.IsEnvironment("Testing"))
        {
            services.AddDbContext<AppDbContext>((sp, options) =>
            {
                configureDbContext(options, connection);

                var audit = sp.GetRequiredService<AuditableEntitySaveChangesInterceptor>();
                options.AddInterceptors(audit);
                // GetService runs only when the wrapper calls the factory, and it returns null if
                // AutoTranslateInterceptor is not registered.
                var lazyInterceptor = new LazyAutoTranslateInterceptor(() => sp.GetService<AutoTranslateInterceptor>());
                options.AddInterceptors(lazyInterceptor);
            }, ServiceLifetime.Scoped, ServiceLifetime.Scoped);

            services.AddScoped<IAppDbContextFactory>(sp =>
            {
                var mediator = sp.GetRequiredService<IMediator>();
                return new AppDbContextFactory(connection!, configureDbContext, mediator);
            });
        }

        services.AddScoped<IAppDbContext>(provider => provider.GetRequiredService<AppDbContext>());
        services.AddScoped<AuditableEntitySaveChangesInterceptor>();

        return services;
    }

    /// <summary>
    /// The command timeout is 6000 seconds. Migrations are looked up in this assembly. Database
    /// errors go through EntityFramework.Exceptions, and three EF warnings are suppressed.
    /// </summary>
    internal static void ConfigureDbContext(DbContextOptionsBuilder options, string connectionString)
    {
        options.UseSqlServer(
            connectionString,
            sqlOptions =>
            {
                sqlOptions.CommandTimeout(6000);
                sqlOptions.MigrationsAssembly(typeof(AppDbContext).Assembly.FullName);
            }).UseExceptionProcessor().ConfigureWarnings(w =>
        {
            w.Ignore(RelationalEventId.MultipleCollectionIncludeWarning);
            w.Ignore(CoreEventId.RowLimitingOperationWithoutOrderByWarning);
            w.Ignore(SqlServerEventId.SavepointsDisabledBecauseOfMARS);
        });
    }
}
