using Application.Abstractions;
using Application.CaApplication.Broker;

using Domain.Broker;
using Domain.Common;


using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading;
using System.Threading.Tasks;

namespace Infrastructure.Services;

/// <summary>
/// Calls broker geocoding endpoints, identifying the node by header; every transport or HTTP
/// failure becomes the same failed-dependency result.
/// </summary>
public class GeocodingBrokerClient : IGeocodingBrokerClient
{
    private IAppDbContext _context;
    private System.Net.Http.HttpClient _httpClient;
    private ILogger<GeocodingBrokerClient> _logger;

    private const string GeocodingEndpointPath = "/api/geo";
    private const string NodeIdHeaderName = "X-Node-Id";

    public GeocodingBrokerClient(IAppDbContext context, System.Net.Http.HttpClient httpClient, ILogger<GeocodingBrokerClient> logger)
    {
        _context = context;
        _httpClient = httpClient;
        _logger = logger;
    }

    public async Task<Result<GeocodingCoordinatesDto>> GetCoordinatesAsync(string address, Guid nodeId, CancellationToken ct = default)
    {
        // Normalize input so endpoint behavior stays predictable
        if (string.IsNullOrWhiteSpace(address))
            return Result<GeocodingCoordinatesDto>.Failure("Address is required.");

        // Encode the address as a path segment
        var escaped = Uri.EscapeDataString(address.Trim());
        // The escaped address goes in the path, so slashes and spaces cannot alter the route.
        var path = $"{GeocodingEndpointPath}/{escaped}";

        // Call the broker API using the tenant/node id header
        var brokerResult = await ExecuteGetAsync<BrokerGeocodingCoordinatesDto>(path, nodeId, "geocoding coordinates", ct);
        if (brokerResult.Failed)
        {
            var failed = Result<GeocodingCoordinatesDto>.Failure(brokerResult.Errors);
            // Keeps the broker status code, which would otherwise be lost when rewrapping the
            // errors for the new type.
            failed.HttpStatusCode = brokerResult.HttpStatusCode;
            return failed;
        }

        // Return a local DTO so web API details stay outside the broker layer
        return Result<GeocodingCoordinatesDto>.Success(new GeocodingCoordinatesDto
        {
            Latitude = brokerResult.Value.Latitude,
            Longitude = brokerResult.Value.Longitude
        });
    }

    public async Task<Result<List<string>>> GetAutoCompleteAdressesAsync(string address, Guid nodeId, CancellationToken ct = default)
    {
        // Normalize input so endpoint behavior stays predictable
        if (string.IsNullOrWhiteSpace(address))
            return Result<List<string>>.Failure("Address is required.");

        // Encode the partial address as a path segment
        var escaped = Uri.EscapeDataString(address.Trim());
        // Here the input is sent as a query value rather than a path segment.
        var path = $"{GeocodingEndpointPath}/autocomplete?input={escaped}";

        return await ExecuteGetAsync<List<string>>(path, nodeId, "geocoding autocomplete", ct);
    }

    public async Task<Result<GeocodingCoordinatesDto>> GetCoordinatesForCompanyAsync(string address, Guid companyId, CancellationToken ct = default)
    {
        // Resolve the broker client node assigned to the current tenant
        var nodeId = await GetNodeIdForCompanyAsync(companyId, ct);
        // FirstOrDefault yields Guid.Empty when the company has no enabled broker client, which is
        // treated as the service being unavailable.
        if (nodeId == Guid.Empty)
            return ExternalServicesUnavailable<GeocodingCoordinatesDto>();

        // Reuse the broker client node id lookup
        return await GetCoordinatesAsync(address, nodeId, ct);
    }

    public async Task<Result<List<string>>> GetAutoCompleteAdressesForCompanyAsync(string address, Guid companyId, CancellationToken ct = default)
    {
        // Resolve the broker client node assigned to the current tenant
        var nodeId = await GetNodeIdForCompanyAsync(companyId, ct);
        if (nodeId == Guid.Empty)
            return ExternalServicesUnavailable<List<string>>();

        // Reuse the broker client node id lookup
        return await GetAutoCompleteAdressesAsync(address, nodeId, ct);
    }

    /// <summary>
    /// If several enabled rows exist for a company, no ordering is applied, so which NodeId is
    /// returned is not fixed.
    /// </summary>
    private async Task<Guid> GetNodeIdForCompanyAsync(Guid companyId, CancellationToken ct)
    {
        // Geocoding should not run when the tenant is not assigned to broker client settings
        return await _context.BrokerClients
            .AsNoTracking()
            .Where(x => x.CompanyId == companyId && x.Enabled)
            .Select(x => x.NodeId)
            .FirstOrDefaultAsync(ct);
    }

    private async Task<Result<T>> ExecuteGetAsync<T>(string requestPath, Guid nodeId, string operationName, CancellationToken ct)
    {
        try
        {
            // Send the tenant node id in the header expected by the geocoding endpoint group
            using var request = new HttpRequestMessage(HttpMethod.Get, requestPath);
            request.Headers.Add(NodeIdHeaderName, nodeId.ToString());

            using var response = await _httpClient.SendAsync(request, ct);

            // Non-success responses log the body for diagnosis but return the generic unavailable
            // failure, not the broker status.
            if (!response.IsSuccessStatusCode)
            {
                // Preserve broker diagnostics without making the web API depend on broker internals
                var body = await response.Content.ReadAsStringAsync(ct);
                _logger.LogWarning(
                    "Request for {OperationName} failed. StatusCode: {StatusCode}, Path: {Path}, Body: {Body}",
                    operationName, (int)response.StatusCode, requestPath, body);

                return ExternalServicesUnavailable<T>();
            }

            // Bind broker JSON directly to the local DTO shape
            var result = await response.Content.ReadFromJsonAsync<T>(cancellationToken: ct);
            // A JSON "null" body deserializes to null and is reported as an empty response rather
            // than success.
            if (result == null)
                return Result<T>.Failure($"Response body for {operationName} was empty.");

            return Result<T>.Success(result);
        }
        catch (Exception ex)
        {
            // Keep infrastructure failures from leaking as unhandled endpoint exceptions
            _logger.LogError(ex, "Error while requesting {OperationName}. Path: {Path}", operationName, requestPath);
            return ExternalServicesUnavailable<T>();
        }
    }

    private static Result<T> ExternalServicesUnavailable<T>()
    {
        return Result<T>.Failure(
            "This feature does not work without a connection to cloud.example services. It requires external services.",
            HttpStatusCode.FailedDependency);
    }
}
