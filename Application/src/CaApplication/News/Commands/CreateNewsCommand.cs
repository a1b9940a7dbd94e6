/*
 * MediatR request carrying a NewsResource, answered with a Result wrapping an int, and tagged with
 * ISecureLoggingBehaviour.
 */
using Application.CaApplication.Common.Interfaces;
using Application.CaWebAPI.Resources;
using Domain.Common;
using MediatR;

namespace Application.CaApplication.News.Commands;

public sealed record CreateNewsCommand(NewsResource Model) : IRequest<Result<int>>, ISecureLoggingBehaviour;
