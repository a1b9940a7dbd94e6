/*
 * Builds the contact list JSON for one viewing user. The handler looks up the viewer in the
 * in-memory cache and derives their roles, structure and view rights. It loads the company's
 * contact module settings and group ids, then hands everything, with the cached users, to
 * AdministrationUserContactResource.MapContactElements. Each mapped record is serialized against
 * the contact module, and the strings are merged into the result.
 */
using Application.Abstractions;
using Application.Controllers.Resources;
using Application.Controllers.ViewModels;
using Application.Core;
using Application.Core.Container;
using Application.Core.Solid.Cache;
using Application.DomainExtensions;
using AutoMapper;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.HrComponentValues.Queries;

/// <summary>
/// The company's contact list as the given user may see it: one JSON record per active user of the
/// company, with the contact-list elements the viewer's roles and structure let through, merged
/// into one JSON array.
/// </summary>
public sealed class GetContactElementsQueryHandler : IRequestHandler<GetContactElementsQuery, string>
{
    private readonly IAppDbContext _context;
    private readonly ICache _cache;
    private readonly ICacheManager _cacheManager;
    private readonly IUserRepository _userRepository;
    private readonly ICompanyRepository _companyRepository;
    private readonly IMapper _mapper;

    public GetContactElementsQueryHandler(IAppDbContext context, ICache cache, ICacheManager cacheManager,
        IUserRepository userRepository, ICompanyRepository companyRepository, IMapper mapper)
    {
        _context = context;
        _cache = cache;
        _cacheManager = cacheManager;
        _userRepository = userRepository;
        _companyRepository = companyRepository;
        _mapper = mapper;
    }

    public async Task<string> Handle(GetContactElementsQuery request, CancellationToken cancellationToken)
    {
        // The company id is needed both as an int for queries and as a string for the permission
        // helpers and the module loader.
        var companyId = request.CompanyId.ToString();
        var viewer = _cache.FindUser(request.UserId);
        if (viewer is null)
            return ContactElementsViewModel.MergeJsonStrings([]);

        var roles = viewer.GetUserRoles(request.CompanyId).ToList();
        var structure = _userRepository.BuildUserStructure(request.CompanyId, viewer);
        var hierarchyIds = structure.GetUserIds(true, true);
        var canLoadAllRoles = viewer.CanLoadAllRoles(companyId, _cache);
        var canStructureAndContactAdminView = viewer.CanStructureAndContactAdminView(companyId, _cache);
        var contactModule = await _companyRepository.LoadInfoStructureAndContacModule(companyId);

        // Every group id of the company is loaded, not only the groups the viewer belongs to.
        var groupIds = await _context.Groups
            .Where(g => g.CompanyId == request.CompanyId)
            .Select(g => g.Id)
            .ToListAsync(cancellationToken);

        // Users come from the cache, not the database, so the list reflects what the cache
        // currently holds.
        var users = _cache.GetUsersByCompany(request.CompanyId, true);

        // A structure without deputies passes an empty list, so the mapper never receives null
        // there.
        var records = AdministrationUserContactResource.MapContactElements(viewer.Id, roles, users, _mapper, contactModule,
                companyId, groupIds, hierarchyIds, canLoadAllRoles, canStructureAndContactAdminView, _cache, _cacheManager,
                structure.DeputiesStructure ?? new List<UserStructureDeputy>())
            .Select(x => x.SerializeToStringJson(contactModule));

        // The Select is lazy, so each record is serialized only when MergeJsonStrings enumerates
        // the sequence.
        return ContactElementsViewModel.MergeJsonStrings(records);
    }
}
