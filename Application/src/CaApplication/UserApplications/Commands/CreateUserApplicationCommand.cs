/*
 * MediatR request carrying a user application resource, answered with a Result holding a list of
 * created-application view models.
 */
using Domain.Common;
using MediatR;

using Application.CaApplication.Common.Interfaces;
using Application.Controllers.Resources;
using Application.Controllers.ViewModels;
#nullable enable
namespace Application.CaApplication.UserApplications.Commands;

/// <summary>
/// As a positional record, two commands compare equal when their Model values do.
/// </summary>
public sealed record CreateUserApplicationCommand(
    CreateUserApplicationResource Model) : IRequest<Result<List<AfterCreateUserApplication>>>, ISecureLoggingBehaviour;
