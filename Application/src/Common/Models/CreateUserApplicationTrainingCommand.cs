/*
 * Parameterless MediatR command that returns no result.
 */
using MediatR;

namespace Application.Common.Models;

public sealed record CreateUserApplicationTrainingCommand : IRequest;
