/*
 * Imports Impero RCP events over REST and turns them into background work-time entries. Handle
 * first gets a bearer token through GetAccessAsync, then uses it in FetchImperoRcp. GetAccessAsync
 * reuses or refreshes tokens stored in a WorkTimeBackground row, keyed by module, company and
 * configuration, and logs in with credentials when it must. Events are matched to the company's
 * cached users through an HR value holding the staff number, filtered to a fixed set of
 * directions, and sent to the repository as one batch. Every exception is turned into a failed
 * Result.
 */
using Application.Abstractions;
using Application.Core;
using Application.Core.Authorization.Integration;
using Application.Core.BackgroundTasks;
using Application.Core.Container;
using Application.Core.Exceptions;
using Application.Core.Repositories.Calendar;
using Domain.Abstractions;
using Domain.Common;
using Domain.Enums;
using Domain.Helpers;
using Domain.TempAbstractions.Messaging;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;
using static Application.DomainExtensions.ApplicationUserExtensions;

namespace Application.CaApplication.Imports;

public sealed class ImportImperoRcpRestCommandHandler(
    IAppDbContext context,
    IHttpClientFactory httpClientFactory,
    ICache cache,
    Core.Solid.Cache.ICacheManager cacheManager,
    IWorkTimeRepository workTimeRepository,
    ILogger<ImportImperoRcpRestCommandHandler> logger)
    : ICommandHandler<ImportImperoRcpRestCommand>
{
    /// <summary>
    /// Only these directions are imported. Start and LunchBetweenDuration rows become models with
    /// both exit flags false.
    /// </summary>
    private static readonly int[] RcpImperoTypes =
    [
        (int)WorkTimeDirection.Start,
        (int)WorkTimeDirection.End,
        (int)WorkTimeDirection.BusinessTripEnd,
        (int)WorkTimeDirection.LunchBetweenDuration
    ];

    public async Task<Result> Handle(ImportImperoRcpRestCommand request, CancellationToken cancellationToken)
    {
        var companyId = request.CompanyId;
        try
        {
            var httpClient = httpClientFactory.CreateClient();
            // Every request below uses a relative path ("auth", "auth/refresh",
            // "events/for-integration"), which is resolved against this base. By standard Uri
            // rules, a base without a trailing slash loses its last segment.
            httpClient.BaseAddress = new Uri(request.BaseUrl);

            // The access step must run first because FetchImperoRcp puts its token in the
            // Authorization header.
            var access = await GetAccessAsync(request, httpClient, cancellationToken);
            var rcp = await FetchImperoRcp(access, httpClient, cancellationToken);

            var employees = cache.GetUsersByCompany(companyId);
            // Picks the id of this company's HR component named as the user registration number,
            // compared case-insensitively. The user's value for it is the key matched against the
            // Impero AdditionalStaffNumber.
            var userRegistrationNumberElementId = cacheManager.HrComponentCache.GetCache()
                .FirstOrDefault(c => c.Name.Equals(Constants.HrElements.UserRegistrationNumber(), StringComparison.OrdinalIgnoreCase) && c.CompanyId == companyId)?.Id;
            if (userRegistrationNumberElementId is null)
                throw new SepException("User registration number element not found");

            // Users with no matching key get an empty group and add no entries. The lookup's keys
            // are case-sensitive, so keys "a1" and "A1" form two groups. This case-insensitive
            // join matches both to one user, and SelectMany merges them. A null RcpMode is
            // compared as -1.
            var joined = employees.GroupJoin(rcp,
                user => user.TryGetHrValue(companyId, userRegistrationNumberElementId.Value, null),
                emp => emp.Key,
                (user, rcpGroup) => new
                {
                    User = user,
                    WorkTimes = rcpGroup.SelectMany(x => x)
                        .Where(x => RcpImperoTypes.Contains(x.RcpMode ?? -1))
                },
                StringComparer.InvariantCultureIgnoreCase)
                .ToList();

            var model = new List<IBackgroundWorkTimeModel>();
            foreach (var q in joined)
            {
                var user = q.User;
                foreach (var workTime in q.WorkTimes)
                {
                    // Entries are identified by the user's normalized email, and the event time is
                    // converted to local time.
                    model.Add(new BackgroundWorkTimeEmailModel
                    {
                        CardId = user.NormalizedEmail,
                        BusinessExit = workTime.RcpMode == (int)WorkTimeDirection.BusinessTripEnd,
                        Exit = workTime.RcpMode == (int)WorkTimeDirection.End,
                        DateTime = workTime.OccurredOn.ToLocalTime()
                    });
                }
            }

            // A false result from the repository becomes a failed Result and no exception is
            // thrown.
            var success = await workTimeRepository.RunBackgroundTask(model, companyId);
            return success ? Result.Success() : Result.Failure("Something went wrong while importing Impero REST RCP");
        }
        catch (Exception e)
        {
            // This also catches the SepException thrown for a missing HR element or a failed
            // login.
            logger.LogError(e, e.Message);
            return Result.Failure($"Something went wrong - {e.Message}");
        }
    }

    private async Task<ILookup<string, ImperoRcpRow>> FetchImperoRcp(
        ImperoAuthResponse access,
        HttpClient httpClient,
        CancellationToken cancellationToken = default)
    {
        // The header is set on this handler's own client, which came from the factory in Handle.
        httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", access.Token);

        // This builds "events/for-integration?orderBy=CreatedAt".
        var path = QueryHelpers.AddQueryString("events/for-integration", new Dictionary<string, string> { { "orderBy", "CreatedAt" }  });
        using var model = await httpClient.GetFromJsonAsync<JsonDocument>(path, JsonSerializerOptions.Web, cancellationToken);
        var items = model.RootElement.GetProperty("items");
        // ToLookup is eager, so every row is deserialized before the using disposes the
        // JsonDocument. Rows with a blank or missing AdditionalStaffNumber are dropped.
        return items
            .EnumerateArray()
            .Select(x => x.Deserialize<ImperoRcpRow>(JsonSerializerOptions.Web)!)
            .Where(x => !string.IsNullOrWhiteSpace(x.EmployeeDetails?.AdditionalStaffNumber))
            .ToLookup(x => x.EmployeeDetails!.AdditionalStaffNumber!);
    }

    private async Task<ImperoAuthResponse> GetAccessAsync(
        ImportImperoRcpRestCommand request,
        HttpClient httpClient,
        CancellationToken cancellationToken = default)
    {
        var requestConfigurationId = request.ConfigurationId;
        var lastSynchronization = await context.WorkTimeBackground
            .FirstOrDefaultAsync(c => c.Module == RcpModule.Impero &&
                                      c.CompanyId == request.CompanyId &&
                                      c.ConfigurationId == requestConfigurationId, 
                cancellationToken);

        // Stored token data is reused only when the row exists and AdditionalData is not empty.
        // Otherwise a new row is tracked, and the credential login below fills it.
        if (lastSynchronization is not null && !string.IsNullOrEmpty(lastSynchronization.AdditionalData))
        {
            // This is set before the refresh attempt, so the timestamp changes even when the
            // refresh falls through to a full login.
            lastSynchronization.LastModified = DateTime.Now;

            var result = JsonSerializer.Deserialize<ImperoAuthResponse>(lastSynchronization.AdditionalData, JsonSerializerOptions.Web);
            // On a valid refresh token the refresh endpoint is tried. If the token is invalid or
            // the call fails, control continues to the credential login.
            if (result.IsValidRefreshToken())
            {
                var refreshPost = await httpClient.PostAsJsonAsync("auth/refresh", new { result.RefreshToken }, JsonSerializerOptions.Web, cancellationToken);
                if (refreshPost.IsSuccessStatusCode)
                {
                    var responseToDeserialize = await refreshPost.Content.ReadAsStringAsync(cancellationToken);
                    lastSynchronization.AdditionalData = responseToDeserialize;
                    lastSynchronization.LastModified = DateTime.Now;

                    // This path returns before the SaveChangesAsync below, so the new response is
                    // only tracked on the context here.
                    return JsonSerializer.Deserialize<ImperoAuthResponse>(responseToDeserialize, JsonSerializerOptions.Web);
                }
            }
        }
        else
        {
            lastSynchronization = new()
            {
                Module = RcpModule.Impero,
                CompanyId = request.CompanyId,
                LastModified = DateTime.Now,
                ConfigurationId = requestConfigurationId
            };

            context.WorkTimeBackground.Add(lastSynchronization);
        }

        // Credential login sends the audience as a one-element array.
        var post = await httpClient.PostAsJsonAsync("auth", new ImperoAuthRequest(request.Login, request.Password, [request.Audience]), JsonSerializerOptions.Web, cancellationToken);
        if (!post.IsSuccessStatusCode)
        {
            // The error body is read without the request's cancellation token before the exception
            // is thrown.
            logger.LogError("Error while getting access token: {0}", await post.Content.ReadAsStringAsync(CancellationToken.None));
            throw new SepException("Error while getting access token");
        }

        var content = await post.Content.ReadAsStringAsync(cancellationToken);
        string responseToSave = content;

        // The raw response text is stored, which is the same form the refresh branch later
        // deserializes.
        lastSynchronization.AdditionalData = responseToSave;

        // This save persists a newly added row or the updated AdditionalData on an existing one.
        await context.SaveChangesAsync(cancellationToken);
        return JsonSerializer.Deserialize<ImperoAuthResponse>(responseToSave, JsonSerializerOptions.Web);
    }
}
