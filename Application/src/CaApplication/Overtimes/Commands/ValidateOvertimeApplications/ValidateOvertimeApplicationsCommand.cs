/*
 * A MediatR request with no response value; the required modifier forces every creator to set both
 * the start time and the company id.
 */
using System;
using MediatR;

namespace Application.CaApplication.Overtimes.Commands.ValidateOvertimeApplications;

public class ValidateOvertimeApplicationsCommand : IRequest
{
    public required DateTime StartFrom { get; set; }
    public required Guid CompanyId { get; set; }
}
