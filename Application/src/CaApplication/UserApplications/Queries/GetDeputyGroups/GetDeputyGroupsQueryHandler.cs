/*
 * Lists the groups of a given deputy that belong to the current user's company, scoped by an
 * application. Checks run in order: the application must be in the application cache, its category
 * must belong to the caller's company, and the deputy must be found in the user cache. Each failed
 * check returns its own status code. Group ids come from the cached user's memberships, and the
 * groups are then read from the database so they return with names, sorted by name.
 */
using System.Net;
using Application.Abstractions;
using Application.CaApplication.Groups.Queries.GetUserGroups;
using Application.Core.Container;
using Application.Core.Solid.Cache;
using Domain;
using Domain.TempAbstractions.Messaging;
using Domain.Common;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.UserApplications.Queries.GetDeputyGroups;

public sealed class GetDeputyGroupsQueryHandler
    : IQueryHandler<GetDeputyGroupsQuery, ICollection<UserGroupBrief>>
{
    private ICurrentUserService _currentUserService;
    private ICache _cache;
    private ICacheService<Domain.Application, ApplicationBase> _applicationCache;
    private IAppDbContext _context;

    public GetDeputyGroupsQueryHandler(ICurrentUserService currentUserService, ICache cache, ICacheService<Domain.Application, ApplicationBase> applicationCache, IAppDbContext context)
    {
        _currentUserService = currentUserService;
        _cache = cache;
        _applicationCache = applicationCache;
        _context = context;
    }

    public async Task<Result<ICollection<UserGroupBrief>>> Handle(GetDeputyGroupsQuery request, CancellationToken cancellationToken)
    {
        var application = _applicationCache.GetCache().FirstOrDefault(c => c.Id == request.ApplicationId);
        if (application == null)
        {
            return Result<ICollection<UserGroupBrief>>.Failure("Bad application id", HttpStatusCode.BadRequest);
        }

        var companyId = _currentUserService.GetCompanyIdOrThrow();
        if (application.Category.CompanyId != companyId)
        {
            // Forbidden is returned with an empty message list, unlike the other failures, which
            // carry a text.
            return Result<ICollection<UserGroupBrief>>.Failure(Array.Empty<string>(), HttpStatusCode.Forbidden);
        }
        
        var deputy = _cache.FindUser(request.DeputyId);
        if (deputy == null)
        {
            return Result<ICollection<UserGroupBrief>>.Failure("Deputy not found", HttpStatusCode.NotFound);
        }

        // Only memberships in groups of the current company are kept, and Distinct drops repeated
        // memberships of the same group.
        var deputyGroupIds = deputy.Groups
            .Where(g => g.Group.CompanyId == companyId)
            .Select(g => g.GroupId)
            .Distinct()
            .ToList();

        // The company condition is applied again to the database rows. An empty id list makes
        // Contains match nothing, so the result is an empty list rather than a failure.
        return Result.Success<ICollection<UserGroupBrief>>(await _context.Groups
            .AsNoTracking()
            .Where(g => g.CompanyId == companyId && deputyGroupIds.Contains(g.Id))
            .Select(g => new UserGroupBrief { Id = g.Id, Name = g.Name })
            .OrderBy(g => g.Name)
            .ToListAsync(cancellationToken));
    }
}
