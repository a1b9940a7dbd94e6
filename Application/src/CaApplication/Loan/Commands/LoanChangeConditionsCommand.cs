/*
 * Command pairing a user application id with a loan DTO, yielding no result.
 */
using Domain.TempAbstractions.Messaging;
using Domain.Dto;
using Domain.Common;

namespace Application.CaApplication.Loan.Commands;

public sealed record LoanChangeConditionsCommand(int UserApplicationId, LoanDto Model) : ICommand;
