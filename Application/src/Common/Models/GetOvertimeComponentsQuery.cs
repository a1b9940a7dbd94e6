/*
 * Parameterless query returning one OvertimeComponentsViewModel.
 */
using MediatR;

namespace Application.Common.Models;

public sealed record GetOvertimeComponentsQuery : IRequest<OvertimeComponentsViewModel>;
