/*
 * Bundles a company's user work schedules for import into one immutable command record.
 */
using Application.CaApplication.Common.Interfaces;
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.PatternPeriods.Commands.ScheduleSynchronization;

/// <summary>
/// Both flags default to false, so callers may omit them; record equality compares the schedules
/// array by reference.
/// </summary>
public sealed record ImportSchedulesCommand(
    Guid CompanyId,
    UserWorkScheduleImportModel[] UserWorkSchedules,
    bool IsInnerChange = false,
    bool ShouldCheckUserAndRcpAccounts = false)
    : ICommand, ISecureLoggingBehaviour;
