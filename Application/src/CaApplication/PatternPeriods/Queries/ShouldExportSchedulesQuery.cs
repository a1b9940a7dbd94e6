/*
 * Declares a parameterless query that returns a ShouldExportSchedulesDto.
 */
namespace Application.CaApplication.PatternPeriods.Queries;

using Abstractions;
using Domain.TempAbstractions.Messaging;

public sealed record ShouldExportSchedulesQuery : IQuery<ShouldExportSchedulesDto>;
