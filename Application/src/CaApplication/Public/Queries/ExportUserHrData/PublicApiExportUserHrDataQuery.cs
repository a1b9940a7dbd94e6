/*
 * Query message with three optional, null-defaulting parameters, answered with a list of grouped
 * briefs.
 */
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.Public.Queries.ExportUserHrData;

public record PublicApiExportUserHrDataQuery(
    string? UserId = null,
    DateTime? StartDate = null,
    DateTime? EndDate = null)
    : IQuery<List<PublicUserHrDataGroupedBrief>>;
