/*
 * MediatR request holding two integers, Src and Dest, whose handler returns an int.
 */
using MediatR;

namespace Application.CaApplication.WorkTimes.Commands.MergeWorkTime
{
    public record MergeWorkTimeCommand(int Src, int Dest) : IRequest<int>;
}
