/*
 * Lists the HR component definitions of the current user's company that are flagged for export
 * through the public API. It fails with 400 when the current user has no company. Otherwise it
 * runs a single projected database query and returns the rows, including an empty list, as
 * success.
 */
using Application.Abstractions;
using Domain.Helpers;
using Domain.TempAbstractions.Messaging;
using Microsoft.EntityFrameworkCore;
using Domain.Common;
using System.Net;
using System.Text.Json.Serialization;

namespace Application.CaApplication.Public.Queries.GetHrComponentDefinitions;

public class PublicApiGetHrComponentDefinitionsQueryHandler(IAppDbContext context, ICurrentUserService currentUserService)
    : IQueryHandler<PublicApiGetHrComponentDefinitionsQuery, List<PublicHrComponentDefinitionBrief>> {
    public async Task<Result<List<PublicHrComponentDefinitionBrief>>> Handle(
        PublicApiGetHrComponentDefinitionsQuery request, CancellationToken cancellationToken) {

        Guid? companyId = currentUserService.CompanyId;
        if (companyId == null) {
            // Returns early, so no database query runs without a company.
            return (Result<List<PublicHrComponentDefinitionBrief>>)Result.Failure("Company not found.", HttpStatusCode.BadRequest);
        }

        // The Select projection lets EF Core translate the HrComponentModel navigation into the
        // SQL query itself, so no Include is needed and only these columns are read. Id comes from
        // the component model, while ParentId comes from the export configuration row.
        List<PublicHrComponentDefinitionBrief> definitions = await context.HrComponentModelExportConfigurations
            .Where(c => c.HrComponentModel.CompanyId == companyId.Value && c.AllowExportPublicApi)
            .Select(c => new PublicHrComponentDefinitionBrief {
                Id = c.HrComponentModelId,
                Name = c.HrComponentModel.Name,
                Description = c.HrComponentModel.Description,
                ParentId = c.ParentId,
                Type = c.HrComponentModel.Type,
                ValueType = c.HrComponentModel.ValueType,
            })
            .ToListAsync(cancellationToken);
        
        return Result.Success(definitions);
    }
}

public class PublicHrComponentDefinitionBrief {
    public int Id { get; set; }
    public string? Name { get; set; }
    public string? Description { get; set; }
    public int? ParentId { get; set; }
    public Domain.HrComponentType Type { get; set; }
    public Domain.Hr.ComponentValueType ValueType { get; set; }
}
