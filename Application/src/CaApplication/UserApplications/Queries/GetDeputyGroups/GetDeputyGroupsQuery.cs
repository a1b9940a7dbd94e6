/*
 * Query carrying an application ID and a deputy ID, answered with a collection of user group
 * briefs.
 */
using Application.CaApplication.Groups.Queries.GetUserGroups;
using Domain.Common;
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.UserApplications.Queries.GetDeputyGroups
{
    public sealed record GetDeputyGroupsQuery(int ApplicationId, string DeputyId)
        : IQuery<ICollection<UserGroupBrief>>;
}
