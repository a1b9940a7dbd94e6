/*
 * Reads a single resource log entry of the caller's company and shapes it into an anonymous
 * object, which is returned as plain object. The entry carries the operation type and date, the
 * first names of its creator and owner, the quantity, and the resource values stored with the log.
 * Additional field values are decoded from the stored composite only when it is not null.
 */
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

        // The filter pairs the log id with the company id, so another company's log is reported as
        // not found. SingleOrDefaultAsync throws if more than one row matches.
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
                // The log is a snapshot with no link to the resource, so the resource's data is read
                // from the values copied at the time of the operation.
                x.ResourceName,
                GroupName = x.ResourceGroupName,
                x.UniquePhysicalId,
                Details = x.ResourceDetails,
                ResourceQuantity = x.Quantity,
                ValueAmount = x.NetBookValue,
                x.AmortizationMethod,
                AmortizationPercentage = x.AnnualAmortizationRate,
                OriginalValueNetAmount = x.InitialValue,
                x.TechnicalCondition,
                x.WithdrawalReason,
                AdditionalValues = x.AdditionalValuesComposite == null ? null : x.GetAdditionalResourceFieldValues()
            })
            .SingleOrDefaultAsync(cancellationToken);

        // The result is typed as object because the projected shape is anonymous.
        return log is null
            ? Result<object>.Failure(["Log not found."], HttpStatusCode.NotFound)
            : Result.Success<object>(log);
    }
}
