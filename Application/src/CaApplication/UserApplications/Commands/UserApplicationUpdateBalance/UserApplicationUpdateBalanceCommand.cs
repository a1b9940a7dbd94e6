/*
 * Request to update the balance tied to one user application.
 */
using MediatR;

namespace Application.CaApplication.UserApplications.Commands.UserApplicationUpdateBalance;

public record UserApplicationUpdateBalanceCommand(int UserApplicationId) : IRequest;
