/*
 * Defines one row of a news list. It holds the NewsResponse fields plus a watched flag, counts of
 * comments, new comments, attachments and personalizations, and the access rule source. Through
 * IAccessCheckable, GetResourceAccess turns that source into an ApplicationAccessRule that is
 * public by default and owned by the creator.
 */
using System.Collections.Immutable;
using Domain.Abstractions;
using Domain.Auth;
using Domain.Enums;

namespace Application.CaWebAPI.Resources;

public record NewsListResponse(
    int Id,
    string Title,
    string Content,
    NewsType Type,
    NewsPriority Priority,
    DateOnly? PublishedAtDate,
    TimeOnly? PublishedAtTime,
    DateOnly? PublishedToDate,
    TimeOnly? PublishedToTime,
    NewsStatus Status,
    bool IsImageExist,
    DateTime CreatedAt,
    string CreatorId,
    DateTime? ModifiedAt,
    string ModifierId,
    int CommentsCount,
    bool Watched,
    int NewComments,
    int AttachmentsCount,
    int PersonalizationsCount,
    ApplicationAccessRuleSource AccessRules) : NewsResponse(
        Id: Id,
        Title: Title,
        Content: Content,
        Type: Type,
        Priority: Priority,
        PublishedAtDate: PublishedAtDate,
        PublishedAtTime: PublishedAtTime,
        PublishedToDate: PublishedToDate,
        PublishedToTime: PublishedToTime,
        Status: Status,
        IsImageExist: IsImageExist,
        CreatedAt: CreatedAt,
        CreatorId: CreatorId,
        ModifiedAt: ModifiedAt,
        ModifierId: ModifierId), IAccessCheckable
{
    /// <summary>
    /// This is not a constructor parameter, so it stays null until someone sets it after the row is
    /// built.
    /// </summary>
    public NewsCommentResponse? LastComment { get; set; }
    public ApplicationAccessRule GetResourceAccess(string? accessType = null)
    {
        // Each allowed-id collection is copied into an immutable hash set, so duplicates collapse:
        // group ids ["a","a","b"] become {"a","b"}. AccessRules must be non-null when this runs.
        return new ApplicationAccessRule
        {
            DefaultBehaviour = ApplicationAccessDefaultBehaviour.Public,
            OwnerId = CreatorId,
            AllowedGroupIds = AccessRules.AllowedGroupIds.ToImmutableHashSet(),
            AllowedRoleIds = AccessRules.AllowedRoleIds.ToImmutableHashSet(),
            AllowedUserIds = AccessRules.AllowedUserIds.ToImmutableHashSet(),
        };
    }
}
