/*
 * Sends an exchange request to the broker over HTTP and returns its parsed reply. The node id of
 * the first registered broker client, ordered by CompanyId, goes in the X-Node-Id header. The
 * scheme is plain http only when the internal test option is on, and the host comes from
 * configuration with a fixed fallback. Failures throw, so the caller's tick stops before applying
 * anything.
 */
using System.Net.Http.Json;
using Application.Abstractions;
using Application.Core.Configuration;
using Application.Core.Messaging;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Persistence.Messaging.Contracts;

namespace Infrastructure.Messaging;

public sealed class RealBrokerTransport(
    IAppDbContext context,
    IHttpClientFactory httpClientFactory,
    IOptions<BackgroundTaskOptions> configuration,
    ILogger<RealBrokerTransport> logger)
    : IBrokerTransport
{
    private readonly bool _isInternalTest = configuration.Value.InternalBrokerTest;
    private readonly string _brokerHost = configuration.Value.BrokerHost;

    public async Task<ExchangeResponse> ExchangeAsync(ExchangeRequest request, CancellationToken ct = default)
    {
        // FirstOrDefaultAsync yields the default Guid when no client row exists, so that case is
        // skipped just like an unset id.
        var nodeId = await context.BrokerClients
            .AsNoTracking()
            .OrderBy(x => x.CompanyId)
            .Select(x => x.NodeId)
            .FirstOrDefaultAsync(ct);

        // If the broker node has not been registered yet, skip the tick entirely.
        if (nodeId == Guid.Empty)
        {
            logger.LogDebug("[Messaging] RealBrokerTransport skipped - no registered NodeId");
            return new ExchangeResponse();
        }

        var http = _isInternalTest ? "http" : "https";
        var host = !string.IsNullOrWhiteSpace(_brokerHost)
            ? _brokerHost
            : "broker-host.example";

        using var client = httpClientFactory.CreateClient();
        client.BaseAddress = new Uri($"{http}://{host}/api");
        client.DefaultRequestHeaders.Add("X-Node-Id", nodeId.ToString());

        logger.LogDebug(
            "[Messaging] Broker exchange request (msgs={Msgs}, iAcks={IAcks}, oAcks={OAcks}, nodeId={NodeId})",
            request.Messages.Length, request.IAcks.Length, request.OAcks.Length, nodeId);

        using var response = await client.PostAsJsonAsync(
            "/api/broker/exchange",
            request,
            ct);

        // On a non-success status the response body is read and logged before throwing, so broker
        // error details reach the log while the exception carries only the status.
        if (!response.IsSuccessStatusCode)
        {
            var body = await response.Content.ReadAsStringAsync(ct);
            logger.LogError(
                "[Messaging] Broker exchange failed ({StatusCode}): {Body}",
                (int)response.StatusCode, body);

            throw new HttpRequestException(
                $"Broker exchange failed with status {(int)response.StatusCode} ({response.StatusCode}).");
        }

        var result = await response.Content.ReadFromJsonAsync<ExchangeResponse>(ct);

        // A body that deserializes to null, such as a literal JSON null, is treated as an error
        // rather than as an empty exchange.
        if (result is null)
        {
            throw new InvalidOperationException("Broker exchange returned empty response body.");
        }

        logger.LogDebug(
            "[Messaging] Broker exchange response (msgs={Msgs}, acks={Acks})",
            result.Messages.Length, result.Acks.Length);

        return result;
    }
}
