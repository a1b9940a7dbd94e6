/*
 * Requests the bonus workflow details for one user application, by its ID.
 */
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.UserApplications.Queries.BonusWorkflow
{
    public sealed record GetBonusWorkflowQuery(int UserApplicationId)
        : IQuery<BonusWorkflowDetailsResource>;
}
