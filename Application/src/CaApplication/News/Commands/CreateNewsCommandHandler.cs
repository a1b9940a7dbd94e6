/*
 * Creates a news post for the current user and company, optionally with per-user personalizations.
 * Handle cleans the personalization list, checks that its users exactly match the post's allowed
 * recipients and all belong to the company, then saves the post and its personalization rows in
 * one transaction. A published-news event is raised only after the commit, and only for posts
 * created as published. Any exception is caught and becomes a failure result carrying the
 * exception message.
 */
using Application.Abstractions;
using Application.CaWebAPI.Resources;
using Application.DomainExtensions;
using Domain;
using Domain.Common;
using Domain.Enums;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.Extensions.Logging;
using NewsModels = Domain.NewsModels;

namespace Application.CaApplication.News.Commands;

public sealed class CreateNewsCommandHandler : IRequestHandler<CreateNewsCommand, Result<int>>
{
    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;
    private readonly IPublisher _publisher;
    private readonly ILogger<CreateNewsCommandHandler> _logger;

    public CreateNewsCommandHandler(IAppDbContext context, ICurrentUserService currentUserService, IPublisher publisher, ILogger<CreateNewsCommandHandler> logger)
    {
        _context = context;
        _currentUserService = currentUserService;
        _publisher = publisher;
        _logger = logger;
    }
    public async Task<Result<int>> Handle(CreateNewsCommand request, CancellationToken cancellationToken)
    {
        try
        {
            var userId = _currentUserService.GetUserIdOrThrow();
            var companyId = _currentUserService.GetCompanyIdOrThrow();
            // Personalization user ids are matched ordinally (case-sensitive) throughout, so "Ab"
            // and "ab" count as two users.
            var personalizations = NormalizePersonalizations(request.Model.Personalizations);
            var personalizationUserIds = personalizations.Select(item => item.UserId).ToHashSet(StringComparer.Ordinal);

            if (personalizationUserIds.Count > 0)
            {
                var allowedUserIds = request.Model.AccessRules?.AllowedUserIds?
                    .Where(id => !string.IsNullOrWhiteSpace(id))
                    .Distinct(StringComparer.Ordinal)
                    .ToHashSet(StringComparer.Ordinal) ?? new HashSet<string>();

                // The two sets must be equal, not just overlapping: allowed {A, B} with
                // personalizations for {A} fails, and so does allowed {A} with personalizations
                // for {A, B}.
                if (!allowedUserIds.SetEquals(personalizationUserIds))
                {
                    return Result<int>.Failure(["For personalized news, recipients must exactly match personalization users."]);
                }

                var validUserIds = await _context.ApplicationUserCompany
                    .AsNoTracking()
                    .Where(item => item.CompanyId == companyId && personalizationUserIds.Contains(item.ApplicationUserId))
                    .Select(item => item.ApplicationUserId)
                    .Distinct()
                    .ToListAsync(cancellationToken);

                // The id set has no duplicates and the query is distinct, so equal counts mean
                // every personalized user has a membership row in this company; one missing id
                // makes the count smaller.
                if (validUserIds.Count != personalizationUserIds.Count)
                {
                    return Result<int>.Failure(["Some personalization users are not available in the current company."]);
                }
            }

            var news = request.Model.CreateFromResource(userId, companyId);

            // If anything throws before CommitAsync, disposing the uncommitted transaction rolls
            // back the post and its personalization rows together.
            await using var transaction = await _context.Database.BeginTransactionAsync(cancellationToken);
            _context.News.Add(news);
            // The post is saved first so news.Id is set before the personalization rows that
            // reference it are built.
            await _context.SaveChangesAsync(cancellationToken);

            if (personalizations.Count > 0)
            {
                var personalizationEntities = personalizations
                    .Select(item => NewsUserPersonalization.Create(
                        news.Id,
                        item.UserId,
                        item.Link,
                        item.LinkTitle,
                        item.Message,
                        item.PostTitle))
                    .ToList();

                await _context.NewsUserPersonalizations.AddRangeAsync(personalizationEntities, cancellationToken);
                await _context.SaveChangesAsync(cancellationToken);
            }

            await transaction.CommitAsync(cancellationToken);

            // Publishing follows the commit, so event handlers can find the stored post.
            if (news.Status == NewsStatus.Published)
            {
                await _publisher.Publish(new NewsModels.NewsPublishedEvent(news.Id, news.CompanyId), cancellationToken);
            }

            return Result<int>.Success(news.Id);
        }
        catch (Exception ex)
        {
            _logger.LogError($"Some unexpected error has occured - {ex.Message}");
            return Result<int>.Failure([ex.Message]);
        }
    }

    /// <summary>
    /// Drops null entries and entries with a blank UserId, then keeps the last entry per UserId, in
    /// order of each id's first appearance: [A with link1, B, A with link2] becomes [A with link2,
    /// B]. A null input gives an empty list.
    /// </summary>
    private static List<NewsPersonalizationResource> NormalizePersonalizations(IEnumerable<NewsPersonalizationResource>? personalizations)
    {
        return personalizations?
            .Where(item => item is not null && !string.IsNullOrWhiteSpace(item.UserId))
            .GroupBy(item => item.UserId, StringComparer.Ordinal)
            .Select(group => group.Last())
            .ToList() ?? new List<NewsPersonalizationResource>();
    }
}
