/*
 * Checks a put-export-configuration command before it is handled. The target component id must be
 * positive, must exist, and must belong to the caller's company. Every listed child id must belong
 * to that company too. The rules use MustAsync with database queries, so the validator has to be
 * run through FluentValidation's async validation path.
 */
using Application.Abstractions;
using FluentValidation;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.HrComponentModelExportConfigurations.Commands;

public sealed class PutHrComponentModelExportConfigurationCommandValidator
    : AbstractValidator<PutHrComponentModelExportConfigurationCommand>
{
    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;

    public PutHrComponentModelExportConfigurationCommandValidator(IAppDbContext context,
        ICurrentUserService currentUserService)
    {
        _context = context;
        _currentUserService = currentUserService;

        RuleFor(x => x.HrComponentModelId)
            .GreaterThan(0)
            .MustAsync(HrComponentExists).WithMessage("HR Component not found.")
            .MustAsync(HrComponentBelongsToCompany).WithMessage("HR Component does not belong to current company.");

        RuleFor(x => x.ChildrenIds)
            .MustAsync((childrenIds, cancellationToken) => ChildrenBelongToCompany(childrenIds, cancellationToken))
            .WithMessage("One or more child HR Components do not belong to current company.");
    }

    private async Task<bool> ChildrenBelongToCompany(IEnumerable<int>? childrenIds, CancellationToken cancellationToken)
    {
        if (childrenIds == null)
        {
            return true;
        }

        // Duplicates are removed so the count compared below is of distinct ids; [3, 3, 4] becomes
        // [3, 4] and passes only if both ids match the company.
        var ids = childrenIds.Distinct().ToList();
        if (ids.Count == 0)
        {
            return true;
        }

        var companyId = _currentUserService.CompanyId;
        // A caller with no company fails this rule when children are listed, while a null or empty
        // list has already passed above.
        if (companyId == null)
        {
            return false;
        }

        var matching = await _context.HrComponents
            .CountAsync(c => ids.Contains(c.Id) && c.CompanyId == companyId.Value, cancellationToken);
        // An id that does not exist or belongs to another company is not counted, so any such id
        // makes the two totals differ.
        return matching == ids.Count;
    }

    private async Task<bool> HrComponentExists(int hrComponentModelId, CancellationToken cancellationToken)
    {
        return await _context.HrComponents
            .AnyAsync(c => c.Id == hrComponentModelId, cancellationToken);
    }

    private async Task<bool> HrComponentBelongsToCompany(int hrComponentModelId, CancellationToken cancellationToken)
    {
        var companyId = _currentUserService.CompanyId;
        if (companyId == null)
        {
            return false;
        }

        return await _context.HrComponents
            .AnyAsync(c => c.Id == hrComponentModelId && c.CompanyId == companyId.Value, cancellationToken);
    }
}
