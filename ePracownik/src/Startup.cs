/*
 * Builds the service container and the request pipeline. ConfigureServices registers each part,
 * binds option classes to same-named configuration sections, and sets up authentication: two JWT
 * bearer schemes sharing one set of validation rules, plus a broker API-key scheme. It also adds a
 * policy per role code, a per-IP rate limit, controllers, background tasks, and Hangfire on the
 * application's own database. Configure then orders the middleware so routing precedes rate
 * limiting and authentication precedes authorization before the endpoints are mapped.
 * AddImplementations runs after the parts' own registrations, so it only fills gaps.
 */
using Application.Abstractions;
using System.Reflection;
using System.Text;
using System.Threading.RateLimiting;
using Application.CaApplication;
using Application.CaWebAPI.Constraints;
using Application.CaInfrastructure.Auth.Schemes;
using Application.Core.Authorization;
using Application.Core.BackgroundTasks;
using Application.Core.Configuration;
using Application.Core.Repositories.Blacklist;
using Application.Core.Solid.Cache;
using Application.Core.StartupTasks;
using Domain;
using FluentValidation;
using Hangfire;
using Hangfire.PostgreSql;
using Infrastructure;
using Infrastructure.Services;
using Application.CaApplication.Broker;
using lanreRex.Translate;
using lanreRex.Translate.EntityFramework;
using Microsoft.AspNetCore.Authentication.JwtBearer;
using Microsoft.AspNetCore.Identity;
using Microsoft.IdentityModel.Tokens;
using Persistence;
using Persistence.Database;
using Presentation;
using Presentation.SignalR;

namespace ePracownik;

/// <summary>
/// Joins every part of the back end: registrations, authentication, authorization, background
/// work, and the endpoints.
/// </summary>
public class Startup(IConfiguration configuration, IWebHostEnvironment environment)
{
    public IConfiguration Configuration { get; } = configuration;

    /// <summary>
    /// Order matters: the [1..] ranges below leave out the first entry, while AutoMapper scans all
    /// four.
    /// </summary>
    private static readonly Assembly[] PartAssemblies =
    [
        typeof(Application.CaApplication.ConfigureServices).Assembly,
        typeof(Infrastructure.DependencyInjection).Assembly,
        typeof(Presentation.DependencyInjection).Assembly,
        typeof(Persistence.ConfigureServices).Assembly,
    ];

    public void ConfigureServices(IServiceCollection services)
    {
        // Read once here and captured by the Hangfire lambda to choose its storage.
        var postgreSql = PostgreSql.IsChosen(Configuration);

        services.AddPersistence(environment, Configuration);
        services.AddApplicationServices();
        services.AddMediatR(cfg => cfg.RegisterServicesFromAssemblies(PartAssemblies[1..]));
        services.AddAutoMapper(_ => { }, PartAssemblies);
        services.AddValidatorsFromAssemblies(PartAssemblies[1..]);
        services.AddTranslation(Configuration.GetSection("Translation"));
        services.AddAutoTranslate(options => options.DefaultSourceLanguage = Configuration["Translation:DefaultSourceLanguage"]);
        services.AddScoped<Application.Core.Services.TranslationEntityHandler>();
        services.AddInfrastructure(Configuration);
        services.AddPresentation();
        AddImplementations(services);

        services.Configure<BackgroundTaskOptions>(Configuration.GetSection(nameof(BackgroundTaskOptions)));
        services.Configure<ErpSystemSettings>(Configuration.GetSection(nameof(ErpSystemSettings)));
        services.Configure<LorvomexApiSettings>(Configuration.GetSection(nameof(LorvomexApiSettings)));
        services.Configure<TimesheetOrderOptions>(Configuration.GetSection(nameof(TimesheetOrderOptions)));
        services.Configure<Application.Core.Configuration.CookieOptions>(Configuration.GetSection(nameof(Application.Core.Configuration.CookieOptions)));
        services.Configure<FrontConfigOptions>(Configuration.GetSection(nameof(FrontConfigOptions)));
        services.Configure<CacheOptions>(Configuration.GetSection(nameof(CacheOptions)));
        services.Configure<AuthenticationOptions>(Configuration.GetSection(nameof(AuthenticationOptions)));
        services.Configure<CalendarOptions>(Configuration.GetSection(nameof(CalendarOptions)));
        services.Configure<AutoTranslateOptions>(options => options.DefaultSourceLanguage = Configuration["Translation:DefaultSourceLanguage"]);
        // Binds every type in BackgroundTaskOptions' namespace whose name starts with "Rcp" to a
        // section of the same name; a type RcpX reads section "RcpX". The generic Configure
        // overload taking (IServiceCollection, IConfiguration) is built by reflection because the
        // type is only known at run time.
        foreach (var rcp in typeof(BackgroundTaskOptions).Assembly.GetTypes().Where(t => t.Namespace == typeof(BackgroundTaskOptions).Namespace && t.Name.StartsWith("Rcp")))
            typeof(OptionsConfigurationServiceCollectionExtensions).GetMethod(nameof(OptionsConfigurationServiceCollectionExtensions.Configure), [typeof(IServiceCollection), typeof(IConfiguration)])!
                .MakeGenericMethod(rcp).Invoke(null, [services, Configuration.GetSection(rcp.Name)]);

        // Must run before SecretKey and JwtSecret are read below.
        ApplicationConfiguration.Load(Configuration);
        // The same symmetric key signs issued tokens and validates incoming ones; the key text is
        // turned into bytes with ASCII.
        var keys = new SymmetricSecurityKey(Encoding.ASCII.GetBytes(ApplicationConfiguration.SecretKey));
        var jwt = Configuration.GetSection(nameof(JwtIssuerOptions));
        services.Configure<JwtIssuerOptions>(options =>
        {
            jwt.Bind(options);
            options.SigningCredentials = new SigningCredentials(keys, SecurityAlgorithms.HmacSha256);
        });

        services.AddMemoryCache();
        services.AddHttpContextAccessor();
        services.AddHttpClient();
        var brokerHost = Configuration[$"{nameof(BackgroundTaskOptions)}:{nameof(BackgroundTaskOptions.BrokerHost)}"];
        var brokerScheme = Configuration.GetValue<bool>($"{nameof(BackgroundTaskOptions)}:{nameof(BackgroundTaskOptions.InternalBrokerTest)}") ? "http" : "https";
        services.AddHttpClient<IGeocodingBrokerClient, GeocodingBrokerClient>(client => client.BaseAddress = new Uri($"{brokerScheme}://{brokerHost}"));

        services.AddIdentity<ApplicationUser, IdentityRole>()
            .AddEntityFrameworkStores<AppDbContext>()
            .AddDefaultTokenProviders();

        // Shared by both bearer schemes. Lifetime is checked with zero clock skew, so a token
        // fails the moment it expires, yet tokens without an expiry are still accepted. Encrypted
        // tokens are opened with the JwtSecret key.
        var validation = new TokenValidationParameters
        {
            ValidateIssuer = true,
            ValidIssuer = jwt[nameof(JwtIssuerOptions.Issuer)],
            ValidateAudience = true,
            ValidAudience = jwt[nameof(JwtIssuerOptions.Audience)],
            ValidateIssuerSigningKey = true,
            IssuerSigningKey = keys,
            TokenDecryptionKey = new SymmetricSecurityKey(Encoding.ASCII.GetBytes(ApplicationConfiguration.JwtSecret)),
            RequireExpirationTime = false,
            ValidateLifetime = true,
            ClockSkew = TimeSpan.Zero,
        };
        // Identity's cookie schemes stay for sign-in; requests authenticate with the token.
        services.AddAuthentication(options =>
            {
                options.DefaultScheme = JwtBearerDefaults.AuthenticationScheme;
                options.DefaultAuthenticateScheme = JwtBearerDefaults.AuthenticationScheme;
                options.DefaultChallengeScheme = JwtBearerDefaults.AuthenticationScheme;
            })
            .AddJwtBearer(options =>
            {
                options.TokenValidationParameters = validation;
                options.Events = new JwtBearerEvents
                {
                    OnMessageReceived = context =>
                    {
                        // The Authorization header wins; the SESSION_TOKEN cookie holds "Bearer <token>";
                        // the SignalR hub's connection brings it in the query string.
                        if (string.IsNullOrEmpty(context.Request.Headers.Authorization))
                        {
                            // Replace drops every occurrence of "Bearer" in the cookie, not just a
                            // prefix, then trims: "Bearer abc" gives "abc".
                            var cookie = context.Request.Cookies["SESSION_TOKEN"];
                            if (!string.IsNullOrEmpty(cookie))
                                context.Token = cookie.Replace("Bearer", "").Trim();
                            else if (context.HttpContext.Request.Path.StartsWithSegments(HubPath))
                                context.Token = context.Request.Query["access_token"];
                        }
                        return Task.CompletedTask;
                    },
                    OnTokenValidated = RejectBlacklisted,
                };
            })
            .AddJwtBearer("Bearer-Download", options =>
            {
                options.TokenValidationParameters = validation;
                options.Events = new JwtBearerEvents
                {
                    OnMessageReceived = context =>
                    {
                        // Without a token in the query the header's token is left to the Bearer scheme;
                        // read twice, it would give the user every claim twice.
                        context.Token = context.Request.Query["access_token"];
                        // NoResult leaves the request unauthenticated by this scheme instead of
                        // failing it, so other schemes still decide.
                        if (string.IsNullOrEmpty(context.Token))
                            context.NoResult();
                        return Task.CompletedTask;
                    },
                    OnTokenValidated = RejectBlacklisted,
                };
            })
            .AddScheme<BrokerApiKeysOptions, BrokerApiKeysHandler>(BrokerApiKeysHandler.SchemeName, _ => { });

        services.AddAuthorization(options =>
        {
            // Each key of AuthRoles.AllRoles becomes a policy of that name, met by a "rol" claim
            // equal to the key.
            foreach (var code in AuthRoles.AllRoles.Keys)
                options.AddPolicy(code, policy => policy.RequireClaim("rol", code));
            // The broker policy authenticates only with the API-key scheme, so bearer tokens do
            // not satisfy it.
            options.AddPolicy(BrokerApiKeysHandler.SchemeName, policy => policy
                .AddAuthenticationSchemes(BrokerApiKeysHandler.SchemeName)
                .RequireAuthenticatedUser());
        });

        services.AddRateLimiter(options =>
        {
            options.RejectionStatusCode = StatusCodes.Status429TooManyRequests;
            // A fixed window of 10 requests per minute per remote IP, so the 11th within the
            // minute gets 429. Requests without a remote address all share the "unknown"
            // partition.
            options.AddPolicy(RateLimitPolicies.QrLoginExchange, context => RateLimitPartition.GetFixedWindowLimiter(
                context.Connection.RemoteIpAddress?.ToString() ?? "unknown",
                _ => new FixedWindowRateLimiterOptions { PermitLimit = 10, Window = TimeSpan.FromMinutes(1) }));
        });

        // A request field is required where its model says [Required], not because its type is a
        // non-nullable reference.
        services.AddControllers(options =>
        {
            options.SuppressImplicitRequiredAttributeForNonNullableReferenceTypes = true;
            options.Filters.Add<Presentation.Utility.HandleApplicationExceptionAttribute>();
        }).AddApplicationPart(typeof(Presentation.DependencyInjection).Assembly);
        // Makes "timestamp" usable as a constraint in route templates.
        services.Configure<RouteOptions>(options => options.ConstraintMap["timestamp"] = typeof(TimestampRouteConstraint));

        services.AddHealthChecks().AddCheck<StartupTasksHealthCheck>("startup-tasks");
        // Health reporting reflects the startup tasks through the "startup-tasks" check.
        services.AddStartupTask<InitializeStartupTask>();
        services.AddHostedService<QueuedHostedService>();
        services.AddHostedService<WakeupTask>();

        services.AddHangfire((provider, cfg) =>
        {
            // The same connection as the database's: the settings' own, else the decrypted one.
            var connection = Configuration.GetConnectionString("Default") ?? provider.GetService<ConnectionStringsDto>()?.Default;
            // Stores job types by simple assembly name.
            cfg.UseSimpleAssemblyNameTypeSerializer().UseRecommendedSerializerSettings();
            if (postgreSql)
                cfg.UsePostgreSqlStorage(options => options.UseNpgsqlConnection(connection));
            else
                cfg.UseSqlServerStorage(connection);
        });
        // The server runs each job with this host's services, not with those of another host that
        // configured Hangfire later in the same process (as the tests' hosts do).
        services.AddHangfireServer((provider, options) => options.Activator = new Hangfire.AspNetCore.AspNetCoreJobActivator(provider.GetRequiredService<IServiceScopeFactory>()));
    }

    private const string HubPath = "/hub";

    public void Configure(WebApplication app, IWebHostEnvironment env)
    {
        // The rate limiter comes after routing so endpoint-specific policies are known, and
        // authentication comes before authorization so policies see the user.
        app.UseRouting();
        app.UseRateLimiter();
        app.UseAuthentication();
        app.UseAuthorization();
        app.MapControllers();
        app.MapHub<AppHub>(HubPath);
        app.MapHealthChecks("/health");
        app.UseHangfireDashboard("/hangfire");
    }

    /// <summary>
    /// A token moved to the blacklist at logout is refused from then on.
    /// </summary>
    private static Task RejectBlacklisted(TokenValidatedContext context)
    {
        // The blacklist is resolved from the request's services on every validated token.
        var blacklist = context.HttpContext.RequestServices
            .GetRequiredService<ICacheService<BearerTokenBlacklist, BearerTokenBlacklistCacheModel>>();
        // The raw token text is compared against each stored entry, and a match fails
        // authentication.
        var token = context.SecurityToken.UnsafeToString();
        if (blacklist.Where(x => x.Token == token).Any())
            context.Fail("The token was logged out.");
        return Task.CompletedTask;
    }

    /// <summary>
    /// Registers each interface of the parts to its one implementation, where nothing registered
    /// it before.
    /// </summary>
    private static void AddImplementations(IServiceCollection services)
    {
        // Implementations come only from the four parts, but their interfaces may also come from
        // the domain, abstractions and translation assemblies.
        var types = PartAssemblies.SelectMany(a => a.GetTypes()).ToList();
        var ours = PartAssemblies.Append(typeof(Domain.Company).Assembly).Append(typeof(Application.Abstractions.IAppDbContext).Assembly).Append(typeof(ITranslationProvider).Assembly).ToHashSet();
        // Only concrete, non-generic, top-level classes and non-generic interfaces count. An
        // interface with two implementers is skipped entirely: with IX implemented by A and B,
        // neither is registered here.
        var implementations = types
            .Where(t => t.IsClass && !t.IsAbstract && !t.IsGenericTypeDefinition && !t.IsNested)
            .SelectMany(t => t.GetInterfaces().Where(i => ours.Contains(i.Assembly) && !i.IsGenericType).Select(i => (Interface: i, Type: t)))
            .GroupBy(x => x.Interface)
            .Where(g => g.Count() == 1);
        foreach (var (serviceType, implementation) in implementations.Select(g => g.Single()))
        {
            // A registration made earlier by a part keeps its own implementation and lifetime;
            // anything new is added as scoped.
            if (services.Any(d => d.ServiceType == serviceType))
                continue;
            services.AddScoped(serviceType, implementation);
        }
    }
}
