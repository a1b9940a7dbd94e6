using System.Net;
using Application.Abstractions;
using Application.CaApplication.Common.Extensions;
using Application.Controllers.Resources;
using Application.Core;
using Application.Core.Authorization;
using Application.Core.Container;
using Application.Core.Models.Dto;
using Application.Core.Repositories.Calendar;
using Application.Core.Solid.Cache;
using Application.DomainExtensions;
using Domain;
using Domain.Common;
using Microsoft.EntityFrameworkCore;

namespace Infrastructure.Repositories;

/// <summary>
/// Request definitions: the cached definitions, their entities, the definitions a user may use and
/// the HR event definitions imported from the ERP that requests are tied to.
/// </summary>
internal sealed class ApplicationRepository : IApplicationRepository
{
    private const string CancellationApplicationName = "Wniosek o anulowanie";

    private readonly IAppDbContext _context;
    private readonly IErpService _erp;
    private readonly IUserRepository _userRepository;
    private readonly ICache _cache;

    public ApplicationRepository(IAppDbContext context, ICacheService<Domain.Application, ApplicationBase> applicationCache,
        IErpService erp, IUserRepository userRepository, ICache cache)
    {
        _context = context;
        ApplicationCache = applicationCache;
        _erp = erp;
        _userRepository = userRepository;
        _cache = cache;
    }

    public ICacheService<Domain.Application, ApplicationBase> ApplicationCache { get; }

    public async Task<Domain.Application> LoadEntityModelAsync(ApplicationBase applicationBase, CancellationToken cancellationToken = default)
        => await _context.Applications.GetQueryDomain().FirstOrDefaultAsync(a => a.Id == applicationBase.Id, cancellationToken);

    public async Task<List<Domain.Application>> LoadEntityModelsAsync(IEnumerable<ApplicationBase> applicationBase, CancellationToken cancellationToken = default)
    {
        var ids = applicationBase.Select(a => a.Id).ToList();
        return await _context.Applications.Where(a => ids.Contains(a.Id)).ToListAsync(cancellationToken);
    }

    public async Task Create(Domain.Application application)
        => await _context.Applications.AddAsync(application);

    public Task<Domain.Application> Find(int id)
        => _context.Applications.GetQueryDomain().Include(a => a.AttachmentDefinitions).ThenInclude(d => d.Attachments).FirstOrDefaultAsync(a => a.Id == id);

    /// <summary>
    /// Brings the company's HR event definitions up to the ERP's list, matched by ERP id; requests
    /// of the ERP are tied to their applications through them. False when the ERP gives no answer.
    /// </summary>
    public async Task<bool> ImportApplications(Company company)
    {
        var definitions = await _erp.GetHrEventDefinitions(company);
        if (definitions is null)
            return false;

        var existing = await _context.HrEventDefinitions
            .Include(d => d.Conflicts)
            .Where(d => d.CompanyId == company.Id)
            .ToListAsync();

        foreach (var source in definitions)
        {
            var definition = existing.FirstOrDefault(d => d.ErpId == source.Id);
            if (definition is null)
            {
                definition = new HrEventDefinition { ErpId = source.Id, CompanyId = company.Id };
                _context.HrEventDefinitions.Add(definition);
            }

            definition.Name = source.Name;
            definition.Description = source.Description;
            definition.Shortcut = source.Shortcut;
            definition.R2EventType = source.EventType;
            definition.Conflicts.Clear();
            foreach (var conflict in source.Conflicts)
                definition.Conflicts.Add(new HrEventDefinitionConflict { Value = conflict });
        }

        await _context.SaveChangesAsync();
        return true;
    }

    /// <summary>
    /// True when the user already has a request of this definition that overlaps the dates.
    /// </summary>
    public bool IsApplicationExist(List<UserApplicationCacheModel> userApplications, int applicationId, DateTime startDate, DateTime endDate, string userId)
        => userApplications.Any(a => a.ApplicationId == applicationId && a.OwnerId == userId
                                     && a.StartDate.Date <= endDate.Date && a.EndDate.Date >= startDate.Date);

    /// <summary>
    /// A definition restricted to full hours refuses a start or end time with minutes.
    /// </summary>
    public bool IsInvalidHourlyRestricted(ApplicationBase application, CreateUserApplicationResource resource)
    {
        if (!application.HourlyRestriction || !application.HourlyRestrictionOnlyHours)
            return false;

        return !IsFullHour(resource.TimeStart) || !IsFullHour(resource.TimeEnd);

        static bool IsFullHour(string time)
            => string.IsNullOrWhiteSpace(time) || (TimeSpan.TryParse(time, out var value) && value.Minutes == 0 && value.Seconds == 0);
    }

    /// <summary>
    /// The company's definitions that the user may see: of an active category (or any, with the
    /// administration claim) and open to the user's groups and roles.
    /// </summary>
    public List<ApplicationBase> GetAvailableApplications(Guid companyId, string userId, bool hasAdministrationClaim = false)
    {
        var structure = _userRepository.BuildUserStructure(companyId, userId);
        var groupIds = structure.GetGroupIds(true);
        var roleIds = structure.GetRoleIds();

        return ApplicationCache.GetCache()
            .Where(a => a.Category.CompanyId == companyId && (hasAdministrationClaim || a.Category.Active))
            .Where(a => a.IsAvailable(hasAdministrationClaim, groupIds, roleIds))
            .ToList();
    }

    /// <summary>
    /// One proposal per user the requester may settle for (the whole company for holders of
    /// permission 72), with the user's last value of the definition's first HR item, proposed as
    /// the value where the item takes a default value.
    /// </summary>
    public List<UserApplicationHrItemProposal> GenerateDefaultHrItemValuesProposals(int applicationId, string requestUserId)
    {
        var definition = ApplicationCache.Find(applicationId);
        var hrItem = definition?.HrItems.FirstOrDefault();
        var requester = _cache.Find(requestUserId);
        if (hrItem is null || requester is null)
            return [];

        var companyId = definition.Category.CompanyId;
        var userIds = requester.InRole(companyId, _cache, AuthRoles.CanStructureAndContactAdminView, true)
            ? _cache.GetStructureUsers(companyId).Select(u => u.Id).ToList()
            : _userRepository.BuildUserStructure(companyId, requester, false, false, true, false).GetUserIds();

        return userIds.Select(userId =>
        {
            var user = _cache.Find(userId);
            var defaultValue = user?.GetLastElementValueByHrElementId(companyId, hrItem.HrComponentId)?.Replace(',', '.');
            return new UserApplicationHrItemProposal(userId, user?.DisplayName, defaultValue,
                hrItem.SetDefaultValue ? defaultValue : null, null);
        }).ToList();
    }

    /// <summary>
    /// The cancellation definitions: they are created from cancelling a request, not chosen.
    /// </summary>
    public Task<List<int>> GetApplicationIdsToSkip(Guid companyId, CancellationToken cancellationToken = default)
        => _context.Applications
            .Where(a => a.Category.CompanyId == companyId && a.IsCancellationApplication)
            .Select(a => a.Id)
            .ToListAsync(cancellationToken);

    /// <summary>
    /// The company's cancellation definition, created in its first category when it has none.
    /// </summary>
    public async Task<Result<int>> GetOrCreateCancellationApplicationAsync(Guid companyId, CancellationToken cancellationToken = default)
    {
        var id = await _context.Applications
            .Where(a => a.Category.CompanyId == companyId && a.IsCancellationApplication)
            .Select(a => (int?)a.Id)
            .FirstOrDefaultAsync(cancellationToken);
        if (id.HasValue)
            return Result<int>.Success(id.Value);

        var category = await _context.ApplicationCategories
            .Where(c => c.CompanyId == companyId)
            .OrderBy(c => c.Order)
            .FirstOrDefaultAsync(cancellationToken);
        if (category is null)
            return Result<int>.Failure("The company has no request category.", HttpStatusCode.BadRequest);

        var application = new Domain.Application
        {
            IsCancellationApplication = true,
            Name = CancellationApplicationName,
            CategoryId = category.Id,
            Category = category
        };
        await _context.Applications.AddAsync(application, cancellationToken);
        await _context.SaveChangesAsync(cancellationToken);
        await ApplicationCache.LoadByCondition(a => a.Id == application.Id, _context, true, cancellationToken);
        return Result<int>.Success(application.Id);
    }
}
