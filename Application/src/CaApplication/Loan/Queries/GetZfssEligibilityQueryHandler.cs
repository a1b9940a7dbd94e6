/*
 * Decides whether a potential owner has a qualifying income-certificate submission for a benefit
 * application in the caller's company. It first loads the application's benefit settings, scoped
 * to that company. It returns a BadRequest failure when the application is missing, is not
 * benefit-enabled, or has no linked certificate application. Otherwise it checks for a matching
 * submission to the linked application and wraps the answer in a single flag.
 */
using System.ComponentModel.DataAnnotations;
using System.Net;
using Application.Abstractions;
using Domain.Abstractions;
using Domain.TempAbstractions.Messaging;
using Domain.Common;
using FluentValidation;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.Loan.Queries;

public sealed class GetZfssEligibilityQueryHandler : IQueryHandler<GetZfssEligibilityQuery, BenefitEligibilityResponse>
{
    private readonly ICurrentUserService _currentUserService;
    private readonly IAppDbContext _context;
    private readonly IDateTime _dateTime;

    public GetZfssEligibilityQueryHandler(
        ICurrentUserService currentUserService,
        IAppDbContext context,
        IDateTime dateTime)
    {
        _currentUserService = currentUserService;
        _context = context;
        _dateTime = dateTime;
    }

    public async Task<Result<BenefitEligibilityResponse>> Handle(GetZfssEligibilityQuery request, CancellationToken cancellationToken)
    {
        var companyId = _currentUserService.GetCompanyIdOrThrow();
        // Projects only the three needed columns; the company filter makes another company's
        // application look "not found".
        var applicationDefinition = await _context.Applications
            .Where(x => x.Id == request.ApplicationId && x.Category.CompanyId == companyId)
            .Select(x => new
            {
                x.Id,
                x.UseBenefits,
                x.BenefitIncomeCertificateApplicationId
            })
            .FirstOrDefaultAsync(cancellationToken);

        if (applicationDefinition == null)
            return Result<BenefitEligibilityResponse>.Failure("Application not found", HttpStatusCode.BadRequest);

        if (!applicationDefinition.UseBenefits)
            return Result<BenefitEligibilityResponse>.Failure("Application is not configured as benefit application", HttpStatusCode.BadRequest);

        if (applicationDefinition.BenefitIncomeCertificateApplicationId == null)
            return Result<BenefitEligibilityResponse>.Failure("Benefit income certificate application is not configured", HttpStatusCode.BadRequest);

        // With Today in year Y, only submissions started from January 1 of Y up to February's end
        // count; a March start in Y fails.
        var currentYear = _dateTime.Today.Year;
        var startOfMarch = new DateTime(currentYear, 3, 1);

        // Status is compared as its integer value 3; AnyAsync ignores duplicates.
        var hasCurrentSubmission = await _context.UserApplications.AnyAsync(x =>
            x.CompanyId == companyId &&
            x.OwnerId == request.PotentialOwnerId &&
            x.ApplicationId == applicationDefinition.BenefitIncomeCertificateApplicationId.Value &&
            (int)x.Status == 3 &&
            x.StartDate.Year == currentYear &&
            x.StartDate < startOfMarch, cancellationToken);

        // A false flag is still a success result, not a failure.
        return Result.Success(new BenefitEligibilityResponse(hasCurrentSubmission));
    }
}
