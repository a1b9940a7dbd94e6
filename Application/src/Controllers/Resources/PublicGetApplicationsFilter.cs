/*
 * Filter for listing applications, with optional paging, optional date bounds, and collections of
 * user ids, applications, statuses and synchronization statuses.
 */
using System.Collections.Generic;
using Domain.Common;
using Domain.Enums;

namespace Application.Controllers.Resources;

public class PublicGetApplicationsFilter
{
    /// <summary>
    /// Page and Size are nullable, so a caller may leave paging unset.
    /// </summary>
    public int?                           Page                { get; set; }
    public int?                           Size                { get; set; }
    public UnixTimestamp?                 StartDate           { get; set; }
    public UnixTimestamp?                 EndDate             { get; set; }
    public UnixTimestamp?                 CreatedDate         { get; set; }
    /// <summary>
    /// Each collection defaults to empty, not null.
    /// </summary>
    public ICollection<string>             UserIds             { get; set; } = [];
    public List<string>                   Applications        { get; set; } = [];
    public ICollection<ApplicationStatus> Statuses { get; set; } = [];
    public ICollection<ErpStatus> SynchronizationStatuses { get; set; } = [];
}
