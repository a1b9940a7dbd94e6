/*
 * MediatR request that returns a collection of UserApplicationBrief items and carries optional
 * filter values: start and end dates as strings, a user id, three nullable flags and a nullable
 * company id.
 */
using System;
using System.Collections.Generic;

namespace Application.CaApplication.UserApplications.Queries.GetUserApplications
{
    public class GetUserApplicationsQuery : MediatR.IRequest<ICollection<UserApplicationBrief>>
    {
        public string FilterStartDate { get; set; }
        public string FilterEndDate { get; set; }
        public string FilterUserId { get; set; }
        public bool? FilterWorkTimeConflict { get; set; }
        public bool? FilterDelegation { get; set; }
        public bool? FilterIgnoreRejected { get; set; }
        public Guid? CompanyId { get; set; }
    }
}
