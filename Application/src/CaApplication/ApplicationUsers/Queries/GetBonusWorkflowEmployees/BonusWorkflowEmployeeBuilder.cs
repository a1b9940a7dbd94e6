/*
 * Builds the employee rows for a bonus workflow: the manager's subordinates, each with its
 * engagement bonus percent and its decisive data. The application is read from the application
 * cache to find the HR element that holds the engagement percent. The subordinate ids come from
 * the manager's user structure. Decisive data for all of them is fetched in one mediator query and
 * then matched to each user by id. Users missing from the cache are skipped.
 */
using Application.Controllers.ViewModels;
using Application.Core;
using Application.Core.Container;
using Application.Core.Solid.Cache;
using Application.CaApplication.Applications.Queries.GetApplicationDecisionUserDataPreview;
using Application.DomainExtensions;
using Domain.Common;
using Domain.ComplexTypes;
using Domain.ToRemove;
using MediatR;

namespace Application.CaApplication.ApplicationUsers.Queries.GetBonusWorkflowEmployees;

internal static class BonusWorkflowEmployeeBuilder
{
    public static async Task<List<BonusWorkflowEmployeeResource>> BuildAsync(
        string managerId,
        int applicationId,
        UnixTimestamp startDate,
        Guid companyId,
        ICache cache,
        ICacheManager cacheManager,
        ICacheService<Domain.Application, Domain.ApplicationBase> applicationCache,
        IUserRepository userRepository,
        ISender mediator,
        CancellationToken cancellationToken)
    {
        // If the application is not cached or has no bonus configuration, the element is null and
        // every EngagementBonusPercent comes out null.
        var application = applicationCache.GetCache().FirstOrDefault(c => c.Id == applicationId);
        var engagementHrElement = application?.BonusConfiguration?.MaxEngagementHrElement;
        var structure = userRepository.BuildUserStructure(companyId, managerId, false, false, true, true);
        var subordinateIds = structure.GetUserIds(true, true);

        // One batched request covers all subordinates instead of one request per user.
        var decisiveData = await LoadDecisiveData(applicationId, subordinateIds, startDate, mediator, cancellationToken);

        var result = new List<BonusWorkflowEmployeeResource>(subordinateIds.Count);

        foreach (var subordinateId in subordinateIds)
        {
            var user = cache.FindUser(subordinateId);
            if (user == null)
            {
                // Skipped ids make the result shorter than the preallocated capacity.
                continue;
            }

            var userCompany = user.ApplicationUserCompany?.FirstOrDefault(c => c.CompanyId == companyId);

            result.Add(new BonusWorkflowEmployeeResource
                   {
                       Id = user.Id,
                       UserName = userCompany?.UserName ?? user.UserName,
                       FirstName = user.FirstName,
                       LastName = user.LastName,
                       DisplayName = user.DisplayName,
                       EngagementBonusPercent = ResolveEngagementPercent(user, engagementHrElement, cacheManager),
                       DecisiveData = decisiveData.GetValueOrDefault(user.Id) ?? new List<BonusWorkflowEmployeeDecisiveDataItem>()
                   });
        }

        return result;
    }

    private static async Task<Dictionary<string, List<BonusWorkflowEmployeeDecisiveDataItem>>> LoadDecisiveData(
        int applicationId,
        List<string> userIds,
        UnixTimestamp startDate,
        ISender mediator,
        CancellationToken cancellationToken)
    {
        // With no subordinates the mediator call is skipped entirely.
        if (userIds.Count == 0)
        {
            return new Dictionary<string, List<BonusWorkflowEmployeeDecisiveDataItem>>();
        }

        var response = await mediator.Send(new Application.CaApplication.Applications.Queries.GetApplicationDecisionUserDataPreview.GetApplicationDecisionUserDataPreviewQuery(applicationId, userIds, startDate), cancellationToken);

        // A failed or empty response is not raised as an error; every employee simply ends up with
        // no decisive data.
        if (!response.Succeeded || response.Value == null)
        {
            return new Dictionary<string, List<BonusWorkflowEmployeeDecisiveDataItem>>();
        }

        // ToDictionary throws if the response contains the same UserId twice.
        return response.Value.ToDictionary(
            r => r.UserId,
            r => r.Data
                  .Select(d => new BonusWorkflowEmployeeDecisiveDataItem { Key = d.Key, Value = d.Value })
                  .ToList());
    }

    private static decimal? ResolveEngagementPercent(Domain.ApplicationUser user, HrComponentElementParent? hrElement, ICacheManager cacheManager)
    {
        if (hrElement?.Id == null)
        {
            return null;
        }

        // Only the first element value returned for the user is considered.
        var componentValue = user.GetElementValues(
                                 hrElement.Id.Value,
                                 hrElement.ParentId,
                                 cacheManager,
                                 null,
                                 true)
                             .FirstOrDefault();

        var rawValue = componentValue?.Value;
        if (string.IsNullOrWhiteSpace(rawValue))
        {
            return null;
        }

        // A decimal comma is normalised so that invariant parsing reads "12,5" as 12.5.
        rawValue = rawValue.Replace(',', '.');

        // For a multi-line value only the first line is used, so "10\n20" yields 10.
        if (rawValue.Contains('\n'))
        {
            rawValue = rawValue.Split('\n')[0];
        }

        // Text that still fails to parse yields null rather than an exception.
        return decimal.TryParse(rawValue, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out var parsed)
                   ? parsed
                   : null;
    }
}
