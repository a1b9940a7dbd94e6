using System.Net.Http.Headers;
using System.Text;

namespace Infrastructure.HttpClient;

internal static class HttpClientExtensions
{
    /// <summary>
    /// Sets the Basic authorization header to the base64 of "username:password".
    /// </summary>
    public static void AddBasicAuthentication(this HttpRequestHeaders headers, string username, string password)
    {
        var credentials = Convert.ToBase64String(Encoding.UTF8.GetBytes($"{username}:{password}"));
        headers.Authorization = new AuthenticationHeaderValue("Basic", credentials);
    }

    /// <summary>
    /// Throws for a status outside 2xx, with the status and the body of the answer in the message.
    /// </summary>
    public static async Task EnsureSuccessStatusCodeAsync(this HttpResponseMessage response)
    {
        if (response.IsSuccessStatusCode)
            return;

        var body = response.Content is null ? string.Empty : await response.Content.ReadAsStringAsync();
        throw new HttpRequestException($"{(int)response.StatusCode} {response.ReasonPhrase}: {body}", null, response.StatusCode);
    }
}
