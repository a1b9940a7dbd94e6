/*
 * Looks up a contractor by its NIP through a POST to an external registry endpoint and returns the
 * deserialized result.
 */
using Application.Core;
using Application.Core.Helpers;

using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Infrastructure.Services;

internal sealed class GusService(IHttpClientService clientService) : IGusService
{
    public async Task<GusContractor> GetContractorByNip(string nip)
    {
        CancellationTokenSource source = new CancellationTokenSource();

        // This anonymous object is sent as the request body.
        var request = new { nip = nip, key = "YOUR_GUS_API_KEY" };

        var contractor = await clientService.PostAsync<GusContractor>("https://registry-api.example/gus/getContractor", request, source.Token, httpMethod: HttpMethod.Post);

        return contractor;
    }
}
