/*
 * Outcome of a work-time update, splitting WorkTime records into updated and added lists that both
 * start empty.
 */
using System.Collections.Generic;
using Domain;

namespace Application.Core.Repositories.Delegation;

public partial class DelegationUpdateWorkTimesResult
{
    public List<WorkTime> Updated { get; set; } = new();

    public List<WorkTime> Added { get; set; } = new();
}
