using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.UserApplications.Queries.GetDeputyList;

/// <summary>
/// The users the signed-in user may pick as deputy on a request of the given type.
/// </summary>
public sealed record GetUserApplicationDeputiesQuery(int ApplicationId) : IQuery<ICollection<UserApplicationDeputyBrief>>;
