/*
 * Validates a transfer-from-worker command by requiring a positive quantity and a worker id found
 * among the cached users of the current user's company.
 */
using System.Linq;
using Application.Abstractions;
using Application.Core.Container;
using Domain.ToRemove.ResourceCommands;
using FluentValidation;

namespace Application.CaApplication.Resources.Commands;

public sealed class ResourceTransferFromWorkerCommandValidator : AbstractValidator<ResourceTransferFromWorkerCommand>
{
    public ResourceTransferFromWorkerCommandValidator(ICache cache, ICurrentUserService currentUserService)
    {
        RuleFor(x => x.Quantity)
            .GreaterThan(0);

        RuleFor(x => x.WorkerId)
            .Must(workerId =>
            {
                // The list is fetched on each validation, so a company with no cached users fails
                // this rule for any worker id.
                var companyUsers = cache.GetUsersByCompany(currentUserService.GetCompanyIdOrThrow(), false);
                return companyUsers.Any(x => x.Id == workerId);
            })
            .WithMessage("The worker does not come from the transferor's company");
    }
}
