/*
 * Command naming one user application whose payroll-deduction flag is updated.
 */
using MediatR;

namespace Application.Common.Models;

public sealed record UpdateUserApplicationIsPayrollDeductionCommand(int UserApplicationId) : IRequest;
