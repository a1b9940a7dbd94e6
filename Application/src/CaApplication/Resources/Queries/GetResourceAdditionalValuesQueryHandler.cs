/*
 * Loads, for the caller's company, the requested resources, each with one entry per additional
 * field defined on its resource type: the field's id, name, owner-visibility flag and permitted
 * role, plus the resource's stored value for that field. The projection runs as one database
 * query. When the current user is under field restrictions, each resource's field list is then
 * narrowed by asking the resource service, field by field, whether the user may see it. Otherwise
 * the unfiltered list is returned.
 */
using Application.Abstractions;
using Application.CaApplication.Resources.DTO;
using Application.Core.Container;
using Domain;
using Domain.Common;
using Domain.TempAbstractions.Messaging;
using Microsoft.EntityFrameworkCore;
using System.Runtime.CompilerServices;

namespace Application.CaApplication.Resources.Queries;

public sealed class GetResourceAdditionalValuesQueryHandler : IQueryHandler<GetResourceAdditionalValuesQuery, List<ResourceAdditionalValuesViewModel>>
{
    private readonly ICurrentUserService currentUserService;
    private readonly IAppDbContext context;
    private readonly IResourceService resourceService;

    public GetResourceAdditionalValuesQueryHandler(ICurrentUserService currentUserService, IAppDbContext context, IResourceService resourceService)
    {
        this.currentUserService = currentUserService;
        this.context = context;
        this.resourceService = resourceService;
    }

    public async Task<Result<List<ResourceAdditionalValuesViewModel>>> Handle(GetResourceAdditionalValuesQuery request, CancellationToken cancellationToken)
    {
        // The company id scopes the query, so resources of other companies are never returned even
        // if their ids are requested.
        Guid companyId = currentUserService.GetCompanyIdOrThrow();

        // Requested ids with no match in the company are silently dropped, so the list can be
        // shorter than the request; a field with no stored value for the resource still gets an
        // entry.
        var list = await context.Resources
            .Where(x => x.CompanyId == companyId)
            .Where(x => request.ResourceIds.Contains(x.Id))
            .Select(x => new ResourceAdditionalValuesViewModel(
                x.Id,
                x.Type.AdditionalResourceFields.Select(t => new AdditionalFieldValueViewModel(
                    t.Id,
                    t.Name,
                    x.AdditionalResourceFieldValues.FirstOrDefault(a => a.FieldId == t.Id).Value,
                    t.ShowToOwner,
                    t.PermittedRoleId
                ))
            )).ToListAsync(cancellationToken);

        if (currentUserService.CheckFieldRestrictions())
        {
            var filteredList = new List<ResourceAdditionalValuesViewModel>(list.Count);

            foreach (var resource in list)
            {
                var filteredValues = await FilterFieldsAsyncEnumerable(resource.Id, resource.Values, cancellationToken)
                    .ToListAsync(cancellationToken);

                // `with` copies the record, replacing only its field list with the visible fields
                // and leaving the other members unchanged.
                filteredList.Add(resource with { Values = filteredValues });
            }

            return Result.Success(filteredList);
        }

        return Result.Success(list);
    }

    private async IAsyncEnumerable<AdditionalFieldValueViewModel> FilterFieldsAsyncEnumerable(int resourceId, IEnumerable<AdditionalFieldValueViewModel> fieldsToFilter, [EnumeratorCancellation] CancellationToken cancellationToken = default)
    {
        foreach (var field in fieldsToFilter)
        {
            // Each field costs its own awaited service call, one after another, so a resource with
            // ten fields makes ten calls.
            if(await resourceService.CanUserSeeAdditionalFieldAsync(field.Id, currentUserService.UserId, currentUserService.GetCompanyIdOrThrow(), resourceId, cancellationToken))
                yield return field;
        }
    }

    public record ResourceTypeRestrictions(int ResourceTypeId, ResourceRestrictionFieldDto[] FieldRestrictions);
}
