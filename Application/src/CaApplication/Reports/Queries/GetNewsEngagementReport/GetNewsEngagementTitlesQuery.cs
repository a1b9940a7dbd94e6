/*
 * Asks for the news titles of the current company, optionally limited to a time window.
 */
using System.Collections.Generic;
using Domain.Common;
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.Reports.Queries.GetNewsEngagementReport
{
    public sealed class GetNewsEngagementTitlesQuery : IQuery<List<string>>
    {
        public UnixTimestamp? StartDate { get; set; }
        public UnixTimestamp? EndDate { get; set; }
    }
}
