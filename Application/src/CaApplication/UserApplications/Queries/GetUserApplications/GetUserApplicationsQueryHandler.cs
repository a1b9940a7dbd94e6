/*
 * Returns brief records of user applications for one company, narrowed by optional filters from
 * the query. The company comes from the request or, when that is absent, from the current user.
 * With neither, a SepException is thrown. Each filter is appended only when its value is set, so
 * an unset filter leaves that field unrestricted. The database context is resolved from a new
 * service scope created in the constructor.
 */
using Application.Abstractions;
using Application.Core.Exceptions;
using Domain;
using Domain.Enums;
using Domain.Helpers;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

namespace Application.CaApplication.UserApplications.Queries.GetUserApplications;

public class GetUserApplicationsQueryHandler : IRequestHandler<GetUserApplicationsQuery, ICollection<UserApplicationBrief>>
{
    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;

    public GetUserApplicationsQueryHandler(IServiceScopeFactory serviceScopeFactory, ICurrentUserService currentUserService)
    {
        var scope = serviceScopeFactory.CreateScope();
        _context = scope.ServiceProvider.GetRequiredService<IAppDbContext>();
        _currentUserService = currentUserService;
    }

    public async Task<ICollection<UserApplicationBrief>> Handle(GetUserApplicationsQuery request, 
        CancellationToken cancellationToken)
    {
        var companyId = request.CompanyId ?? _currentUserService.CompanyId;
        if (!companyId.HasValue)
            throw new SepException("CompanyId cannot be null.");
        var query = _context.UserApplications.AsQueryable().Where(x => x.CompanyId == companyId);
        if (!string.IsNullOrEmpty(request.FilterUserId))
            query = query.Where(x => x.OwnerId == request.FilterUserId);
        // Together, the two date filters keep applications that overlap the requested range: an
        // application must end on or after the start date and start on or before the end date.
        // Both strings are parsed with the yyyy-MM-dd format.
        if(!string.IsNullOrEmpty(request.FilterStartDate))
            query = query.Where(x => x.EndDate >= request.FilterStartDate.ToDateTime("yyyy-MM-dd"));
        if (!string.IsNullOrEmpty(request.FilterEndDate))
            query = query.Where(x => x.StartDate <= request.FilterEndDate.ToDateTime("yyyy-MM-dd"));
        // The comparison uses the nullable value directly, and it is only added when HasValue is
        // true.
        if (request.FilterWorkTimeConflict.HasValue)
            query = query.Where(x => x.Application.WorkTimeConflict == request.FilterWorkTimeConflict);
        if (request.FilterDelegation.HasValue)
            query = query.Where(x => x.Application.UseDelegations == request.FilterDelegation);
        // Only an explicit true excludes rejected applications. Null or false leaves them in.
        if (request.FilterIgnoreRejected == true)
        {
            query = query.Where(x => x.Status != ApplicationStatus.Odrzucony);
            query = query.Where(x => x.Status != ApplicationStatus.Odrzucony);
        }

        // The projection runs in the database, so only the listed columns are fetched.
        return await query.Select(x => new UserApplicationBrief
        {
            Id = x.Id,
            EndDate = x.EndDate,
            EndTime = x.EndTime,
            StartDate = x.StartDate,
            StartTime = x.StartTime,
            OwnerId = x.OwnerId
        }).ToListAsync(cancellationToken);
    }
}
