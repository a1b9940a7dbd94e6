/*
 * Validates the model of a create-user-application command through FluentValidation child rules.
 * Delegation work times must not overlap, and all resource operations must have the same runtime
 * type. Bonus workflow lines are checked only when the application cache marks the application as
 * a bonus one. The benefit goes through a loan validator. An R2 instance type is rejected when the
 * current user's company does not use the R2 API, which is found with a database lookup.
 */
using Application.Abstractions;
using Application.CaApplication.Loan.Commands;
using Application.Core.Solid.Cache;
using Application.Controllers;
using Application.Controllers.Resources;
using Domain;
using Domain.Abstractions;
using Domain.Enums;
using FluentValidation;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.UserApplications.Commands;

public sealed class CreateUserApplicationCommandValidator : AbstractValidator<CreateUserApplicationCommand>
{
    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;
    private readonly ICacheService<Domain.Application, ApplicationBase> _applicationCache;

    public CreateUserApplicationCommandValidator(
        IAppDbContext context,
        ICurrentUserService currentUserService,
        ICacheService<Domain.Application, ApplicationBase> applicationCache)
    {
        _context = context;
        _currentUserService = currentUserService;
        _applicationCache = applicationCache;

        RuleFor(command => command.Model).ChildRules(model =>
        {
            // Runs only when some delegation has work times, and then flattens the work times of
            // every delegation so overlaps are caught across delegations, not just within one.
            model.When(
                x => x.Delegations is not null && x.Delegations.Any(d => d.WorkTimes.Any()),
                () =>
                {
                    model.RuleFor(m => m.Delegations.SelectMany(d => d.WorkTimes))
                        .Must(workTimes => !workTimes.IsIntervalsOverlapping())
                        .WithMessage("Work times cannot overlap.");
                });

            model.When(
                x => x.ResourceOperations?.Count > 0,
                () =>
                {
                    // Compares concrete runtime types, so two different derived operation classes
                    // in one list fail even if they share a base type.
                    model.RuleFor(m => m.ResourceOperations.Select(t => t.GetType()))
                        .Must(types => types.Distinct().Count() == 1)
                        .WithMessage("Resource operations cannot contain more than one type.");
                });

            // An application id missing from the cache yields false, so the bonus rules are
            // skipped rather than failing.
            model.When(x => IsBonusApplication(x.ApplicationId), () =>
            {
                model.RuleFor(m => m.BonusWorkflowLines)
                    .NotEmpty()
                    .WithMessage("Bonus workflow lines are required for bonus applications.");

                model.RuleForEach(m => m.BonusWorkflowLines).ChildRules(line =>
                {
                    line.RuleFor(l => l.EmployeeId).NotEmpty().WithMessage("Employee id is required.");

                    // Both ends are allowed, so 0 and 100 pass while 100.5 fails.
                    line.RuleFor(l => l.BonusPercent)
                        .InclusiveBetween(0, 100)
                        .WithMessage("Bonus percent must be between 0 and 100.");

                    line.RuleFor(l => l.Comment)
                        .MaximumLength(400)
                        .WithMessage("Comment must not exceed 400 characters.");
                });
            });

            model.RuleFor(x => x.Benefit).SetValidator(new LoanDtoValidator());

            // The Null rule is applied only when ValidateR2InstanceType returns true, so the error
            // arises exactly when a value is supplied for a company whose integrator type is not
            // UseR2Api.
            model.RuleFor(x => x.R2InstanceType)
                .Null()
                .WhenAsync(ValidateR2InstanceType);
        });
    }

    private bool IsBonusApplication(int applicationId)
        => _applicationCache.GetCache().FirstOrDefault(c => c.Id == applicationId)?.IsBonusApplication == true;

    private async Task<bool> ValidateR2InstanceType(CreateUserApplicationResource resource,
        CancellationToken cancellationToken)
    {
        var integratorType = await _context.Companies
            .Where(x => x.Id == _currentUserService.GetCompanyIdOrThrow())
            .Select(x => x.IntegratorType)
            .FirstOrDefaultAsync(cancellationToken);

        return integratorType != IntegratorType.UseR2Api && resource.R2InstanceType.HasValue;
    }
}
