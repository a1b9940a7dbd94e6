/*
 * MediatR request carrying an application resource, answered with an integer Result.
 */
using Application.Controllers.Resources;
using Domain.Common;
using MediatR;

namespace Application.CaApplication.Applications.Commands;

/// <summary>
/// The cancellation flag defaults to false when omitted.
/// </summary>
public sealed record CreateApplicationCommand(
    ApplicationResource ApplicationResource,
    bool CancellationApplication = false) : IRequest<Result<int>>;
