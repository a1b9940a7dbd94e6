/*
 * Registers this installation's companies with an external news broker and delivers broker news to
 * their users. Registration sends each company's license, encrypted with a shared key, stores the
 * client and node ids the broker returns, and then seeds recipient rows for that company's users.
 * Incoming news is stored or updated, with one node message per broker client. Recipients then get
 * inbox rows, and unread rows of connected users become toasts. Every method works through the
 * injected context and commits its changes through the unit of work.
 */
using System.Net.Http;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using Application.Abstractions;
using Application.Core;
using Application.Core.Container;
using Application.Core.Helpers;
using Application.Core.Models;
using Application.Core.Service;
using Application.CaApplication.Broker;
using Microsoft.Extensions.Logging;
using Application.Core.Configuration;
using Application.Signalr;
using Domain;
using Domain.Abstractions;
using Domain.Broker;
using Domain.Common;
using Domain.Enums;
using DevExtreme.AspNet.Data.ResponseModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Query;
using Microsoft.Extensions.Options;

namespace Infrastructure.Services;

internal sealed class BrokerClientService : IBrokerClientService
{
    /// <summary>
    /// Derived once for the type and shared by every instance; used to encrypt license payloads
    /// sent to the broker during registration.
    /// </summary>
    private static readonly byte[] BrokerKey = KeyDerivation.DeriveKeyFromString("BROKER_KEY_PLACEHOLDER");

    private readonly IAppDbContext context;
    private readonly IUnitOfWork unitOfWork;
    private readonly IHttpClientFactory httpClientFactory;
    private readonly ILicenseService licenseService;
    private readonly IAppHubService hubService;
    private readonly ICache cache;
    private readonly ILogger<BrokerClientService> logger;

    /// <summary>
    /// Built from the configured API path; its host, port and scheme are sent to the broker as
    /// forwarded headers on registration requests.
    /// </summary>
    private readonly UriBuilder _apiUriBuilder;
    /// <summary>
    /// When set, broker URLs use http instead of https, both for registration and for toast links.
    /// </summary>
    private readonly bool _isInternalTest;
    /// <summary>
    /// Empty or whitespace means a built-in fallback host is used instead.
    /// </summary>
    private readonly string _brokerHost;

    public BrokerClientService(IAppDbContext context, IUnitOfWork unitOfWork, IHttpClientFactory httpClientFactory, ILicenseService licenseService, IAppHubService hubService, ICache cache, IOptions<BackgroundTaskOptions> configuration, ILogger<BrokerClientService> logger)
    {
        this.context = context;
        this.unitOfWork = unitOfWork;
        this.httpClientFactory = httpClientFactory;
        this.licenseService = licenseService;
        this.hubService = hubService;
        this.cache = cache;
        this.logger = logger;
        _apiUriBuilder = new UriBuilder(configuration.Value.EPracownikApiPath);
        _isInternalTest = configuration.Value.InternalBrokerTest;
        _brokerHost = configuration.Value.BrokerHost;
    }

    public async Task<Result> RegisterAsync(CancellationToken cancellationToken = default)
    {
        try
        {
            // Loaded without tracking, so each company's BrokerClient stays null in memory even
            // after a client is added for it below; the recipient step at the end relies on this.
            var companies = await context.Companies.AsNoTracking().Include(x => x.BrokerClient).ToListAsync(cancellationToken);
            var request = httpClientFactory.CreateClient();
            var scheme = _isInternalTest ? "http" : "https";
            var host = !string.IsNullOrWhiteSpace(_brokerHost) ? _brokerHost : "news-broker.example";
            request.BaseAddress = new Uri(scheme + @"://" + host + @"/api");
            request.DefaultRequestHeaders.Add("X-Forwarded-Host", _apiUriBuilder.Host);
            request.DefaultRequestHeaders.Add("X-Forwarded-Port", _apiUriBuilder.Port.ToString());
            request.DefaultRequestHeaders.Add("X-Forwarded-Proto", _apiUriBuilder.Scheme);
            var saveToDb = false;

            // Only companies with no broker client are sent, so a repeated run skips companies
            // already registered.
            foreach (var company in companies.Where(x => x.BrokerClient is null))
            {
                var license = await licenseService.GetDecryptedLicense(company.Id);

                // A company without a decrypted license is skipped silently and will be tried
                // again on the next run.
                if (license is null)
                    continue;

                var licenseJson = JsonSerializer.Serialize(LicenseXmlCompanyMapper.ToBrokerLicense(license, company.Id, company.Name, company.Nip));
                // The JSON license is encrypted and posted as raw bytes, not as JSON content.
                var payload = SymmetricEncryption.Encrypt(Encoding.UTF8.GetBytes(licenseJson), BrokerKey);
                using var content = new ByteArrayContent(payload);
                content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/octet-stream");

                var response = await request.PostAsync("/api/broker/register", content, cancellationToken);
                // A failed HTTP status skips the company without logging, leaving it unregistered
                // for a later run.
                if (!response.IsSuccessStatusCode)
                    continue;
                var result = await response.Content.ReadFromJsonAsync<BrokerRegisterResponse>(cancellationToken);
                if (result.Registered)
                {
                    // Rows are only staged here; nothing is saved until every company has been
                    // tried.
                    context.BrokerClients.Add(new Domain.Broker.BrokerClient
                    {
                        CompanyId = company.Id,
                        ClientId = result.ClientId!.Value,
                        NodeId = result.NodeId!.Value,
                    });

                    saveToDb = true;
                }
                else if (!string.IsNullOrEmpty(result.Error))
                {
                    logger.LogError(result.Error);
                }
            }

            // Saves and seeds recipients only if at least one company registered. Recipients are
            // seeded only after the save, because they are looked up by querying the saved broker
            // clients.
            if (saveToDb)
            {
                await unitOfWork.CompleteAsync(cancellationToken);
                await SetDefaultUserRecipientsAsync(companies.Where(x => x.BrokerClient is null).ToList(), cancellationToken);
            }

            return Result.Success();
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "Some error occured while registering broker clients.");
            return Result.Failure("Some error occured while registering broker clients.");
        }
    }

    public async Task<Result> ReceiveMessage(BrokerNewsMessage message, CancellationToken cancellationToken = default)
    {
        try
        {
            // The include keeps only messages for this news id, so a client whose Messages list is
            // empty has no node message for it yet.
            var nodes = await context.BrokerClients.Include(x => x.Messages.Where(m => m.NewsId == message.NewsId)).ToListAsync(cancellationToken);
            var existingNews = await context.BrokerNews.FirstOrDefaultAsync(x => x.Id == message.NewsId, cancellationToken);

            if (existingNews is null)
            {
                // Publish dates arrive as UTC and are stored as local time, because the toast
                // check later compares them with DateTime.Now.
                existingNews = BrokerNews.Create(message.NewsId, message.UniqueShortcut, message.Title, message.HtmlContent, message.EmailSubject, message.EmailContent, DateTime.SpecifyKind(message.PublishDate, DateTimeKind.Utc).ToLocalTime(), DateTime.SpecifyKind(message.EndPublishDate, DateTimeKind.Utc).ToLocalTime());
                context.BrokerNews.Add(existingNews);
                // Creates a node message only for clients that have none for this news, so a
                // repeated delivery adds no duplicates.
                context.NodeMessages.AddRange(nodes.Where(x => x.Messages.Count == 0).Select(x => new NodeMessage
                {
                    ClientId = x.ClientId,
                    NewsId = existingNews.Id,
                    News = existingNews
                }));
            }
            else
            {
                BrokerNewsMessageMapper.ApplyUpdate(existingNews, message);
                //Mark all as unread so toast will appear again for news that has been updated
                foreach (var inbox in await context.BrokerUserInbox.Where(x => x.BrokerNewsId == message.NewsId).ToListAsync(cancellationToken))
                {
                    inbox.MarkAsUnread();
                }
            }

            // The new or updated news, its node messages and any inbox changes are saved together
            // in one commit.
            await unitOfWork.CompleteAsync(cancellationToken);
            return Result.Success();
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "Some error occured while receiving broker news.");
            return Result.Failure("Some error occured while receiving broker news.");
        }
    }

    public async Task<Result> AddBrokerNewsToUsersInbox(int brokerNewsId, CancellationToken cancellationToken = default)
    {
        // Every recipient row gets an inbox entry, whether or not its broker client is enabled;
        // the enabled filter is applied only when toasts are sent.
        var usersToAddNews = await context.BrokerUserRecipients.AsNoTracking().ToListAsync(cancellationToken);

        foreach (var user in usersToAddNews)
        {
            var inbox = new BrokerUserInbox
            {
                UserId = user.UserId,
                ClientId = user.ClientId,
                BrokerNewsId = brokerNewsId
            };

            context.BrokerUserInbox.Add(inbox);
        }

        // Only the save is guarded; an exception from the query above reaches the caller instead
        // of becoming a failure result.
        try
        {
            await unitOfWork.CompleteAsync(cancellationToken);
        }
        catch (Exception ex)
        {
            logger.LogError(ex, ex.Message);
            return Result.Failure(ex.Message);
        }

        return Result.Success();
    }

    public async Task SendMessagesToActiveUsersAsync(CancellationToken cancellationToken = default)
    {
        //get current active users
        var users = hubService.GetActiveUsers().Select(x => (User: x.Item1, CompanyId: x.Item2)).ToArray();
        // Only unread inbox entries of users currently connected to the hub are loaded.
        var userIds = users.Select(x => x.User.Id).ToList();

        var enabledClients = await context.BrokerClients.AsNoTracking()
            .Where(x => x.Enabled).Select(x => x.ClientId)
            .ToArrayAsync(cancellationToken);

        // The news is included because its publish window and content are read for each group.
        var oldMessages = await context.BrokerUserInbox.Include(x => x.BrokerNews)
            .Where(x => !x.LastRead.HasValue && userIds.Contains(x.UserId))
            .ToArrayAsync(cancellationToken);

        var apiUri = _isInternalTest ? "http" : "https";
        var brokerHost = !string.IsNullOrWhiteSpace(_brokerHost) ? _brokerHost : "news-broker.example";
        // Entries whose client is disabled are left unread and untouched, so they can toast later
        // if the client is enabled again.
        foreach (var inboxesPerNews in oldMessages.Where(x => enabledClients.Contains(x.ClientId)).GroupBy(x => new { x.BrokerNewsId, x.UserId }))
        {
            var firstInbox = inboxesPerNews.First();
            // Each group holds the entries of one user for one news, and the toast goes to that user.
            var user = users.FirstOrDefault(x => x.User.Id == firstInbox.UserId);
            // Before the publish window opens the entries stay unread. After it closes no toast is
            // sent, but the entries below are still marked read, so they will not be shown later.
            if (firstInbox.BrokerNews.PublishDate > DateTime.Now)
                continue;
            // With PublishDate 10:00, EndPublishDate 12:00 and the time now 11:00, a toast is sent
            // and the entries are marked read. At 13:00 the entries are marked read without a
            // toast, and at 09:00 the group was already skipped above.
            if (firstInbox.BrokerNews.PublishDate <= DateTime.Now && firstInbox.BrokerNews.EndPublishDate >= DateTime.Now)
            {
                var toast = new ToastNotificationBroker
                {
                    CompanyId = user.CompanyId,
                    Recipients = new List<string> { user.User.Id },
                    DetailsContent = firstInbox.BrokerNews.HtmlContent,
                    Url = $"{apiUri}://{brokerHost}/news/{firstInbox.BrokerNews.Id}",
                    BrokerTitle = firstInbox.BrokerNews.Title
                };
                await hubService.SendToastAsync(toast, cancellationToken);
            }

            // Every entry in the group is marked read.
            foreach (var inbox in inboxesPerNews)
                inbox.MarkAsRead();
        }

        // All read markers from every group are saved in a single commit after the toasts are
        // sent.
        await unitOfWork.CompleteAsync(cancellationToken);
    }

    private async Task SetDefaultUserRecipientsAsync(List<Company> companies, CancellationToken cancellationToken = default)
    {
        // Queries saved broker clients, so it must run after the registration save.
        var brokerClients = await context.BrokerClients.AsNoTracking()
            .Where(x => companies.Select(c => c.Id).Contains(x.CompanyId))
            .ToListAsync(cancellationToken);

        foreach (var company in companies)
        {
            // A company whose registration failed has no broker client here and gets no
            // recipients.
            var brokerClient = brokerClients.FirstOrDefault(x => x.CompanyId == company.Id);

            if (brokerClient is not null)
            {
                //Get users that are admins or specialists
                var usersInCompany = cache.GetUsersByCompany(company.Id)
                    .Where(x => x.IsAdmin() || x.GetRoles(company.Id).Any(r =>
                        r.NormalizedName is "SPECJALISTA DS. KADR" or "SPECJALISTA DS. PŁAC"));

                // Recipients are added for every company in the list that has a broker client; the
                // caller passes only companies that had no broker client before this run.
                context.BrokerUserRecipients.AddRange(usersInCompany.Select(u => BrokerUserRecipient.Create(u.Id, brokerClient.ClientId)));
            }
        }

        // The recipients are saved in a separate commit from the broker clients, so a failure here
        // leaves the clients registered without recipients.
        await unitOfWork.CompleteAsync(cancellationToken);
    }
}
