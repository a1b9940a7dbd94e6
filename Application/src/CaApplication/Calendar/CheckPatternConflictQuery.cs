using Application.Controllers.Resources;
using Domain.Common;
using MediatR;

namespace Application.CaApplication.Calendar;

/// <summary>
/// The period patterns already assigned to the given users that overlap the date range.
/// </summary>
public class CheckPatternConflictQuery : IRequest<List<PatternPeriodConflictResponse>>
{
    public UnixTimestamp StartDate { get; set; }
    public UnixTimestamp EndDate { get; set; }
    public List<string> UserIds { get; set; } = [];
}
