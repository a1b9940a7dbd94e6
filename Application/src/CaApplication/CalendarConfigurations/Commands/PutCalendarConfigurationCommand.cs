/*
 * Command to store the calendar configuration and get back its brief; MinimizeHeader may be null.
 */
using Domain.Common;
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.CalendarConfigurations.Commands;

public record PutCalendarConfigurationCommand(bool? MinimizeHeader) : ICommand<CalendarConfigurationBrief>;
