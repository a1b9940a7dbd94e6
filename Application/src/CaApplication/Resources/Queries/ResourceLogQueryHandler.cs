/*
 * Serves the current company's resource log to a DevExtreme data grid. The logs are filtered by
 * company and projected into flat rows carrying related display names. DataSourceLoader then
 * applies the request's load options, such as filtering, sorting and paging, on top of that query.
 */
using Application.Abstractions;
using Domain;
using Domain.Common;
using DevExtreme.AspNet.Data;
using DevExtreme.AspNet.Data.ResponseModel;
using Domain.TempAbstractions.Messaging;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.Resources.Queries;

public sealed class ResourceLogQueryHandler : IQueryHandler<ResourceLogQuery, LoadResult>
{
    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;

    public ResourceLogQueryHandler(IAppDbContext context, ICurrentUserService currentUserService)
    {
        _context = context;
        _currentUserService = currentUserService;
    }

    public async Task<Result<LoadResult>> Handle(ResourceLogQuery request, CancellationToken cancellationToken)
    {
        var companyId = _currentUserService.GetCompanyIdOrThrow();

        // The anonymous type's property names are the field names the grid sees, so transferor and
        // owner names are renamed to avoid clashing with the creator's DisplayName. Group is the
        // name of the owner's first membership flagged Worker or WorkerErp, or null if none is
        // flagged.
        return Result.Success(await DataSourceLoader.LoadAsync(_context.ResourceLogs.AsNoTracking().Where(x => x.CompanyId == companyId)
            .Select(x => new
            {
                x.Id,
                x.OperationType,
                x.OperationDate,
                x.ResourceName,
                x.ResourceDetails,
                x.Quantity,
                x.UniquePhysicalId,
                x.CreatorId,
                x.Creator.DisplayName,
                x.TransferorId,
                TransferorDisplayName = x.Transferor.DisplayName,
                x.OwnerId,
                OwnerDisplayName = x.Owner.DisplayName,
                Group = x.Owner.Groups.FirstOrDefault(g => g.Worker || g.WorkerErp).Group.Name,
                x.UserQuantity,
                x.ReturnDate,
                GroupName = x.ResourceGroupName
            }), request.LoadOptions, cancellationToken));
    }
}
