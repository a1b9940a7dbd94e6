/*
 * A MediatR request for the WorkTimeEndBrief items of one user in one company within a start and
 * end date.
 */
using System;
using System.Collections.Generic;

using MediatR;

using Domain.Common;

namespace Application.CaApplication.WorkTimes.Queries.GetWorkTimes
{
    public class GetWorkTimeEndQuery : IRequest<ICollection<WorkTimeEndBrief>>
    {
        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        /// <summary>
        /// filter must contains userId
        /// </summary>
        public string UserId { get; set; }

        public Guid CompanyId { get; set; }
    }
}
