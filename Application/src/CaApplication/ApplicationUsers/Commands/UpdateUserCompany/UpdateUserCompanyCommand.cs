/*
 * Asks MediatR to update the user with UserId in the current company from the given resource,
 * answered with a Result.
 */
using Application.Controllers.Resources;
using Domain.Common;
using MediatR;

namespace Application.CaApplication.ApplicationUsers.Commands.UpdateUserCompany;

public record UpdateUserCompanyCommand : IRequest<Result>
{
    public string UserId { get; init; }
    public UpdateUserCompanyResource Resource { get; init; }
}
