/*
 * Validates a request to remove a virtual HR component. The id must be positive and must name a
 * virtual component of the current user's company, which is checked against the database.
 */
using Application.Abstractions;
using Application.CaApplication.Common.Exceptions;
using Domain;
using FluentValidation;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.HrComponent.Commands;

public sealed class RemoveHrComponentVirtualCommandValidator : AbstractValidator<RemoveHrComponentVirtualCommand>
{
    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;
    
    public RemoveHrComponentVirtualCommandValidator(IAppDbContext context, ICurrentUserService currentUserService)
    {
        _context = context;
        _currentUserService = currentUserService;

        RuleFor(x => x.VirtualComponentId)
            .GreaterThan(0)
            .MustAsync(IsComponentVirtual)
            .WithMessage("Virtual component not found.");
        
    }

    /// <summary>
    /// OfType limits the match to virtual models, so an ordinary component with the same id, or one
    /// from another company, fails with the message set above.
    /// </summary>
    private async Task<bool> IsComponentVirtual(int componentId, CancellationToken cancellationToken)
    {
        return await _context.HrComponents
            .OfType<HrComponentVirtualModel>()
            .AnyAsync(x => x.CompanyId == _currentUserService.GetCompanyIdOrThrow()
                           && x.Id == componentId, cancellationToken);
    }
}
