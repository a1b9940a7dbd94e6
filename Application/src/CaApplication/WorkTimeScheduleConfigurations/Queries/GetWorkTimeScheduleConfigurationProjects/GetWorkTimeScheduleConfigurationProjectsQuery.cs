/*
 * Returns the visible values of the first configured element of the current company, used as its
 * project list. The first element is the one with the lowest Order. An empty list comes back when
 * there is no configuration, no element, or no matching HR component. Unlike the full
 * configuration query, this one never creates a configuration.
 */
using System.Data;
using Application.Abstractions;
using Domain.Helpers;
using MediatR;
using Microsoft.EntityFrameworkCore;
using DictionaryModel = Domain.HrComponentDictionaryValue;

namespace Application.CaApplication.WorkTimeScheduleConfigurations.Queries.GetWorkTimeScheduleConfigurationProjects;

public record GetWorkTimeScheduleConfigurationProjectsQuery : IRequest<IEnumerable<ProjectBrief>>;

public class GetWorkTimeScheduleConfigurationProjectsQueryHandler(IAppDbContext context, ICurrentUserService currentUserService) 
    : IRequestHandler<GetWorkTimeScheduleConfigurationProjectsQuery, IEnumerable<ProjectBrief>>
{
    private readonly IAppDbContext _context = context;
    private readonly ICurrentUserService _currentUserService = currentUserService;

    public async Task<IEnumerable<ProjectBrief>> Handle(GetWorkTimeScheduleConfigurationProjectsQuery request, CancellationToken cancellationToken)
    {
        var companyId = _currentUserService.CompanyId ?? throw new NoNullAllowedException("CompanyId is null");
        // The company filter is written after the projection so it can use CompanyId, which the
        // anonymous type carries for that purpose.
        var projectsElement = await _context.WorkTimeScheduleConfigurations
            .Select(x => new { x.CompanyId, Elements = x.Elements.OrderBy(el => el.Order).Select(el => new { el.ElementId }).ToList() })
            .FirstOrDefaultAsync(x => x.CompanyId == companyId, cancellationToken);

        var project = projectsElement?.Elements.FirstOrDefault();
        
        if(projectsElement is null || project is null)
            return new List<ProjectBrief>();
            
        // Hidden dictionary values are left out, and the result is null when no HR component has
        // the element's id.
        var projectElements = await _context.HrComponents.Where(hr => hr.Id == project.ElementId).Select(hr => hr.HrComponentDictionary.Values.Where(val => !val.Hide).Select(val => new ProjectBrief { Id = val.Id, Value = val.Value })
            ).FirstOrDefaultAsync(cancellationToken);

        if (projectElements is null)
            return new List<ProjectBrief>();
        
        // Sorting happens in memory after the database query, using the ordering helper from
        // Domain.Helpers.
        return projectElements.OrderByPolishCulture(x => x.Value);
    }
}

public class ProjectBrief
{
    public int Id { get; set; }
    public string? Value { get; set; }
}
