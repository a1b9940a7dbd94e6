/*
 * Reads and changes one company's work time schedule configuration through the shared database
 * context. It covers the element columns flagged for time validation, the configuration's element
 * list, its restriction patterns and the order of its elements. The configuration is looked up by
 * company id, and the first match is used. None of the methods saves, so changes reach the
 * database only when the caller saves the context.
 */
using Application.Abstractions;
using Application.Core;
using Application.DomainExtensions;
using Application.Core.Solid.WorkTimeSchedule;
using AutoMapper;
using Domain;
using Domain.ApplicationModel;
using Domain.Hr;
using Domain.WorkTimes;
using Microsoft.EntityFrameworkCore;
using Domain.Helpers;


namespace Infrastructure.Repositories;

internal sealed class WorkTimeScheduleConfigurationRepository : IWorkTimeScheduleConfigurationRepository
{
    private IAppDbContext _context;
    private IMapper _mapper;
    private readonly IHrComponentRepository _hrComponentRepository;

    public WorkTimeScheduleConfigurationRepository(IAppDbContext context, IMapper mapper, IHrComponentRepository hrComponentRepository)
    {
        _context = context;
        _mapper = mapper;
        _hrComponentRepository = hrComponentRepository;
    }
 
    public async Task<TimeColumn[]> GetTimeValidateColumns(Guid companyId)
    {
        // The filter and projection run in the database. The ElementId > 0 check runs in memory
        // afterwards, so a row with a null ElementId is mapped to 0 and then dropped.
        return (await _context.WorkTimeScheduleConfigurationElements.Select(c => new
        {
            c.ElementId,
            c.ParentId,
            c.TimeValidate,
            CompanyId = c.Element!.CompanyId,
            ValueType = c.Element!.ValueType,
        })
        .Where(c => c.TimeValidate && c.CompanyId == companyId)
        .Select(c => new TimeColumn()
        {
            ElementId = c.ElementId ?? 0,
            ValueType = c.ValueType,
        })
        .ToListAsync())
        .Where(c => c.ElementId > 0)
        .ToArray();
    }
    public async Task CreateOrUpdateConfiguration(WorkTimeScheduleConfigurationDto model, Guid companyId)
    {
        // The whole graph is loaded and tracked so the mapper can change it in place. AsSplitQuery
        // loads each included collection in its own query instead of one wide join.
        WorkTimeScheduleConfiguration? configurationFromDb = await _context.WorkTimeScheduleConfigurations
            .Include(c => c.Elements)
                .Include(c => c.RestrictionPatterns)
                    .ThenInclude(c => c.Projects)
                        .ThenInclude(c => c.WorkTypes)
                            .ThenInclude(c => c.Attributes)
            .AsSplitQuery()
            .FirstOrDefaultAsync(conf => conf.CompanyId == companyId);

        if (configurationFromDb == null)
        {
            // A new configuration has no elements, so every element in the model will count as new
            // below.
            configurationFromDb = new(companyId);
            await _context.WorkTimeScheduleConfigurations.AddAsync(configurationFromDb);
        }
        // These ids are captured before mapping replaces Elements, so newly added elements can be
        // told apart from kept ones.
        List<int?> previousElementIds = configurationFromDb.Elements.Select(el => el.ElementId).ToList();

        if (configurationFromDb.Elements.Count > 0)
        {
            // Every existing element row is marked for deletion, so after mapping only the
            // elements built from the model are left.
            _context.RemoveRange(configurationFromDb.Elements);
        }

        _mapper.Map(model, configurationFromDb);

        List<int?> elementIds = configurationFromDb.Elements.Select(el => el.ElementId).ToList();

        // With no elements there is nothing to check for new roles, so the component query is
        // skipped.
        if (elementIds.Count == 0)
        {
            return;
        }

        // Only components of the same company whose id is among the new element ids are loaded,
        // each with its Roles.
        List<HrComponentModel> elements = await _context.HrComponents
            .Include(c => c.Roles)
            .Where(c => c.CompanyId == companyId)
            .Where(c => elementIds.Contains(c.Id))
            .ToListAsync();

        foreach (var element in elements)
        {
            // Only elements that were not in the configuration before get the default employee
            // role. For example, previous ids {3, 5} and new ids {5, 7} give a role only to 7.
            if (!previousElementIds.Contains(element.Id))
            {
                await _hrComponentRepository.AddDefaultEmployeeRole(element, ApplicationRoleHrComponentModelSource.Default);
            }
        }
    }
    public async Task UpdatePattern(UpdateWorkTimeSchedulePatternDto model)
    {
        // FirstAsync throws if no pattern has this id. The old projects are removed before
        // SetProjects builds the new ones.
        var pattern = await _context.WorkTimeScheduleConfigurationElementRestrictionPatterns
             .Include(c => c.Projects)
                    .ThenInclude(c => c.WorkTypes)
                        .ThenInclude(c => c.Attributes)
            .AsSplitQuery()
            .FirstAsync(c => c.Id == model.Id);

        _context.WorkTimeScheduleConfigurationElementRestrictionProjects.RemoveRange(pattern.Projects);

        pattern.Name = model.Name;
        pattern.FindKeys = string.Empty;
        pattern.SetProjects(model.Projects, model.WorkTypes);
    }
    public async Task CreatePattern(CreateWorkTimeSchedulePatternDto model, Guid companyId)
    {
        // Only the configuration's Id is needed, so it is read untracked. FirstAsync throws when
        // the company has no configuration.
        WorkTimeScheduleConfiguration configuration = await _context.WorkTimeScheduleConfigurations
             .AsNoTracking()
            .FirstAsync(conf => conf.CompanyId == companyId);

        WorkTimeScheduleConfigurationElementRestrictionPattern pattern = new()
        {
            Name = model.Name,
            FindKeys = string.Empty,
            ConfigurationId = configuration.Id
        };

        pattern.SetProjects(model.Projects, model.WorkTypes);

        await _context.WorkTimeScheduleConfigurationElementRestrictionPatterns.AddAsync(pattern);
    }
    public async Task<List<WorkTimeScheduleConfigurationElementRestrictionPatternDto>> GetPatternsDto(Guid companyId)
    {
        WorkTimeScheduleConfiguration? configurationFromDb = await _context.WorkTimeScheduleConfigurations
            .AsNoTracking()
            .Include(c => c.RestrictionPatterns)
                    .ThenInclude(c => c.Projects)
                        .ThenInclude(c => c.WorkTypes)
                            .ThenInclude(c => c.Attributes)
            .AsSplitQuery()
            .FirstOrDefaultAsync(conf => conf.CompanyId == companyId);

        if (configurationFromDb == null)
        {
            return [];
        }

        // Patterns are returned ordered by descending Id.
        return configurationFromDb.RestrictionPatterns.MapToDto().OrderByDescending(c => c.Id).ToList();
    }
    public async Task RemovePattern(int id)
    {
        // FirstAsync throws if no pattern has this id.
        var pattern = await _context.WorkTimeScheduleConfigurationElementRestrictionPatterns.FirstAsync(c => c.Id == id);
        _context.WorkTimeScheduleConfigurationElementRestrictionPatterns.Remove(pattern);
    }
    public async Task ReorderConfiguration(List<int> ids, Guid companyId)
    {
        // Elements are loaded and tracked so OrderList can reorder them. A company without a
        // configuration is silently ignored.
        WorkTimeScheduleConfiguration configuration = await _context.WorkTimeScheduleConfigurations
            .Include(c => c.Elements)
            .FirstOrDefaultAsync(conf => conf.CompanyId == companyId);

        if (configuration == null)
        {
            return;
        }

        configuration.Elements.OrderList(ids);
    }
}
