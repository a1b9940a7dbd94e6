/*
 * A parameterless command reachable only through the shared Instance, since its constructor is
 * private, and marked to skip the logging behaviour.
 */
using Application.CaApplication.Common.Interfaces;
using MediatR;

namespace Application.CaApplication.News.Commands
{
    public sealed record UpdateNewsStatusesCommand : IRequest, ISkipLoggingBehaviour
    {
        private UpdateNewsStatusesCommand()
        {
        }

        private static readonly UpdateNewsStatusesCommand DefaultInstance = new();

        public static readonly UpdateNewsStatusesCommand Instance = DefaultInstance;
    }
}
