using Application.Controllers.Resources;
using Domain.Common;
using MediatR;

namespace Application.CaApplication.ApplicationUsers.Queries.GetUserCompany;

/// <summary>
/// The account and personal data of a user in the current company, in the form the matching
/// update command takes.
/// </summary>
public record GetUserCompanyQuery : IRequest<Result<UpdateUserCompanyResource>>
{
    public string UserId { get; init; }
}
