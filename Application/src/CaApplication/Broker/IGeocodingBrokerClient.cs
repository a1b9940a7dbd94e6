/*
 * Contract for looking up an address's coordinates and for address autocomplete suggestions. Each
 * lookup comes in two forms, one scoped by a node id and one by a company id, and every result is
 * wrapped in Result.
 */
using Domain.Common;

namespace Application.CaApplication.Broker;

public interface IGeocodingBrokerClient
{
    Task<Result<GeocodingCoordinatesDto>> GetCoordinatesAsync(string address, Guid nodeId,
        CancellationToken ct = default);

    Task<Result<GeocodingCoordinatesDto>> GetCoordinatesForCompanyAsync(string address, Guid companyId,
        CancellationToken ct = default);

    Task<Result<List<string>>> GetAutoCompleteAdressesAsync(string address, Guid nodeId,
        CancellationToken ct = default);

    Task<Result<List<string>>> GetAutoCompleteAdressesForCompanyAsync(string address, Guid companyId,
        CancellationToken ct = default);
}
