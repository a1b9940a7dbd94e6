/*
 * A MediatR request answered with a DelegationReportView; all three properties are nullable and
 * may be left unset.
 */
using System;
using Domain.Common;
using MediatR;

namespace Application.CaApplication.Delegations.Queries
{
    public class GetDelegationReportQuery : IRequest<DelegationReportView>
    {
        public UnixTimestamp? StartDate { get; set; }
        public UnixTimestamp? EndDate { get; set; }

        public Int32? Id { get; set; }

    }
}
