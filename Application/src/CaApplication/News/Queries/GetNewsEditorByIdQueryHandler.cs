/*
 * Returns one news item of the current user's company in editor form, with its comments,
 * attachment entries, access rules and per-user personalizations. Handle checks the id, loads the
 * item and its related rows in one no-tracking query, and builds the response in memory. It then
 * fills in the creator and modifier names from the user cache. An item that does not exist and one
 * that belongs to another company both give NotFound.
 */
using Application.Abstractions;
using Application.Core.Container;
using Application.CaWebAPI.Resources;
using Domain;
using Domain.Common;
using Microsoft.EntityFrameworkCore;
using System.Net;
using Domain.TempAbstractions.Messaging;
using Application.CaApplication.News.Queries.Attachments;

namespace Application.CaApplication.News.Queries;

public sealed class GetNewsEditorByIdQueryHandler : IQueryHandler<GetNewsEditorByIdQuery, NewsEditorByIdResponse>
{
    private readonly IAppDbContext context;
    private readonly ICurrentUserService currentUserService;
    private readonly ICache cache;

    public GetNewsEditorByIdQueryHandler(
        IAppDbContext context,
        ICurrentUserService currentUserService,
        ICache cache)
    {
        this.context = context;
        this.currentUserService = currentUserService;
        this.cache = cache;
    }

    public async Task<Result<NewsEditorByIdResponse>> Handle(
        GetNewsEditorByIdQuery request,
        CancellationToken cancellationToken)
    {
        Guid companyId = currentUserService.GetCompanyIdOrThrow();

        // Ids start at 1, so zero and negative values fail with BadRequest before any database
        // round trip.
        if (request.Id < 1)
        {
            return Result<NewsEditorByIdResponse>.Failure(
                new List<string> { "Id can't be less then 1" },
                HttpStatusCode.BadRequest);
        }

        // After AsAsyncEnumerable the Select runs in memory on the loaded entity, so every
        // navigation it reads must be loaded by the Include chain above it; dropping an Include
        // leaves that collection or reference unloaded. Because the id and company filters share
        // one Where, an id from another company reads as missing. Each nullable publish timestamp
        // is split into a DateOnly and a TimeOnly, so a value at 14:30 on some day gives that day
        // plus 14:30, and a null gives two nulls. Comments are listed newest first.
        NewsEditorByIdResponse? response = await context.News
            .Where(x => x.Id == request.Id && x.CompanyId == companyId)
            .Include(x => x.Comments)
            .ThenInclude(newsComment => newsComment.User)
            .Include(x => x.Image)
            .Include(x => x.AccessGroups)
            .Include(x => x.AccessRoles)
            .Include(x => x.AccessUsers)
            .Include(x => x.Attachments)
            .Include(x => x.UserPersonalizations)
            .ThenInclude(item => item.User)
            .AsNoTracking()
            .AsAsyncEnumerable()
            .Select(x => new NewsEditorByIdResponse(
                x.Id,
                x.Title,
                x.Content,
                x.Type,
                x.Priority,
                x.PublishedAt.HasValue ? DateOnly.FromDateTime(x.PublishedAt.Value) : null,
                x.PublishedAt.HasValue ? TimeOnly.FromDateTime(x.PublishedAt.Value) : null,
                x.PublishedTo.HasValue ? DateOnly.FromDateTime(x.PublishedTo.Value) : null,
                x.PublishedTo.HasValue ? TimeOnly.FromDateTime(x.PublishedTo.Value) : null,
                x.Status,
                x.Image is not null,
                x.CreatedAt,
                x.CreatorId,
                x.ModifiedAt,
                x.ModifierId,
                x.Comments
                    .Select(c => new NewsCommentResponse(
                        c.Id,
                        c.User.DisplayName,
                        c.UserId,
                        c.Content,
                        c.CreatedAt,
                        c.NewsId))
                    .OrderByDescending(c => c.CreatedAt)
                    .ToList(),
                x.Attachments.Select(a => new NewsAttachmentListItemResponse
                {
                    Id = a.Id,
                    Name = a.Type,
                    Size = a.Size,
                }).ToList(),
                new ApplicationAccessRuleSource
                {
                    AllowedGroupIds = x.AccessGroups.Select(a => a.GroupId).ToList(),
                    AllowedRoleIds = x.AccessRoles.Select(a => a.RoleId).ToList(),
                    AllowedUserIds = x.AccessUsers.Select(a => a.UserId).ToList()
                },
                x.UserPersonalizations.Select(item => new NewsPersonalizationResponse(
                    item.UserId,
                    item.User.DisplayName,
                    item.Link,
                    item.LinkTitle,
                    item.Message,
                    item.PostTitle)).ToList()))
            .FirstOrDefaultAsync(cancellationToken);

        if (response is null)
        {
            return Result<NewsEditorByIdResponse>.Failure(
                new List<string> { "News not found" },
                HttpStatusCode.NotFound);
        }

        // Names are looked up in the cache after the query rather than joined; a user the cache
        // does not return leaves the name null through the ?. operator.
        response.CreatorName = GetUserDisplayName(response.CreatorId);
        response.ModifierName = GetUserDisplayName(response.ModifierId);

        return Result<NewsEditorByIdResponse>.Success(response);
    }

    /// <summary>
    /// Shared by both name lookups; returns null when FindUser yields no user.
    /// </summary>
    private string? GetUserDisplayName(string? userId)
    {
        return cache.FindUser(userId)?.DisplayName;
    }
}
