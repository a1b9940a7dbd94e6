/*
 * Returns a reduced view of one application of the current company. Only the company filter limits
 * which applications can be read. Unlike the full details handler, no per-user access check is
 * made, and the projection leaves out the deputy, substantiation and acceptance fields.
 */
using Application.Abstractions;
using Application.CaApplication.Common.Exceptions;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.UserApplications.Queries.GetPublicUserApplicationDetails;

public class GetPublicUserApplicationDetailsQueryHandler(ICurrentUserService currentUserService, IAppDbContext context)
    : IRequestHandler<GetPublicUserApplicationDetailsQuery, UserApplicationPublicViewModel>
{
    public async Task<UserApplicationPublicViewModel> Handle(GetPublicUserApplicationDetailsQuery request, CancellationToken cancellationToken)
    {
        var companyId = currentUserService.GetCompanyIdOrThrow();

        // The projection runs in the database, so only the listed columns are read. An unknown id
        // and another company's id both give NotFoundException.
        return await context.UserApplications
            .Where(a => a.Id == request.Id && a.CompanyId == companyId)
            .Select(a => new UserApplicationPublicViewModel
            {
                Id = a.Id,
                ApplicationName = a.Application.Name,
                OwnerId = a.OwnerId,
                Status = a.Status,
                StartDate = a.StartDate,
                EndDate = a.EndDate,
                StartTime = a.StartTime,
                EndTime = a.EndTime,
            })
            .FirstOrDefaultAsync(cancellationToken)
            ?? throw new NotFoundException(nameof(Domain.UserApplication), request.Id);
    }
}
