/*
 * Forwards an authorized user's question to an external broker's /api/ask endpoint and relays the
 * reply. The scheme, host and access header come from options read once in the constructor.
 */
using Application.Controllers.Resources; 
using Application.Core.Configuration;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Options;
using System.Net.Http.Json;
using System.Text.Json;

namespace Presentation.Controllers;

[Authorize]
[Route("api/[controller]")]
public sealed class AiController : CoreController
{
    private IHttpClientFactory _httpClientFactory;

    /// <summary>
    /// When true, the broker is called over plain HTTP instead of HTTPS.
    /// </summary>
    private readonly bool _isInternalTest;
    private readonly string _brokerHost;
    private readonly string _ragTestingKey;

    public AiController(IHttpClientFactory httpClientFactory, IOptions<BackgroundTaskOptions> configuration)
    {
        _httpClientFactory = httpClientFactory;
        _isInternalTest = configuration.Value.InternalBrokerTest;
        _brokerHost = configuration.Value.BrokerHost;
        _ragTestingKey = configuration.Value.RagTestingAccess;
    }

    [HttpPost("rag")]
    public async Task<IActionResult> AskRagAsync([FromBody] AskDocumentationRequest request)
    {
        var httpClient = _httpClientFactory.CreateClient();
        var httpPrefix = _isInternalTest ? "http://" : "https://";
        // A null, empty or whitespace-only configured host falls back to the default host.
        var hostUrl = !string.IsNullOrWhiteSpace(_brokerHost)
            ? _brokerHost
            : "broker.example";
        httpClient.BaseAddress = new Uri($"{httpPrefix}{hostUrl}/");
        httpClient.DefaultRequestHeaders.Add("X-Rag-Access", _ragTestingKey);
        // Allows broker calls to run up to five minutes before they are cancelled.
        httpClient.Timeout = TimeSpan.FromSeconds(300);
        var response = await httpClient.PostAsJsonAsync("/api/ask", request, JsonSerializerOptions.Web);

        // The broker's status code and raw body text are passed through unchanged.
        if (!response.IsSuccessStatusCode) {
            var status = (int)response.StatusCode;
            var message = await response.Content.ReadAsStringAsync();
            return StatusCode(status, message);
            }

        // Only these three fields of the broker's reply are returned to the caller.
        var result = await response.Content.ReadFromJsonAsync<RagChatResponse>();
        return Ok(new
        {
            Answer = result.Answer,
            LastTurns = result.LastTurns,
            RollingSummary = result.RollingSummary
        });
    }
}
