/*
 * Describes a MediatR request for the calendar table of one year and month, which a handler
 * answers with a TableQueryResult; it carries an optional filter and optional permission flags.
 */
using Application.Controllers.Resources;
using MediatR;

namespace Application.CaApplication.Calendar.Queries;

public class GetCalendarTableQuery : IRequest<TableQueryResult>
{
    public int Year { get; set; }
    public int Month { get; set; }
    public TableFilter? Filter { get; set; }
    public TablePermissionSource? Permissions { get; set; }
}

/// <summary>
/// Each flag is a plain boolean that stays false unless the caller sets it.
/// </summary>
public class TablePermissionSource
{
    public bool CanCalendarTableAllSchedules { get; set; }
    public bool CanCalendarTableDepartmentSchedules { get; set; }
    public bool CanCalendarTableAdminView { get; set; }

    public bool CanApplicationAccept { get; set; }
    public bool CanApplicationAcceptForce { get; set; }
    public bool CanApplicationAcceptForceAdmin { get; set; }
    public bool CanApplicationRemovedFromErp { get; set; }
}
