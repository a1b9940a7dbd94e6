/*
 * Result carrying one flag that says whether schedules should be exported.
 */
namespace Application.CaApplication.PatternPeriods.Queries;

public sealed record ShouldExportSchedulesDto(bool ShouldExport);
