/*
 * Defines the editor's response for one news item. It has the same shape as the by-id response
 * (NewsResponse fields passed by name, plus comments, attachments and access rules) and adds a
 * list of personalizations.
 */
using Application.CaApplication.News.Queries.Attachments;
using Domain.Enums;

namespace Application.CaWebAPI.Resources;

/// <summary>
/// This derives from NewsResponse, not from NewsByIdResponse, so a field added to one of the two
/// must be added to the other by hand.
/// </summary>
public record NewsEditorByIdResponse(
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
    ApplicationAccessRuleSource AccessRules,
    List<NewsPersonalizationResponse> Personalizations) : NewsResponse(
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
