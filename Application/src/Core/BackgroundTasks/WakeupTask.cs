/*
 * Runs as a hosted loop that sends a GET to the wakeup endpoint under
 * BackgroundTaskOptions.EPracownikApiPath every 600000 ms, which is 10 minutes. It does nothing
 * when cache settings report disabled.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Application.Core.Configuration;
using Application.Core.Helpers;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Application.Core.BackgroundTasks;

public class WakeupTask : BackgroundService
{
    private readonly ILogger<WakeupTask> _logger;
    private readonly ICacheSettingsManager _cacheSetting;
    private readonly BackgroundTaskOptions _settings;

    public WakeupTask(ILogger<WakeupTask> logger, IOptions<BackgroundTaskOptions> settings,
        ICacheSettingsManager cacheSetting)
    {
        _logger = logger;
        _cacheSetting = cacheSetting;
        _settings = settings.Value;
    }

    protected override async Task ExecuteAsync(CancellationToken stoppingToken)
    {
        if (_cacheSetting.Disabled())
        {
            return;
        }

        _logger.LogInformation("Wakeup background task is starting.");
        // Logs the moment the stop signal arrives, which can be well before the loop itself exits.
        stoppingToken.Register(() =>
        {
            _logger.LogInformation("Wakeup task is stopping.");
        });
        while (!stoppingToken.IsCancellationRequested)
        {
            // The wait comes before the call, so the first request goes out 10 minutes after
            // start. The delay is not given stoppingToken, so a stop is noticed only after the
            // delay and the following Wakeup call.
            await Task.Delay(600000);
            await Wakeup();
        }

        _logger.LogInformation("Wakeup background task is stopping.");
    }

    private async Task Wakeup()
    {
        var path = _settings.EPracownikApiPath;
        if (!string.IsNullOrWhiteSpace(path))
        {
            // path[^1] is the last character, and it always exists because the blank check above
            // passed. For example, "x" becomes "x/api/values/wakeup".
            if (path[^1] != '/')
            {
                path += '/';
            }
            var url = path + "api/values/wakeup";
            // A new HttpClient is created for each call and disposed when the method returns.
            using var client = new HttpClient();
            // The response is not checked. A network failure is logged and the loop continues.
            try
            {
                await client.GetAsync(url);
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "Wakeup call failed.");
            }
        }
        else
        {
            // With a blank path this warning is logged again on every cycle.
            _logger.LogWarning("ePracownik api path cannot be empty. Wakeup method won't work");
        }
    }
}
