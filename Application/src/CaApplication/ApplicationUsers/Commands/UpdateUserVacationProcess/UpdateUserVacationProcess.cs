using MediatR;

namespace Application.CaApplication.ApplicationUsers.Commands.UpdateUserVacationProcess;

/// <summary>
/// Takes from the user's balances every accepted request of the year that has not been counted
/// yet. Year is the four-digit year as it comes in the route.
/// </summary>
public record UpdateUserVacationProcess(string Year, string UserId, Guid CompanyId, string RequestUserId)
    : IRequest<UpdateUserVacationProcessResult>;

public class UpdateUserVacationProcessResult
{
    /// <summary>
    /// The number of requests whose balance was updated.
    /// </summary>
    public int Updated { get; set; }
}
