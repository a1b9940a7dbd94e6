/*
 * Query with no parameters that returns the calendar configuration brief, offered as one shared
 * instance.
 */
using Domain.Common;
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.CalendarConfigurations.Queries;

public record GetCalendarConfigurationQuery : IQuery<CalendarConfigurationBrief>
{
  /// <summary>
  /// Private, so callers reuse Instance instead of creating new queries.
  /// </summary>
  private GetCalendarConfigurationQuery()
  {
  }

  public static GetCalendarConfigurationQuery Instance { get; } = new GetCalendarConfigurationQuery();
}
