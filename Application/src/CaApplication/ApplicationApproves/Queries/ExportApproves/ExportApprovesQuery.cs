using Domain.Common;
using MediatR;

namespace Application.CaApplication.ApplicationApproves.Queries.ExportApproves;

/// <summary>
/// The decisions the signed-in user took on applications, optionally within a decision date range,
/// as a CSV file.
/// </summary>
public class ExportApprovesQuery : IRequest<ExportApprovesFile>
{
    public UnixTimestamp? StartDate { get; set; }
    public UnixTimestamp? EndDate { get; set; }
}
