/*
 * Command naming one user application whose substitution request is updated.
 */
using MediatR;

namespace Application.Common.Models;

public sealed record UpdateSubstitutionRequestCommand(int UserApplicationId) : IRequest;
