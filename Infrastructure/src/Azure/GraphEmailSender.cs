/*
 * Sends a MimeKit message through Microsoft Graph from a company's service mailbox, using an
 * OAuth2 token from the token provider and the company row from the database. The message is
 * converted once into a Graph send-mail request. That request is then posted in a loop that
 * refreshes the token at most once on 401/403 and retries 429 and 5xx responses with doubling
 * delays. Any other outcome returns (false, message); success returns (true, null).
 */
using Application.Abstractions;
using Application.Core;
using Application.Core.Email;

using Domain.Enums;

using Microsoft.EntityFrameworkCore;
using Microsoft.Graph;
using Microsoft.Graph.Models;
using Microsoft.Graph.Users.Item.SendMail;
using Microsoft.Kiota.Abstractions.Authentication;

using MimeKit;


namespace Infrastructure.Azure;

public class GraphEmailSender : IOAuth2EmailSender
{
    private IOAuth2TokenProvider tokenProvider;
    private IAppDbContext context;

    public GraphEmailSender(
        IOAuth2TokenProvider tokenProvider,
        IAppDbContext context)
    {
        this.tokenProvider = tokenProvider;
        this.context = context;
    }
    private const int MaxRetries = 3;
    private const int BaseDelayMs = 1000;


    public async Task<(bool, string?)> SendEmailWithRetryAsync(Guid companyId, MimeMessage mimeMessage)
    {
        // The token is fetched before the retry loop, and the same provider is used for
        // every attempt.
        var accessToken = await tokenProvider.GetAccessTokenForCompany(companyId, OAuth2Region.Azure, false);

        var authProvider = new SimpleBearerAuthProvider(accessToken);


        // Read without tracking; a missing company throws before any request is built, so the
        // caller gets an exception instead of the tuple.
        Domain.Company company =
        await context.Companies
        .AsNoTracking()
        .FirstOrDefaultAsync(x => x.Id == companyId) ?? throw new InvalidOperationException("Company not found.");

        // Only the To mailboxes are mapped, each by address alone.
        var toRecipients = mimeMessage.To.Mailboxes.Select(x => new Recipient
        {
            EmailAddress = new EmailAddress { Address = x.Address }
        }).ToList();

        var bodyType = ConvertToGraphBodyType(mimeMessage.Body.ContentType);
        // Content is HtmlBody for HTML and TextBody otherwise; SaveToSentItems false keeps no copy
        // in the mailbox's Sent Items.
        var sendMailBody = new SendMailPostRequestBody
        {
            Message = new Message
            {
                Subject = mimeMessage.Subject,
                Body = new ItemBody
                {
                    ContentType = ConvertToGraphBodyType(mimeMessage.Body.ContentType),
                    Content = bodyType == BodyType.Html ? mimeMessage.HtmlBody : mimeMessage.TextBody
                },
                ToRecipients = toRecipients
            },
            SaveToSentItems = false
        };

        // attempt counts every pass, including the one that hit 401/403, so a token refresh uses
        // up one attempt; a second 401/403 skips the refresh catch and ends in the last catch.
        int attempt = 0;
        int delay = BaseDelayMs;
        bool tokenRefreshed = false;

        while (true)
        {
            try
            {
                attempt++;

                var graphClient = new GraphServiceClient(authProvider);

                var userId = company.ServiceEmail;
                await graphClient
                    .Users[userId]
                    .SendMail
                    .PostAsync(sendMailBody);

                Console.WriteLine("E-mail wysłany pomyślnie.");
                break; // sukces – wychodzimy
            }
            catch (ServiceException ex) when ((ex.ResponseStatusCode == 401 || ex.ResponseStatusCode == 403) && !tokenRefreshed)
            {
                Console.Error.WriteLine("401/403 – odświeżam token...");
                var refreshedToken = await tokenProvider.GetAccessTokenForCompany(companyId, OAuth2Region.Azure, true);
                // The shared provider is updated in place, so the client built on the next pass
                // sends the new token, with no delay first.
                authProvider.UpdateToken(refreshedToken);
                tokenRefreshed = true;
                continue;
            }
            catch (ServiceException ex) when (IsTransient(ex) && attempt < MaxRetries)
            {
                Console.Error.WriteLine($"Transient error (kod {ex.ResponseStatusCode}), próba {attempt}. " +
                                        $"Odczekuję {delay} ms...");
                // With MaxRetries 3: attempt 1 fails with 503, wait 1000 ms; attempt 2 fails, wait
                // 2000 ms; attempt 3 fails, and since 3 is not below 3 the last catch returns
                // false.
                await Task.Delay(delay);
                delay *= 2;
            }
            catch (ServiceException ex)
            {
                Console.Error.WriteLine($"Nie udało się wysłać po {attempt} próbach: {ex.ResponseStatusCode} – {ex.Message}");
                return (false, ex.Message);
            }
        }

        return (true, null);
    }

    /// <summary>
    /// 429 and any 5xx status count as transient; codes such as 400 or 404 are not retried.
    /// </summary>
    private bool IsTransient(ServiceException ex) =>
        ex.ResponseStatusCode == 429 || (ex.ResponseStatusCode >= 500 && ex.ResponseStatusCode < 600);

    private static BodyType ConvertToGraphBodyType(MimeKit.ContentType contentType)
    {
        if (contentType is null)
            throw new ArgumentNullException(nameof(contentType));

        // " TEXT/HTML " becomes "text/html" and maps to Html; a null MimeType or any other type,
        // multipart included, maps to Text.
        var mime = contentType.MimeType?.Trim().ToLowerInvariant();

        return mime switch
        {
            "text/html" => BodyType.Html,
            "application/xhtml+xml" => BodyType.Html,
            _ => BodyType.Text
        };
    }

    /// <summary>
    /// Puts one bearer token on each Graph request, replacing any Authorization values; UpdateToken
    /// swaps it for later requests.
    /// </summary>
    private class SimpleBearerAuthProvider : IAuthenticationProvider
    {
        private string _bearerToken;

        public SimpleBearerAuthProvider(string bearerToken)
        {
            _bearerToken = bearerToken ?? throw new ArgumentNullException(nameof(bearerToken));
        }

        public Task AuthenticateRequestAsync(
            Microsoft.Kiota.Abstractions.RequestInformation request,
            Dictionary<string, object>? additionalAuthenticationContext = null,
            CancellationToken cancellationToken = default)
        {
            if (request is null)
                throw new ArgumentNullException(nameof(request));

            request.Headers["Authorization"] = [$"Bearer {_bearerToken}"];
            return Task.CompletedTask;
        }

        public void UpdateToken(string newBearerToken)
        {
            _bearerToken = newBearerToken ?? throw new ArgumentNullException(nameof(newBearerToken));
        }
    }
}
