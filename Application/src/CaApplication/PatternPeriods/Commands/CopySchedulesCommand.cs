/*
 * MediatR request carrying one source id, several target ids and dates, answered with a Result.
 */
using Domain.Common;
using MediatR;

namespace Application.CaApplication.PatternPeriods.Commands;

public sealed record CopySchedulesCommand(string CopyFromId, List<string> CopyToIds, List<DateOnly> Dates)
    : IRequest<Result>;
