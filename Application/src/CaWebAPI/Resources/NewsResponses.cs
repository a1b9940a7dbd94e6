/*
 * Response records for news posts, their comments and per-user personalization; positional values
 * are fixed at construction, while a few settable properties are filled in afterwards.
 */
using Domain.Enums;

namespace Application.CaWebAPI.Resources;

public record NewsPersonalizationResponse(
    string UserId,
    string UserDisplayName,
    string? Link,
    string? LinkTitle,
    string? Message,
    string? PostTitle
    );

public sealed record NewsCommentResponse(
    int Id,
    string Author,
    string AuthorId,
    string Content,
    DateTime CreatedAt,
    int NewsId
    )
{
    /// <summary>
    /// Not a positional parameter, so it stays false unless assigned after construction; it still
    /// takes part in record equality.
    /// </summary>
    public bool New { get; set; } = false;
}
public record NewsResponse(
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
    string? ModifierId
    )
{
    /// <summary>
    /// These stay null until assigned; IsImageExist is a separate positional value and is not
    /// derived from ImageUrl.
    /// </summary>
    public string? ImageUrl { get; set; }
    public string? CreatorName { get; set; }
    public string? ModifierName { get; set; }
}
