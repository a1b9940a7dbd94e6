/*
 * Finds the ids of the company's HR components used to read a user's work place. The parent is the
 * work-contract component, found by _workContract or else by _workContractAlt; the element is the
 * _workPlace component. If either lookup fails, it logs an error and returns an empty
 * ElementParentPair.
 */
using Application.Core.Models;
using Domain.Common;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Infrastructure.Repositories;

internal sealed partial class CalendarRepository
{
    private async Task<ElementParentPair> GetElementIdsForWorkPlace(Guid companyId)
    {
        var workContract = await _context.HrComponents.AsNoTracking()
            .Select(x => new { x.Id, x.CompanyId, x.Name })
            .FirstOrDefaultAsync(x => x.CompanyId == companyId && x.Name == _workContract);
        if (workContract is null)
        {
            workContract = await _context.HrComponents.AsNoTracking()
                .Select(x => new { x.Id, x.CompanyId, x.Name })
                .FirstOrDefaultAsync(x => x.CompanyId == companyId && x.Name == _workContractAlt);

            if (workContract?.Name is null)
            {
                _logger.LogError("Element with name {_name} or {_name1} not found", _workContract, _workContractAlt);
                return new ElementParentPair();
            }
        }

        // The projection keeps Id, CompanyId and Name. Only Id reaches the result; the other two
        // serve the filter and the not-found check.
        var workPlace = await _context.HrComponents.AsNoTracking()
            .Select(x => new { x.Id, x.CompanyId, x.Name })
            .FirstOrDefaultAsync(x => x.CompanyId == companyId && x.Name == _workPlace);

        if (workPlace?.Name is null)
        {
            _logger.LogError("Element with name {_name} not found", _workPlace);
            return new ElementParentPair();
        }

        return new ElementParentPair
        {
            ElementId = workPlace.Id,
            ElementParentId = workContract.Id,
        };
    }
}
