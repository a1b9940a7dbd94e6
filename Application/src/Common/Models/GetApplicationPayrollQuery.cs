/*
 * Parameterless query returning a list of ApplicationPayrollViewModel items.
 */
using MediatR;

namespace Application.Common.Models;

public sealed record GetApplicationPayrollQuery : IRequest<List<ApplicationPayrollViewModel>>;
