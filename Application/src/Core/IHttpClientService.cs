/*
 * Contract around HttpClient: a client factory, a post with username and password, generic and
 * non-generic posts taking an HTTP method, a cancellation token, an optional cookie and a timeout
 * in minutes, and a generic GET with optional query parameters.
 */
using Application.Core.Solid;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Application.Core
{
    public interface IHttpClientService
    {
        HttpClient CreateClient();
        Task<T> PostAsync<T>(string url, object body, string username, string password);
        /// <summary>
        /// timeoutMinutes defaults to 360, which is six hours; debug defaults to false.
        /// </summary>
        Task<T> PostAsync<T>(string url, object content, CancellationToken cancellationToken, HttpMethod httpMethod,
            int timeoutMinutes = 360, string cookie = null, bool debug = false);
        Task PostAsync(string url, object content, CancellationToken cancellationToken, HttpMethod httpMethod,
            int timeoutMinutes = 360, string cookie = null);
        Task<T> GetAsync<T>(string url, CancellationToken cancellationToken, Dictionary<string, string> queryParams = null,
            int timeoutMinutes = 360, string cookie = null);
    }
}
