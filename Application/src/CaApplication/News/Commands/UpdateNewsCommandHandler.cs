/*
 * Updates a news item that belongs to the caller's company. It loads the item with its related
 * collections, applies the submitted model, and then replaces all of the item's per-user
 * personalizations. The personalizations are first reduced to one entry per user. When any remain,
 * the allowed recipients must exactly match the personalization users, and every one of those
 * users must belong to the company. Everything is saved in a single SaveChangesAsync call, and any
 * exception is logged and returned as a failure result.
 */
using Application.Abstractions;
using Application.DomainExtensions;
using Domain;
using Domain.Common;
using MediatR;
using Application.CaWebAPI.Resources;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Application.CaApplication.News.Commands
{
    public sealed class UpdateNewsCommandHandler : IRequestHandler<UpdateNewsCommand, Result<int>>
    {
        private readonly IAppDbContext _context;
        private readonly ICurrentUserService _currentUserService;
        private readonly ILogger<UpdateNewsCommandHandler> _logger;

        public UpdateNewsCommandHandler(IAppDbContext context, ICurrentUserService currentUserService, ILogger<UpdateNewsCommandHandler> logger)
        {
            _context = context;
            _currentUserService = currentUserService;
            _logger = logger;
        }

        public async Task<Result<int>> Handle(UpdateNewsCommand request, CancellationToken cancellationToken)
        {
            try 
            {
                var currentUserId = _currentUserService.GetUserIdOrThrow();
                var companyId = _currentUserService.GetCompanyIdOrThrow();
                // Matching on CompanyId as well as Id makes an item from another company report
                // NotFound. UserPersonalizations must be loaded so the RemoveRange below sees the
                // existing rows.
                var news = await _context.News
                                .Include(x => x.AccessGroups)
                                .Include(x => x.AccessRoles)
                                .Include(x => x.AccessUsers)
                                .Include(x => x.Image)
                                .Include(x => x.UserPersonalizations)
                                .FirstOrDefaultAsync(x => x.Id == request.Id && x.CompanyId == companyId, cancellationToken);

                if (news is null)
                {
                    return Result<int>.Failure([$"News were not found by the provided ID = {request.Id}"], System.Net.HttpStatusCode.NotFound);
                }

                // The model is applied before the personalization checks, but an early failure
                // return skips SaveChangesAsync, so nothing is persisted.
                news.ModifyFromResource(request.Model, currentUserId);

                var normalizedPersonalizations = NormalizePersonalizations(request.Model.Personalizations);
                var personalizationUserIds = normalizedPersonalizations
                    .Select(item => item.UserId)
                    .ToHashSet(StringComparer.Ordinal);

                if (personalizationUserIds.Count > 0)
                {
                    // A missing access-rules object or user list counts as empty, so any
                    // personalization then fails the set check. For example, personalizations for
                    // {a, b} with allowed users {a, b, c} are rejected because c has no
                    // personalization.
                    var allowedUserIds = request.Model.AccessRules?.AllowedUserIds?
                        .Where(id => !string.IsNullOrWhiteSpace(id))
                        .Distinct(StringComparer.Ordinal)
                        .ToHashSet(StringComparer.Ordinal)
                        ?? [];

                    if (!allowedUserIds.SetEquals(personalizationUserIds))
                    {
                        return Result<int>.Failure(["For personalized news, recipients must exactly match personalization users."], System.Net.HttpStatusCode.BadRequest);
                    }

                    var availableUserIds = await _context.ApplicationUserCompany
                        .AsNoTracking()
                        .Where(item => item.CompanyId == companyId && personalizationUserIds.Contains(item.ApplicationUserId))
                        .Select(item => item.ApplicationUserId)
                        .Distinct()
                        .ToListAsync(cancellationToken);

                    // Both sides are distinct, so comparing counts is enough. If 3 users are
                    // requested and only 2 are found for this company, one of them lies outside
                    // it.
                    if (availableUserIds.Count != personalizationUserIds.Count)
                    {
                        return Result<int>.Failure(["Some personalization users are not available in the current company."], System.Net.HttpStatusCode.BadRequest);
                    }
                }

                // Existing personalizations are always removed, so a null or empty list clears
                // them.
                _context.NewsUserPersonalizations.RemoveRange(news.UserPersonalizations);

                if (normalizedPersonalizations.Count > 0)
                {
                    var personalizations = normalizedPersonalizations
                        .Select(item => NewsUserPersonalization.Create(
                            news.Id,
                            item.UserId,
                            item.Link,
                            item.LinkTitle,
                            item.Message,
                            item.PostTitle))
                        .ToList();

                    await _context.NewsUserPersonalizations.AddRangeAsync(personalizations, cancellationToken);
                }

                await _context.SaveChangesAsync(cancellationToken);

                return Result<int>.Success(news.Id);
            }
            catch (Exception e)
            {
                _logger.LogError("Some unexpected error has occured - {exMessage}", e.Message);

                // Only the exception message is returned; no status code is passed here.
                return Result<int>.Failure([e.Message]);
            }
        }

        /// <summary>
        /// Drops null entries and blank user IDs, then keeps the last entry per user ID using an
        /// ordinal comparison. For example, [u1:"A", u1:"B"] becomes [u1:"B"].
        /// </summary>
        private static List<NewsPersonalizationResource> NormalizePersonalizations(IEnumerable<NewsPersonalizationResource>? personalizations)
        {
            return (personalizations ?? [])
                .Where(item => item is not null && !string.IsNullOrWhiteSpace(item.UserId))
                .GroupBy(item => item.UserId, StringComparer.Ordinal)
                .Select(group => group.Last())
                .ToList();
        }
    }
}
