/*
 * Saves the public-API export setting for one HR component and its child components in a single
 * unit of work. Handle upserts the parent's configuration row and works out the effective export
 * flag. It then aligns the rows whose ParentId points at the parent with the requested child list:
 * listed children copy the parent's flag, unlisted ones are switched off rather than deleted, and
 * missing ones are created. All changes are tracked on the context and written by the one
 * SaveChangesAsync call at the end.
 */
using Application.Abstractions;
using Domain.Common;
using Domain.Helpers;
using Domain.TempAbstractions.Messaging;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.HrComponentModelExportConfigurations.Commands;

public sealed class PutHrComponentModelExportConfigurationCommandHandler : ICommandHandler<PutHrComponentModelExportConfigurationCommand>
{
    private readonly IAppDbContext _context;

    public PutHrComponentModelExportConfigurationCommandHandler(IAppDbContext context)
    {
        _context = context;
    }

    public async Task<Result> Handle(PutHrComponentModelExportConfigurationCommand request, CancellationToken cancellationToken)
    {
        // Get existing configuration for this component
        var existingConfiguration = await _context.HrComponentModelExportConfigurations
            .FirstOrDefaultAsync(c => c.HrComponentModelId == request.HrComponentModelId, cancellationToken);

        if (existingConfiguration != null)
        {
            // Update existing configuration
            if (request.AllowExportPublicApi != null)
            {
                existingConfiguration.AllowExportPublicApi = request.AllowExportPublicApi.Value;
            }
        }
        else
        {
            // Create new configuration
            var newConfiguration = new HrComponentModelExportConfiguration
            {
                HrComponentModelId = request.HrComponentModelId,
                AllowExportPublicApi = request.AllowExportPublicApi ?? false
            };
            // A new parent row gets false when no flag is sent and is created without setting
            // ParentId.
            _context.HrComponentModelExportConfigurations.Add(newConfiguration);
        }

        // The effective flag for children is the requested value, else the stored one, else false.
        // Any requested value was already copied onto the existing row above, so the middle term
        // only matters when the request sends null.
        var parentAllow = request.AllowExportPublicApi ?? existingConfiguration?.AllowExportPublicApi ?? false;

        // Get all existing children configurations
        var existingChildren = await _context.HrComponentModelExportConfigurations
            .Where(c => c.ParentId == request.HrComponentModelId)
            .ToListAsync(cancellationToken);

        // Handle children
        if (request.ChildrenIds != null && request.ChildrenIds.Any())
        {
            // Take parent 5 with stored children 7 and 8, ChildrenIds [8, 9] and flag true. Child
            // 8 becomes true, and 7 becomes false but keeps its row. Child 9 is added with
            // ParentId 5 and true.
            var childrenIdsList = request.ChildrenIds.ToList();

            // Update existing children: if in request, use parent's value; if not in request, set to false
            foreach (var child in existingChildren.Where(c => childrenIdsList.Contains(c.HrComponentModelId)).ToList())
            {
                child.AllowExportPublicApi = parentAllow;
            }

            foreach (var child in existingChildren.Where(c => !childrenIdsList.Contains(c.HrComponentModelId)).ToList())
            {
                child.AllowExportPublicApi = false;
            }

            // Add new children (child IDs in request but not in existing list)
            var existingChildIds = existingChildren.Select(c => c.HrComponentModelId).ToHashSet();
            // Except yields distinct ids, so an id repeated in the request creates only one row.
            var newChildrenIds = childrenIdsList.Except(existingChildIds);

            foreach (var childId in newChildrenIds)
            {
                var childConfiguration = new HrComponentModelExportConfiguration
                {
                    HrComponentModelId = childId,
                    ParentId = request.HrComponentModelId,
                    AllowExportPublicApi = parentAllow
                };
                _context.HrComponentModelExportConfigurations.Add(childConfiguration);
            }
        }
        else
        {
            // No children in request: set all existing children to false
            foreach (var child in existingChildren)
            {
                child.AllowExportPublicApi = false;
            }
        }

        await _context.SaveChangesAsync(cancellationToken);

        return Result.Success();
    }
}
