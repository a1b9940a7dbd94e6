/*
 * One acceptance history entry: when it happened, by which user and optional role, the status
 * reached, a note, and the ToAdd flag.
 */
using System;
using Domain.Enums;

namespace Application.Core.Repositories.Calendar;

public class AcceptanceHistoryCacheModel
{
    public DateTime DateTime { get; set; }
    public string UserId { get; set; }
    public int? RoleId { get; set; }
    public ApplicationStatus Status { get; set; }
    public string Note { get; set; }
    public bool ToAdd { get; set; }
}
