
/*
 * Immutable positional record that bundles an application, user, start date and period model.
 */
namespace Application.Controllers.Resources;

public sealed record PeriodDaysCountRequest(int ApplicationId, string UserId, DateOnly StartDate, PeriodApplicationModel Period);
