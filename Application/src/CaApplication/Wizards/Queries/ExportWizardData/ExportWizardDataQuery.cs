/*
 * Requests the export item list for the company given by CompanyId; the request is marked
 * Authorize.
 */
using MediatR;
using Microsoft.AspNetCore.Authorization;

namespace Application.CaApplication.Wizards.Queries.ExportWizardData;

[Authorize]
public class ExportWizardDataQuery : IRequest<List<ExportWizardDataItem>>
{
    public Guid CompanyId { get; set; }
}
