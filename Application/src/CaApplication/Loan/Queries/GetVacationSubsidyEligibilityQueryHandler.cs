/*
 * Determines whether a potential owner in the current user's company has had at least one
 * accepted, already ended vacation stretch long enough to qualify for a subsidy. Handle loads the
 * company's vacation application definitions and picks the required run length from them, falling
 * back to 14 days. It then loads the owner's matching periods sorted by start date.
 * HasRequiredContinuousVacation merges overlapping or adjacent periods and compares each merged
 * run's inclusive day count with that length. A company with no vacation definition gets a
 * BadRequest failure instead of an answer.
 */
using System.Net;
using Application.Abstractions;
using Domain;
using Domain.Abstractions;
using Domain.Common;
using Domain.Enums;
using Microsoft.EntityFrameworkCore;
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.Loan.Queries;

public sealed class GetVacationSubsidyEligibilityQueryHandler : IQueryHandler<GetVacationSubsidyEligibilityQuery, BenefitEligibilityResponse>
{
    private readonly ICurrentUserService _currentUserService;
    private readonly IAppDbContext _context;
    private readonly IDateTime _dateTime;

    public GetVacationSubsidyEligibilityQueryHandler(
        ICurrentUserService currentUserService,
        IAppDbContext context,
        IDateTime dateTime)
    {
        _currentUserService = currentUserService;
        _context = context;
        _dateTime = dateTime;
    }

    public async Task<Result<BenefitEligibilityResponse>> Handle(GetVacationSubsidyEligibilityQuery request, CancellationToken cancellationToken)
    {
        var companyId = _currentUserService.GetCompanyIdOrThrow();
        var today = _dateTime.Today;

        var vacationDefinitions = await _context.Applications
            .Where(x => x.Category.CompanyId == companyId
                        && x.PredefinedApplicationType == PredefinedApplicationType.VacationApplication)
            .Select(x => new
            {
                x.Id,
                x.CheckMinContinuityDays,
                x.MinContinuityDays
            })
            .ToListAsync(cancellationToken);

        if (vacationDefinitions.Count == 0)
        {
            return Result<BenefitEligibilityResponse>.Failure(
                "Vacation application definition is not configured",
                HttpStatusCode.BadRequest);
        }

        // Takes the first definition that both enables the continuity check and has a value. No
        // ordering is applied, so with several definitions the one chosen follows the query's
        // result order.
        var requiredContinuityDays = vacationDefinitions
            .Where(x => x.CheckMinContinuityDays)
            .Select(x => x.MinContinuityDays)
            .FirstOrDefault(x => x.HasValue) ?? 14;

        var vacationApplicationIds = vacationDefinitions.Select(x => x.Id).ToList();
        // Only accepted periods that ended before today and have no start or end time count.
        var vacationPeriods = await _context.UserApplications
            .Where(x => x.CompanyId == companyId
                        && x.OwnerId == request.PotentialOwnerId
                        && vacationApplicationIds.Contains(x.ApplicationId)
                        && (int)x.Status == (int)ApplicationStatus.Zaakceptowany
                        && x.EndDate < today
                        && x.StartTime == null
                        && x.EndTime == null)
            .OrderBy(x => x.StartDate)
            .Select(x => new VacationPeriod(x.StartDate, x.EndDate))
            .ToListAsync(cancellationToken);

        var hasRequiredContinuousVacation = HasRequiredContinuousVacation(vacationPeriods, requiredContinuityDays);

        return Result<BenefitEligibilityResponse>.Success(new BenefitEligibilityResponse(hasRequiredContinuousVacation));
    }

    private static bool HasRequiredContinuousVacation(IReadOnlyList<VacationPeriod> vacationPeriods, int requiredContinuityDays)
    {
        // No qualifying periods means not eligible.
        if (vacationPeriods.Count == 0)
        {
            return false;
        }

        var currentPeriodStart = vacationPeriods[0].StartDate.Date;
        var currentPeriodEnd = vacationPeriods[0].EndDate.Date;

        // The single-pass merge relies on the start-date ordering from Handle.
        for (var i = 1; i < vacationPeriods.Count; i++)
        {
            var period = vacationPeriods[i];
            var periodStart = period.StartDate.Date;
            var periodEnd = period.EndDate.Date;

            // A period that starts on or before the day after the current run's end extends it, so
            // 1–7 followed by 8–14 merges into 1–14.
            if (periodStart <= currentPeriodEnd.AddDays(1))
            {
                if (periodEnd > currentPeriodEnd)
                {
                    currentPeriodEnd = periodEnd;
                }
            }
            else
            {
                // Day counts are inclusive, so 1–14 gives 13 + 1 = 14 days.
                if ((currentPeriodEnd - currentPeriodStart).Days + 1 >= requiredContinuityDays)
                {
                    return true;
                }

                currentPeriodStart = periodStart;
                currentPeriodEnd = periodEnd;
            }
        }

        // The last run is never tested inside the loop, so it is checked here.
        return (currentPeriodEnd - currentPeriodStart).Days + 1 >= requiredContinuityDays;
    }

    private sealed record VacationPeriod(DateTime StartDate, DateTime EndDate);
}
