/*
 * Defines the response for a single news item. It carries the fifteen NewsResponse fields, passed
 * by name to the base constructor, plus the item's comments, attachment list and access rules.
 */
using Application.CaApplication.News.Queries.Attachments;
using Domain.Enums;

namespace Application.CaWebAPI.Resources;

/// <summary>
/// Publication start and end are each split into a nullable date and a nullable time, so either
/// half can be missing on its own.
/// </summary>
public record NewsByIdResponse(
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
    List<NewsCommentResponse> Comments,
    List<NewsAttachmentListItemResponse> Attachments,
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
        ModifierId: ModifierId);
