/*
 * Command carrying imported rows of pattern-period hour changes for schedules, answered with an
 * import report.
 */
using Application.CaApplication.Common.Models;
using Application.Controllers.Resources;
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.PatternPeriods;

public sealed record ChangeSchedulesExcelCommand(List<PatternPeriodChangeHoursImportModel> Data)
    : ICommand<ImportReportModel>;
