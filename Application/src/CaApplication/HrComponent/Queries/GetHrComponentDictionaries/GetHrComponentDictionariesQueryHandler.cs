/*
 * Lists the current user's company's HR components whose value type is Slownik and that are linked
 * to a dictionary, as flat rows. Handle projects the matching components, sorted by name, in one
 * database query. It then expands them in memory: an Element gives one row without a parent, an
 * EmbededFields component gives one row per parent group, and any other type gives none. The rows
 * are finally sorted by parent name, then by name.
 */
using System.Data;
using Application.Abstractions;
using Domain;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.HrComponent.Queries.GetHrComponentDictionaries;

public class GetHrComponentDictionariesQueryHandler : IRequestHandler<GetHrComponentDictionariesQuery, IEnumerable<HrComponentDictionaryBrief>>
{
    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;

    public GetHrComponentDictionariesQueryHandler(IAppDbContext context, ICurrentUserService currentUserService)
    {
        _context = context;
        _currentUserService = currentUserService;
    }

    public async Task<IEnumerable<HrComponentDictionaryBrief>> Handle(GetHrComponentDictionariesQuery request, CancellationToken cancellationToken)
    {
        // Without a company id the query fails with NoNullAllowedException rather than filtering
        // on null.
        var companyId = _currentUserService.CompanyId ?? throw new NoNullAllowedException("Company id is null;");
        var result = await _context.HrComponents
            .Where(x => x.CompanyId == companyId && x.ValueType == Domain.Hr.ComponentValueType.Slownik && x.HrComponentDictionaryId != null)
            .Select(x => new
            {
                x.Id,
                Type = x.Type,
                x.Name,
                Values = x.HrComponentDictionary != null ? x.HrComponentDictionary.Values.Select(val => new HrComponentDictionaryValueBrief{ Id = val.Id, Value = val.Value }) : null,
                Parents = x.Parents.Select(p => new HrComponentDictionaryValueBrief { Id = p.GroupedElement.Id, Value = p.GroupedElement.Name })
            })
            .OrderBy(x => x.Name)
            .ToListAsync(cancellationToken);

        List<HrComponentDictionaryBrief> res = new();
        foreach (var component in result)
        {
            // Example: an EmbededFields component in groups A and B yields two rows with the same
            // Id, one per ParentId. With no parents it yields nothing.
            if (component.Type == HrComponentType.Element)
                res.Add(new() { Id = component.Id, Name = component.Name });
            else if (component.Type == HrComponentType.EmbededFields && component.Parents.Any())
            {
                foreach (var group in component.Parents!)
                {
                    res.Add(new HrComponentDictionaryBrief { Id = component.Id, Name = component.Name, ParentId = group.Id, ParentName = group.Value });
                }
            }    
        }

        // Element rows have a null ParentName, which the default string comparer sorts before any
        // text, so they come first.
        return res.OrderBy(x => x.ParentName).ThenBy(x => x.Name);
    }
}
