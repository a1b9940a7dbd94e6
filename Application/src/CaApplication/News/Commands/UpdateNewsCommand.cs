/*
 * Defines an immutable MediatR request pairing a news id with a NewsResource, answered by
 * Result<int>.
 */
using Application.CaApplication.Common.Interfaces;
using Application.CaWebAPI;
using Application.CaWebAPI.Resources;

using Domain.Common;

using MediatR;

namespace Application.CaApplication.News.Commands;

/// <summary>
/// As a record, equality compares Id and Model by value rather than by reference.
/// </summary>
public sealed record UpdateNewsCommand(int Id, NewsResource Model)
    : IRequest<Result<int>>, ISecureLoggingBehaviour;
