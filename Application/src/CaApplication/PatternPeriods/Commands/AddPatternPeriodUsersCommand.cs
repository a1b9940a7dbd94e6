/*
 * Declares a sealed positional record implementing ICommand whose only payload is a
 * PatternPeriodAddUserModel.
 */
using Domain.TempAbstractions.Messaging;
using Application.Controllers.Resources;

namespace Application.CaApplication.PatternPeriods.Commands;

public sealed record AddPatternPeriodUsersCommand(PatternPeriodAddUserModel Model) : ICommand;
