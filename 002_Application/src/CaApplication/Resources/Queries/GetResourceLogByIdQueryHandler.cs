using System.Net;
using Application.Abstractions;
using Domain.Common;
using Domain.Dto;
using Domain.Enums;
using Domain.TempAbstractions.Messaging;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.Resources.Queries;

public sealed class GetResourceLogByIdQueryHandler(IAppDbContext context, ICurrentUserService currentUserService) : IQueryHandler<GetResourceLogByIdQuery, object>
{
    public async Task<Result<object>> Handle(GetResourceLogByIdQuery request,
        CancellationToken cancellationToken)
    {
        var companyId = currentUserService.GetCompanyIdOrThrow();

        // The company filter keeps logs of other companies invisible; they come back as NotFound.
        var log = await context.ResourceLogs
            .Where(x => x.Id == request.LogId && x.CompanyId == companyId)
            .Select(x => new
            {
                x.Id,
                x.OperationType,
                x.OperationDate,
                CurrentUserName = x.Creator.FirstName,
                TargetUserName = x.Owner.FirstName,
                x.Quantity,
                ResourceId = x.Resource.Id,
                ResourceName = x.Resource.Type.Name,
                GroupName = x.Resource.Type.Group.Name,
                x.Resource.UniquePhysicalId,
                x.Resource.Type.Responsibility,
                x.Resource.Details,
                x.Resource.LegalBasis,
                ResourceQuantity = x.Resource.Quantity,
                x.Resource.PutIntoInventoryDate,
                x.Resource.Producer,
                x.Resource.WarrantyExpirationDate,
                x.Resource.LastPreventiveMaintenanceNote,
                x.Resource.ValueAmount,
                x.Resource.AmortizationMethod,
                x.Resource.AmortizationPercentage,
                x.Resource.OriginalValueNetAmount,
                ResourceCreatedAt = x.Resource.CreatedAt,
                x.Resource.TechnicalCondition,
                x.Resource.WithdrawalReason,
                AdditionalValues = x.AdditionalValues
                    .Select(x =>
                        new AdditionalResourceValueDto(x.GroupName.Name, x.GroupName.Description,
                            x.Value))
            })
            .SingleOrDefaultAsync(cancellationToken);

        return log is null
            ? Result<object>.Failure(["Log not found."], HttpStatusCode.NotFound)
            : Result.Success<object>(log);
    }
}
