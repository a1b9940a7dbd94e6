/*
 * Carries the Unix-timestamp window whose failed pattern assignments the handler resets.
 */
using Domain.Common;
using MediatR;

namespace Application.CaApplication.PatternPeriods.Commands.ResendPatternsToErp;

public class ResendPatternsToErpCommand : IRequest
{
    public UnixTimestamp StartDate { get; set; }
    public UnixTimestamp EndDate { get; set; }
}
