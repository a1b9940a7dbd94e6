/*
 * Boots the web application: builds a Serilog logger from the Logging:LogLevel settings, hands
 * service registration and pipeline setup to Startup, applies the settings encryption call to the
 * ConnectionStrings section, then runs the host.
 */
using ChustaSoft.Tools.SecureConfig;
using Domain.Helpers;
using ePracownik;
using Serilog;
using Serilog.Events;

public class Program
{
    static void Main(string[] args)
    {
        Constants.GenerateJwtKeysAppSettings();

        var builder = WebApplication.CreateBuilder(args);

        // Reset logger co pominie domyslne loggery (jako ze ich nie uzywamy)
        builder.Logging.ClearProviders();

        //Konfiguracja loggera Serilog
        var logger = new LoggerConfiguration()
            .MinimumLevel.Is(
                builder.Configuration.GetValue<LogEventLevel>("Logging:LogLevel:Default", LogEventLevel.Information))
            .MinimumLevel
            .Override("Microsoft", builder.Configuration.GetValue("Logging:LogLevel:Microsoft", LogEventLevel.Information))
            .MinimumLevel
            .Override("System", builder.Configuration.GetValue<LogEventLevel>("Logging:LogLevel:System", LogEventLevel.Information))
            .Enrich.FromLogContext()
            .WriteTo.Console();

        // Outside Development, events also go to a daily rolling file as compact rendered JSON;
        // CreateDirectory leaves an existing Logs folder untouched.
        if (!builder.Environment.IsDevelopment())
        {
            Directory.CreateDirectory("Logs");
            logger = logger.WriteTo
                .File(new Serilog.Formatting.Compact.RenderedCompactJsonFormatter(), "Logs/ePracownik-log-.txt",
                    rollingInterval: RollingInterval.Day);
        }

        // The static logger is set before UseSerilog, which, given no logger, uses Log.Logger.
        Log.Logger = logger.CreateLogger();

        builder.Host.UseSerilog();

        var startup = new Startup(builder.Configuration, builder.Environment);
        // Services are registered before Build, while Configure needs the built app.
        startup.ConfigureServices(builder.Services);

        var app = builder.Build();

        startup.Configure(app, app.Environment);

        // The flag is true only when the environment is neither Development nor Testing.
        app.EncryptSettings<Application.Abstractions.ConnectionStringsDto>(
            !builder.Environment.IsDevelopment() && !builder.Environment.IsEnvironment("Testing"), "ConnectionStrings");

        app.Run();
    }
}

namespace ePracownik
{
    public class Program
    {
    }
}
