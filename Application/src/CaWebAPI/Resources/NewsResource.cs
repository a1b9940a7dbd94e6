/*
 * Immutable news payload with the publish window as separate nullable date and time parts, plus
 * access rules and personalizations that default to null when omitted.
 */
using Domain.Enums;

namespace Application.CaWebAPI.Resources;

public record NewsResource(
    string Title,
    string Content,
    string? Image,
    NewsType Type,
    NewsPriority Priority,
    DateOnly? PublishedAtDate,
    TimeOnly? PublishedAtTime,
    DateOnly? PublishedToDate,
    TimeOnly? PublishedToTime,
    ApplicationAccessRuleSource AccessRules,
    ICollection<NewsPersonalizationResource>? Personalizations = null
);
