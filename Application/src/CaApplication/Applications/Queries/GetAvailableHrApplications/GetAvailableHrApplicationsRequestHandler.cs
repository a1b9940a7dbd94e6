/*
 * Lists the current company's HR applications that have at least one HR item, with translated
 * names and their HR component ids. It reads the current user from the cache to get role ids,
 * group ids and the admin-view flag, loads the matching applications without tracking, and sends
 * one TranslateKeysQuery for all distinct trimmed names. When ValidateVisibility is set, each
 * application must pass both the View check and CanCreate; otherwise every loaded application is
 * returned. The list is sorted by translated name.
 */
using Application.Abstractions;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using MediatR;
using System.Threading.Tasks;
using Application.CaApplication.Translations.Queries.TranslateKeys;
using Domain.Helpers;
using Application.Core.Authorization;
using Application.Core.Container;
using Application.DomainExtensions;
using Microsoft.EntityFrameworkCore;
using Domain.Common;

namespace Application.CaApplication.Applications.Queries.GetAvailableHrApplications
{
    public class AvailableHrApplicationBrief
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Icon { get; set; }
        public string Color { get; set; }
        /// <summary>
        /// Filled from the application's HrItems; starts empty.
        /// </summary>
        public ICollection<int> HrComponentIds { get; set; } = [];
    }

    public class GetAvailableHrApplicationsRequestHandler : IRequestHandler<GetAvailableHrApplicationsQuery, ICollection<AvailableHrApplicationBrief>>
    {        
        private readonly IAppDbContext _context;
        private readonly ICurrentUserService _currentUserService;
        private readonly ICache _userCache;
        private readonly ISender _mediator;

        public GetAvailableHrApplicationsRequestHandler(IAppDbContext context, ICurrentUserService currentUserService, ICache userCache, ISender mediator)
        {            
            _context = context;
            _currentUserService = currentUserService;            
            _userCache = userCache;            
            _mediator = mediator;
        }

        public async Task<ICollection<AvailableHrApplicationBrief>> Handle(GetAvailableHrApplicationsQuery request, CancellationToken cancellationToken)
        {
            var user = _userCache.Find(_currentUserService.UserId);

            // CompanyId.Value throws InvalidOperationException when the current user has no
            // company, before any query runs.
            var roleIds = user.GetUserRoles(_currentUserService.CompanyId.Value).Select(c => c.Id).ToList();

            var groupIds = user.GetGroupIds().ToList();

            var hasAdministrationClaim = user.InRole(_currentUserService.CompanyId.Value, _userCache, AuthRoles.CanApplicationAdminView);

            // The includes load HrItems and both visibility collections, which the in-memory
            // visibility checks and the HrComponentIds mapping below read.
            var applications = await _context.Applications
                .Include(x => x.HrItems)
                .Include(c => c.GroupVisibility)
                .Include(c => c.RoleVisibility)
                .Where (x => x.Category.CompanyId == _currentUserService.CompanyId)
                .Where(x => x.Category.Active)
                .Where(x => x.HrItems.Count > 0)
                .AsNoTracking()
                .ToListAsync(cancellationToken);

            // Names are trimmed and de-duplicated so each key is requested once; the same trimmed
            // name is used to read the translation back.
            var keys = applications.Select(x => x.Name?.Trim()).Distinct().ToList();

            var translations = await _mediator.Send(new TranslateKeysQuery(keys, request.Language), cancellationToken);

            // With ValidateVisibility false both filters let everything through; with it true an
            // application needs View visibility and CanCreate to both succeed.
            var result = applications
                .Where(x => !request.ValidateVisibility || x.IsAvailable(hasAdministrationClaim, groupIds, roleIds, Domain.Enums.ApplicationVisibilityType.View))
                .Where(x => !request.ValidateVisibility || x.CanCreate(hasAdministrationClaim, groupIds, roleIds))
                .Select(x => new AvailableHrApplicationBrief
                {
                    Id = x.Id,
                    Name = translations.GetTranslation(x.Name?.Trim()),
                    Icon = x.Icon,
                    Color = x.Color,
                    HrComponentIds = x.HrItems.Select(i => i.HrComponentId).ToList()
                })
                .OrderByPolishCulture(x => x.Name)
                .ToList();

            return result;
        }
    }
}
