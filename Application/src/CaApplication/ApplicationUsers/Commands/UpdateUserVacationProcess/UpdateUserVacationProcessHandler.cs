using Application.Abstractions;
using Application.CaApplication.UserApplications.Commands.UserApplicationUpdateBalance;
using Domain.Enums;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.ApplicationUsers.Commands.UpdateUserVacationProcess;

/// <summary>
/// An accepted request with no usage record has not been taken from the balance yet; each such
/// request of a type with a vacation balance goes through the balance update once.
/// </summary>
public class UpdateUserVacationProcessHandler(IAppDbContext context, ISender sender)
    : IRequestHandler<UpdateUserVacationProcess, UpdateUserVacationProcessResult>
{
    public async Task<UpdateUserVacationProcessResult> Handle(UpdateUserVacationProcess request, CancellationToken cancellationToken)
    {
        var year = int.Parse(request.Year);
        var ids = await context.UserApplications
            .Where(c => c.CompanyId == request.CompanyId
                        && c.OwnerId == request.UserId
                        && c.StartDate.Year == year
                        && c.Status == ApplicationStatus.Zaakceptowany
                        && c.Application.VacationBalanceId != null
                        && !c.UsedBalances.Any())
            .Select(c => c.Id)
            .ToListAsync(cancellationToken);

        foreach (var id in ids)
        {
            await sender.Send(new UserApplicationUpdateBalanceCommand(id), cancellationToken);
        }

        return new UpdateUserVacationProcessResult { Updated = ids.Count };
    }
}
