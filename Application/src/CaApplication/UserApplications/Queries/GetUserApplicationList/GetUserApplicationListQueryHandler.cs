/*
 * Queries the company's applications of one definition, newest start date first, keeps at most
 * Limit rows and projects the owner's full name. It all runs as one database query, whose task is
 * returned without awaiting.
 */
using Application.Abstractions;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.UserApplications.Queries.GetUserApplicationList;

/// <summary>
/// The newest applications of one definition in the company, at most Limit of them.
/// </summary>
public class GetUserApplicationListQueryHandler(ICurrentUserService currentUserService, IAppDbContext context)
    : IRequestHandler<GetUserApplicationListQuery, List<UserApplicationListViewModel>>
{
    public Task<List<UserApplicationListViewModel>> Handle(GetUserApplicationListQuery request, CancellationToken cancellationToken)
    {
        var companyId = currentUserService.GetCompanyIdOrThrow();

        // Take comes after the ordering, so the cap keeps the newest rows, and a Limit of 0 gives
        // an empty list. OwnerName joins the first and last name with a single space.
        return context.UserApplications
            .Where(a => a.CompanyId == companyId && a.ApplicationId == request.ApplicationTypeId)
            .OrderByDescending(a => a.StartDate)
            .Take(request.Limit)
            .Select(a => new UserApplicationListViewModel
            {
                Id = a.Id,
                OwnerId = a.OwnerId,
                OwnerName = a.Owner.FirstName + " " + a.Owner.LastName,
                Status = a.Status,
                StartDate = a.StartDate,
                EndDate = a.EndDate,
            })
            .ToListAsync(cancellationToken);
    }
}
