/*
 * Sends JSON requests through clients from the injected IHttpClientFactory and turns JSON
 * responses into typed results. Each call creates its own client, so the timeout and Cookie header
 * set on it stay local to that call. The basic-auth PostAsync uses the MediaType property and
 * reads the body without checking the status; the other methods always send application/json and
 * fail on a non-success status before reading.
 */
using Application.Core;
using Application.Core.Helpers;
using System.Net.Http.Json;
using System.Reflection;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
namespace Infrastructure.HttpClient;

internal sealed class HttpClientService : IHttpClientService
{
    private IHttpClientFactory clientFactory;
    public HttpClientService(IHttpClientFactory clientFactory)
    {
        this.clientFactory = clientFactory;
        ValidateSsl = true;
        MediaType = "application/json";
    }
    public bool ValidateSsl { get; set; }
    public string MediaType { get; set; }
    public System.Net.Http.HttpClient CreateClient()
    {
        return clientFactory.CreateClient();
    }
    public async Task<T> PostAsync<T>(string url, object body, string username, string password)
    {
        var httpclient = clientFactory.CreateClient();
        httpclient.DefaultRequestHeaders.AddBasicAuthentication(username, password);

        string jsonString = JsonSerializer.Serialize(body);

        using var content = new StringContent(jsonString, System.Text.Encoding.UTF8, MediaType);
        var responseResult = await httpclient.PostAsync(url, content);

        return await responseResult.Content.ReadFromJsonAsync<T>();
    }
    /// <summary>
    /// Sends with whatever method is passed, not only POST; when debug is set, the parsed result is
    /// also written to a file before it is returned.
    /// </summary>
    public async Task<T> PostAsync<T>(string url, object content, CancellationToken cancellationToken, HttpMethod httpMethod, int timeoutMinutes = 360, string cookie = null, bool debug = false)
    {
        var httpClient = clientFactory.CreateClient();

        using var request = new HttpRequestMessage(httpMethod, url);
        try
        {
            // The timeout covers the whole call; the default of 360 minutes allows six hours
            // before the request is cancelled with a TaskCanceledException.
            httpClient.Timeout = TimeSpan.FromMinutes(timeoutMinutes);
            if (!string.IsNullOrWhiteSpace(cookie))
                httpClient.DefaultRequestHeaders.Add("Cookie", cookie);
            string jsonString = JsonSerializer.Serialize(content);
            using var stringContent = new StringContent(jsonString, System.Text.Encoding.UTF8, "application/json");
            request.Content = stringContent;
            // ResponseHeadersRead returns once headers arrive, so the status is checked before the
            // body is streamed into ReadFromJsonAsync.
            using var response = await httpClient
                .SendAsync(
                    request,
                    HttpCompletionOption.ResponseHeadersRead,
                    cancellationToken)
                .ConfigureAwait(false);
            response.EnsureSuccessStatusCode();

            var result = await response.Content.ReadFromJsonAsync<T>(cancellationToken);
            if (debug)
            {
                try
                {
                    // The file goes to a Logs folder beside the executing assembly, created on
                    // first use; any failure inside this block is swallowed, so logging cannot
                    // change the returned result.
                    var basePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                    var logsDir = Path.Combine(basePath, "Logs");

                    if (!Directory.Exists(logsDir))
                    {
                        Directory.CreateDirectory(logsDir);
                    }

                    var logFileName = $"http_{Regex.Replace(url, @"[^\w\-]", "_")}_{DateTime.Now.Ticks}.json";
                    var logFilePath = Path.Combine(logsDir, logFileName);

                    var wynikJson = JsonSerializer.Serialize(result);

                    await File.WriteAllTextAsync(logFilePath, wynikJson, cancellationToken);
                }
                catch
                {
                    // Ignorujemy błędy logowania
                }
            }
            return result;
        }
        finally
        {
        }
    }
    /// <summary>
    /// Follows the same flow as the generic overload but never reads the body, so a non-success
    /// status is the only failure reported, as an HttpRequestException.
    /// </summary>
    public async Task PostAsync(string url, object content, CancellationToken cancellationToken, HttpMethod httpMethod, int timeoutMinutes = 360, string cookie = null)
    {
        var httpClient = clientFactory.CreateClient();

        using var request = new HttpRequestMessage(httpMethod, url);
        try
        {
            httpClient.Timeout = TimeSpan.FromMinutes(timeoutMinutes);
            if (!string.IsNullOrWhiteSpace(cookie))
                httpClient.DefaultRequestHeaders.Add("Cookie", cookie);
            string jsonString = JsonSerializer.Serialize(content);
            using var stringContent = new StringContent(jsonString, System.Text.Encoding.UTF8, "application/json");
            request.Content = stringContent;
            using var response = await httpClient
                .SendAsync(
                    request,
                    HttpCompletionOption.ResponseHeadersRead,
                    cancellationToken)
                .ConfigureAwait(false);

            response.EnsureSuccessStatusCode();

        }
        finally
        {
        }
    }
    public async Task<T> GetAsync<T>(string url, CancellationToken cancellationToken, Dictionary<string, string> queryParams = null, int timeoutMinutes = 360, string cookie = null)
    {
        var httpClient = clientFactory.CreateClient();
        string finalUrl = url;
        if (queryParams != null && queryParams.Count > 0)
        {
            var query = HttpUtility.ParseQueryString(string.Empty);
            foreach (var kvp in queryParams)
            {
                query[kvp.Key] = kvp.Value;
            }

            var uriBuilder = new UriBuilder(url)
            {
                Query = query.ToString() ?? string.Empty
            };
            finalUrl = uriBuilder.ToString();
        }

        // 2. Konfiguracja Timeoutu i Nagłówków
        httpClient.Timeout = TimeSpan.FromMinutes(timeoutMinutes);

        if (!string.IsNullOrWhiteSpace(cookie))
        {
            httpClient.DefaultRequestHeaders.Add("Cookie", cookie);
        }

        // 3. Wykonanie żądania
        var response = await httpClient
            .GetAsync(finalUrl, HttpCompletionOption.ResponseHeadersRead, cancellationToken)
            .ConfigureAwait(false);

        await response.EnsureSuccessStatusCodeAsync();

        // The body is read fully into a string and then deserialized, whereas the POST overloads
        // deserialize straight from the response stream.
        return JsonSerializer.Deserialize<T>(await response.Content.ReadAsStringAsync(cancellationToken));

    }
}
