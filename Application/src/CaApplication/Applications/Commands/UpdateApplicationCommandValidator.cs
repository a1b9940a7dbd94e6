/*
 * Validates an UpdateApplicationCommand by checking its ApplicationResource. Synchronous child
 * rules check that role settings, benefit roles and HR data attachments are consistent with each
 * other. An async rule then queries the database so that no other application in the current
 * user's company already uses the same resource operation type. The database context and current
 * user service are stored only for that async check.
 */
using Application.Abstractions;
using Application.Applications.Services;
using Application.Controllers.Resources;
using FluentValidation;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.Applications.Commands;

public sealed class UpdateApplicationCommandValidator : AbstractValidator<UpdateApplicationCommand>
{
    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;

    public UpdateApplicationCommandValidator(
        IAppDbContext context,
        ICurrentUserService currentUserService,
        IApplicationTypeMarkService typeMarkService)
    {
        _context = context;
        _currentUserService = currentUserService;

        RuleFor(x => x.ApplicationResource).ChildRules(c =>
        {
            // Validates the whole resource because the rule compares two of its collections. For
            // example, role ids {1, 2} and {2, 3} share 2, so they fail.
            c.RuleFor(o => o)
                .Must(o =>
                    !o.OnlyInitialAcceptationRoles.Intersect(o.SkipOnlyInitialAcceptationRoles).Any())
                .WithMessage(
                    "Only initial acceptation role ids cannot intersect with role ids to skip restriction");
            c.RuleFor(o => o.DelegationRoleThatLeadsSettlementId)
                .NotNull()
                .When(o => o.DelegationAllowAddingOnlyWorkTime)
                .WithMessage("When delegation allows adding only work time, role that leads settlements must be set to.");
            // Fails when either id is null or both are equal, such as committee 5 and decision 5.
            // The rule is skipped when UseBenefits is false.
            c.RuleFor(x => x.BenefitRoles)
                .Must(x => x.CommitteeRoleId.HasValue && x.DecisionRoleId.HasValue &&
                           x.CommitteeRoleId != x.DecisionRoleId)
                .When(x => x.UseBenefits)
                .WithMessage("When using benefits, Committee role and Decision role must be different and not null.");
            c.RuleForEach(x => x.HrData).ChildRules(hr =>
            {
                hr.RuleFor(x => x.Attachment).NotNull().When(x => x.UseAttachment)
                    .WithMessage("When using attachment, attachment definition must not be null.");
            });
        });

        RuleFor(x => x.ApplicationResource)
            .MustAsync(ApplicationWithResourceSameOperationNotExist)
            .WithMessage("Application resource operation already defined in another application");
    }

    private async Task<bool> ApplicationWithResourceSameOperationNotExist(ApplicationResource applicationResource,
        CancellationToken cancellationToken)
    {
        // Excludes the resource's own Id so the application being updated does not conflict with
        // itself. A null ResourceOperationType never matches a stored row, because those rows must
        // have a value, so it passes.
        return !await _context.Applications.AnyAsync(
            x => x.Category.CompanyId == _currentUserService.GetCompanyIdOrThrow()
                 && x.ResourceOperationType.HasValue
                 && x.ResourceOperationType == applicationResource.ResourceOperationType
                 && x.Id != applicationResource.Id, cancellationToken);
    }
}
