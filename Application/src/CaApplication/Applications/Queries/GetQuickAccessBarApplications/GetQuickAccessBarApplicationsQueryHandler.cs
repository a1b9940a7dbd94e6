/*
 * Returns the applications the current user may launch from the quick access bar, each with a
 * translated label. It resolves the company id, reads role ids, group ids and the admin-view flag
 * for that company from the cached user, and loads the company's active-category applications
 * flagged ShowOnQuickAccessBar. One TranslateKeysQuery covers all distinct names. An application
 * is kept only if it passes both the View and Execute visibility checks, and the order follows the
 * database results.
 */
using Application.Abstractions;
using Application.Core.Authorization;
using Application.Core.Container;
using Application.CaApplication.Translations.Queries.TranslateKeys;
using Application.DomainExtensions;
using Domain.Helpers;
using MediatR;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Application.CaApplication.Applications.Queries.GetQuickAccessBarApplications
{
    public class GetQuickAccessBarApplicationsQueryHandler : IRequestHandler<GetQuickAccessBarApplicationsQuery, IList<QuickAccessBarApplication>>
    {
        private readonly IAppDbContext _context;
        private readonly ICurrentUserService _currentUserService;
        private readonly ICache _userCache;
        private readonly ISender _mediator;

        public GetQuickAccessBarApplicationsQueryHandler(IAppDbContext context, ICurrentUserService currentUserService, ICache userCache, ISender mediator)
        {
            _context = context;
            _currentUserService = currentUserService;            
            _userCache = userCache;            
            _mediator = mediator;
        }

        public async Task<IList<QuickAccessBarApplication>> Handle(GetQuickAccessBarApplicationsQuery request, CancellationToken cancellationToken)
        {
            // This id drives the role, group and admin checks; the database filter below reads
            // _currentUserService.CompanyId directly.
            var companyId = _currentUserService.GetCompanyIdOrThrow();

            var user = _userCache.Find(_currentUserService.UserId);

            var roleIds = user.GetUserRoleIds(companyId)
                .ToList();

            var groupIds = user.GetUserGroupIds(companyId)
                .ToList();

            var hasAdministrationClaim = user.InRole(companyId, _userCache, AuthRoles.CanApplicationAdminView);

            var applications = await _context.Applications
                .Include(c => c.GroupVisibility)
                .Include(c => c.RoleVisibility)
                .AsNoTracking()
                .Where(x => x.Category.CompanyId == _currentUserService.CompanyId)
                .Where(x => x.Category.Active)
                .Where(x => x.ShowOnQuickAccessBar)
                .ToListAsync(cancellationToken);

            // Names are not trimmed here, so translation keys are the raw application names.
            var keys = applications.Select(x => x.Name).Distinct().ToList();

            var translations = await _mediator.Send(new TranslateKeysQuery(keys, request.Language), cancellationToken);

            // Both checks must pass: an application that is visible but not executable, or the
            // reverse, is left out.
            return applications
                .Where(x => x.IsAvailable(hasAdministrationClaim, groupIds, roleIds, Domain.Enums.ApplicationVisibilityType.View))
                .Where(x => x.IsAvailable(hasAdministrationClaim, groupIds, roleIds, Domain.Enums.ApplicationVisibilityType.Execute))
                .Select(x => new QuickAccessBarApplication
                {   
                    Id = x.Id,
                    Color = x.Color,
                    Icon = string.IsNullOrWhiteSpace(x.Icon) ? "assignment_add" : x.Icon,
                    Label = translations.GetTranslation(x.Name)
                })
                .ToList();
        }
    }
}
