/*
 * Validates a create-application command before it is handled. Nested rules check that the
 * resource is consistent with itself. An asynchronous rule queries the database so that no
 * application of the current user's company already uses the same resource operation type.
 */
using Application.Abstractions;
using Application.Controllers.Resources;
using FluentValidation;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.Applications.Commands;

public sealed class CreateApplicationCommandValidator : AbstractValidator<CreateApplicationCommand>
{
    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;

    public CreateApplicationCommandValidator(IAppDbContext context, ICurrentUserService currentUserService)
    {
        _context = context;
        _currentUserService = currentUserService;
        RuleFor(x => x.ApplicationResource)
            .ChildRules(c =>
            {
                // Role ids may not appear in both lists: for example, only-initial roles {1, 2}
                // and skip roles {2, 3} share 2, so validation fails.
                c.RuleFor(o => o)
                    .Must(o =>
                        !o.OnlyInitialAcceptationRoles.Intersect(o.SkipOnlyInitialAcceptationRoles).Any())
                    .WithMessage(
                        "Only initial acceptation role ids cannot intersect with role ids to skip restriction");

                // This role is required only when delegation allows adding only work time;
                // otherwise it may stay null.
                c.RuleFor(o => o.DelegationRoleThatLeadsSettlementId)
                    .NotNull()
                    .When(o => o.DelegationAllowAddingOnlyWorkTime)
                    .WithMessage("When delegation allows adding only work time, role that leads settlements must be set to.");

                // When UseBenefits is set, both role ids must be present and must differ. For
                // example, committee 5 with decision 5 fails, and so does a null committee role.
                c.RuleFor(x => x.BenefitRoles)
                    .Must(x =>
                        x.CommitteeRoleId != x.DecisionRoleId && x.CommitteeRoleId != null && x.DecisionRoleId != null)
                    .When(x => x.UseBenefits)
                    .WithMessage(
                        "When using benefits, Committee role and Decision role must be different and not null.");
                // Each HR data entry that uses an attachment must carry an attachment definition.
                // Entries with UseAttachment false are not checked.
                c.RuleForEach(x => x.HrData)
                    .ChildRules(hr => hr.RuleFor(x => x.Attachment)
                        .NotNull()
                        .When(x => x.UseAttachment)
                        .WithMessage("When using attachment, attachment definition must not be null."));
            });

        RuleFor(x => x.ApplicationResource)
            .MustAsync(ApplicationWithResourceSameOperationNotExist)
            .WithMessage("Application resource operation already defined in another application");
    }

    /// <summary>
    /// Returns true when no application in a category of the current company has a
    /// ResourceOperationType equal to the resource's. Applications without a value are left out, so
    /// they never clash, and the check runs as a single AnyAsync query.
    /// </summary>
    private async Task<bool> ApplicationWithResourceSameOperationNotExist(ApplicationResource applicationResource,
        CancellationToken cancellationToken)
    {
        return !await _context.Applications.AnyAsync(
            x => x.Category!.CompanyId == _currentUserService.GetCompanyIdOrThrow() &&
                 x.ResourceOperationType.HasValue && x.ResourceOperationType!.Value ==
                 applicationResource.ResourceOperationType, cancellationToken);
    }
}
