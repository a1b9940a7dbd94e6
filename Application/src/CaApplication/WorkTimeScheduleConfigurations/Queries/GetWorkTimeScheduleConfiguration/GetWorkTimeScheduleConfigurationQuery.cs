/*
 * Builds the current company's work-time schedule configuration as a tree of brief objects, and
 * creates a default one first when the company has none. The main query projects the configuration
 * in one database round trip. Its elements are sorted by Order and then Id, and each carries only
 * requester-source roles and dictionary values sorted by Value. After that projection, a second
 * query loads the referenced HR components so that each element's AllowQuickDictElementAdd can be
 * set.
 */
using System.Data;
using Application.Abstractions;
using Application.CaApplication.WorkTimeScheduleConfigurations.Commands.CreateWorkTimeScheduleConfiguration;
using Domain.ApplicationModel;
using Domain.Helpers;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.WorkTimeScheduleConfigurations.Queries.GetWorkTimeScheduleConfiguration;

public record GetWorkTimeScheduleConfigurationQuery : IRequest<WorkTimeScheduleConfigurationBrief>;

public class GetWorkTimeScheduleConfigurationQueryHandler(IAppDbContext context, ICurrentUserService currentUserService, ISender mediator) : IRequestHandler<GetWorkTimeScheduleConfigurationQuery, WorkTimeScheduleConfigurationBrief>
{
    private readonly IAppDbContext _context = context;
    private readonly ICurrentUserService _currentUserService = currentUserService;
    private readonly ISender _mediator = mediator;

    public async Task<WorkTimeScheduleConfigurationBrief> Handle(GetWorkTimeScheduleConfigurationQuery request, CancellationToken cancellationToken)
    {
        // Every read below is keyed by this company id, so a user without a company gets
        // NoNullAllowedException instead of an unscoped result.
        var companyId = _currentUserService.CompanyId ?? throw new NoNullAllowedException("CompanyId is null");
        // Runs without change tracking because the result is only mapped to brief objects and
        // never saved back.
        var configuration = await _context.WorkTimeScheduleConfigurations
            .AsNoTracking()
            .Where(x => x.CompanyId == companyId)
            .Select(x => new WorkTimeScheduleConfigurationBrief
            {
                Id = x.Id,
                CardReaderDefaultValueId = x.CardReaderDefaultValueId,
                CardReaderDefaultValueParentId = x.CardReaderDefaultValueParentId,
                Elements = x.Elements.OrderBy(c => c.Order).ThenBy(c => c.Id).Select(el => new WorkTimeScheduleConfigurationElementBrief
                {
                    Id = el.Id,
                    TimeValidate = el.TimeValidate,
                    ElementId = el.ElementId,
                    ParentId = el.ParentId,
                    ElementName = el.Element.Name,
                    Optional = el.Optional,
                    ValueType = el.Element.ValueType,
                    DefaultValueElementId = el.DefaultValueElementId,
                    DefaultValueParentId = el.DefaultValueParentId,
                    Roles = el.Element.Roles.Where(r => r.Source == ApplicationRoleHrComponentModelSource.Requester).Select(r => new WorkTimeScheduleConfigurationRoleBrief
                    {
                        Id = r.ApplicationRoleId,
                        Source = r.Source
                    }).ToList(),
                    DictionaryValues = el.Element.HrComponentDictionary.Values.Select(d => new WorkTimeScheduleConfigurationDictionaryValueBrief
                    {
                        Id = d.Id,
                        Value = d.Value,
                        Hide = d.Hide,
                        ElementShortcut = d.ElementShortcut,
                        ErpId = d.ErpId,
                        Description = d.Description
                    }).OrderBy(o => o.Value).ToList()
                }).ToList()
            })
            .FirstOrDefaultAsync(cancellationToken);

        if (configuration == null)
        {
            // The create command must store a configuration for this same company, otherwise the
            // recursive call below finds none again and repeats.
            await _mediator.Send(new CreateWorkTimeScheduleConfigurationCommand(), cancellationToken);
            return await Handle(new GetWorkTimeScheduleConfigurationQuery(), cancellationToken);
        }
        
        // Each element contributes exactly one id, so this yields the same sequence as selecting
        // ElementId; repeated ids just repeat in the IN list.
        var hrComponentsToFind = configuration.Elements.SelectMany(x => new[] { x.ElementId });
        var hrComponentElements = await _context.HrComponents.AsNoTracking()
           .Where(x => hrComponentsToFind.Contains(x.Id)).ToListAsync(cancellationToken);

        foreach (var elementConfig in configuration.Elements)
        {
            // An element whose HR component was not returned gets false rather than null.
            elementConfig.AllowQuickDictElementAdd = hrComponentElements.FirstOrDefault(x => x.Id == elementConfig.ElementId)
                ?.AllowQuickDictElementAdd ?? false;
        }

        return configuration;
    }
}

public class WorkTimeScheduleConfigurationBrief
{
    public int Id { get; set; }
    public int? CardReaderDefaultValueId { get; set; }
    public int? CardReaderDefaultValueParentId { get; set; }
    /// <summary>
    /// Init-only, so the list object is fixed once the object is built, though its contents can
    /// still change.
    /// </summary>
    public List<WorkTimeScheduleConfigurationElementBrief> Elements { get; init; } = new();
}

public class WorkTimeScheduleConfigurationDictionaryValueBrief
{
    public int Id { get; set; }
    public string Value { get; set; } = null!;
    public string? ElementShortcut { get; set; }
    public bool Hide { get; set; }
    public int? ErpId { get; set; }
    public string? Description { get; set; } = null!;
}
