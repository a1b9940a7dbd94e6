/*
 * Immutable record pairing imported user work schedules with an optional last-synchronization
 * time.
 */
namespace Application.CaApplication.PatternPeriods.Commands.ScheduleSynchronization;

public sealed record KipSchedulesImportModel(UserWorkScheduleImportModel[] UserWorkScheduleImportModel, DateTime? LastSynchronizationTime);
