/*
 * Loads the HR values stored for one user application as DTOs, can add their ERP synchronization
 * status, and keeps only values the request's HR definitions allow. Rows are projected to DTOs in
 * the query. When WithStatus is set, the application's owner is found through the two caches, and
 * each DTO is matched against the owner's HR component values to copy the ERP status and error.
 * Access filtering runs last, in memory, on the enriched array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Application.Abstractions;
using Application.Core.Container;
using Application.Core.Models.Enums;
using Application.Core.Repositories.Calendar;
using Application.Core.Solid.Cache;
using Application.Extensions;
using Domain;
using Domain.Helpers;
using Domain.ToRemove;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.UserApplicationHrValues.Queries.GetUserApplicationHrValues;

public class GetUserApplicationHrValuesQueryHandler
    : IRequestHandler<GetUserApplicationHrValuesQuery,
        ICollection<UserApplicationHrValueDto>>
{
    private readonly IAppDbContext m_context;
    private readonly ICache m_cache;
    private readonly ICacheService<UserApplication, UserApplicationCacheModel> m_userApplicationCache;

    public GetUserApplicationHrValuesQueryHandler(
        IAppDbContext context,
        ICache cache,
        ICacheService<UserApplication, UserApplicationCacheModel> userApplicationCache)
    {
        m_context = context;
        m_cache = cache;
        m_userApplicationCache = userApplicationCache;
    }

    public async Task<ICollection<UserApplicationHrValueDto>> Handle(GetUserApplicationHrValuesQuery request,
        CancellationToken cancellationToken)
    {
        // The projection runs in the database, so only DTO columns are read. The result is
        // materialized into an array because the loop below changes its elements.
        var values = await m_context.UserApplicationHrValues
            .Where(x => x.UserApplicationId == request.UserApplicationId)
            .ProjectToDto()
            .ToArrayAsync(cancellationToken);

        if (request.WithStatus)
        {
            var userApplication = m_userApplicationCache.Find(request.UserApplicationId);
            var ownerUser = m_cache.Find(userApplication.OwnerId);
            foreach (var hrValue in values)
            {
                // A match needs the same component model and parent, and a value equal to the raw
                // value or the dictionary entry's value. The DTO's start date is cut to its
                // calendar day before it is compared.
                var modelWithStatus = ownerUser.HrComponentContactUsers
                    .Where(x => x.HrComponentModelId == hrValue.HrComponentModelId)
                    .SelectMany(x => x.Values)
                    .FirstOrDefault(x =>
                        x.ParentId == hrValue.HrComponentModelParentId &&
                        (x.Value == hrValue.Value || x.HrComponentDictionaryValue?.Value == hrValue.Value) &&
                        x.StartDate == hrValue.StartDate.ToDateTime()?.Date);

                // With no match, both fields stay null, so they are left out of the JSON.
                hrValue.Status = modelWithStatus?.ErpStatus.ConvertToViewEnum();
                hrValue.ErpError = modelWithStatus?.ErpErrorMessage;
            }
        }

        return values
            .Where(x => HasAccess(request, x))
            .ToList();
    }

    /// <summary>
    /// A value with a parent passes only if some definition lists it as a child element with that
    /// same parent. Other values need a top-level definition with their element ID. An empty
    /// definition list hides every value.
    /// </summary>
    private bool HasAccess(GetUserApplicationHrValuesQuery request, UserApplicationHrValueDto value)
    {
        if (value.HrComponentModelParentId.HasValue)
        {
            return request.HrDefinitions.Any(x => x.ChildrenElements.Any(c =>
                c.ElementId == value.HrComponentModelId &&
                c.ParentId == value.HrComponentModelParentId));
        }

        return request.HrDefinitions.Any(x => x.ElementId == value.HrComponentModelId);
    }
}
