/*
 * Immutable records for a news import preview, holding the parsed news fields with the publish
 * window split into nullable date and time parts, plus an import report.
 */
using Application.CaApplication.Common.Models;
using Domain.Enums;

namespace Application.CaWebAPI.Resources;

public sealed record NewsImportPreviewResponse(
    string Title,
    string Content,
    NewsType Type,
    NewsPriority Priority,
    DateOnly? PublishedAtDate,
    TimeOnly? PublishedAtTime,
    DateOnly? PublishedToDate,
    TimeOnly? PublishedToTime,
    string Image,
    List<NewsImportPersonalizationPreviewRow> Personalizations,
    ImportReportModel Report
);

/// <summary>
/// One personalization entry, keyed by its RowNumber and pairing an employee number with a user id
/// and display name.
/// </summary>
public sealed record NewsImportPersonalizationPreviewRow(
    int RowNumber,
    string EmployeeNumber,
    string UserId,
    string UserDisplayName,
    string Link,
    string LinkTitle,
    string Message,
    string PostTitle
);
