/*
 * Rejects transfer commands whose quantity is not above zero, or whose worker is not among the
 * cached users of the caller's company.
 */
using Application.Abstractions;
using Application.Core.Container;

using Domain.ToRemove.ResourceCommands;

using FluentValidation;

namespace Application.CaApplication.Resources.Commands;

public sealed class ResourceTransferToWorkerCommandValidator : AbstractValidator<ResourceTransferToWorkerCommand>
{
    public ResourceTransferToWorkerCommandValidator(
        ICache cache,
        ICurrentUserService currentUserService)
    {
        RuleFor(x => x.Quantity).GreaterThan(0);

        RuleFor(x => x.WorkerId)
            .Must(workerId => cache.GetUsersByCompany(currentUserService.GetCompanyIdOrThrow(), true)
                .Any(x => x.Id == workerId))
            .WithMessage("The worker does not come from the transferor's company");
    }
}
