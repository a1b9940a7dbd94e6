/*
 * A MediatR request carrying a single integer report identifier.
 */
using MediatR;

namespace Application.CaApplication.Reports.Commands.DeleteReport
{
    /// <summary>
    /// Non-generic IRequest means its handler returns no result value.
    /// </summary>
    public record DeleteReportCommand(int Id) : IRequest;
}
