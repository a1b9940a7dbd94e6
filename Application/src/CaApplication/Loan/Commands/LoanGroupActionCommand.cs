/*
 * Command applying one action to many loans by id, returning per-item errors.
 */
using System.Collections.Generic;
using Application.CaApplication.Loan.Dto;
using Domain.Enums;
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.Loan.Commands;

/// <summary>
/// Confirmation time is optional, null by default.
/// </summary>
public sealed record LoanGroupActionCommand(LoanGroupAction Action, int[] Ids, DateTime? ConfirmationDateTimeForGroupOperations = null)
    : ICommand<List<LoanGroupActionErrorItem>>;
